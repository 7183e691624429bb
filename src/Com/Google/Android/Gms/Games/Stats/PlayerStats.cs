// Type: com.google.android.gms.games.stats.PlayerStats

namespace Com.Google.Android.Gms.Games.Stats
{
  /// <summary>
  /// Read-only set of player statistics; each getter returns a float or an int value for the
  /// player.
  /// </summary>
  public interface PlayerStats
  {
    float getAverageSessionLength();

    float getChurnProbability();

    int getDaysSinceLastPlayed();

    int getNumberOfPurchases();

    int getNumberOfSessions();

    float getSessionPercentile();

    float getSpendPercentile();

    float getSpendProbability();
    float getHighSpenderProbability();
    float getTotalSpendNext28Days();
  }
}
