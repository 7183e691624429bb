// Type: com.google.android.gms.games.stats.Stats

namespace Com.Google.Android.Gms.Games.Stats
{
  public interface Stats
  {
    /// <summary>
    /// Starts loading player stats through the given client and returns a PendingResult typed to
    /// Stats_LoadPlayerStatsResultObject.
    /// </summary>
    Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
        bool arg_bool_2);
  }
}
