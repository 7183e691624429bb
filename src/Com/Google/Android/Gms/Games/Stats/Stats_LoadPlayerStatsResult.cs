// Type: com.google.android.gms.games.stats.Stats/LoadPlayerStatsResult

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Load result that, besides the Status it inherits from Result, exposes the loaded
    /// PlayerStats.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}
