/// <summary>
/// Callback signatures for opening the scoreboard and the credits, plus the score-board trigger,
/// and a static relay that raises the credits event.
/// </summary>
public delegate void Event_OpenScoreboard();
public delegate void Event_OpenCredits();
public delegate void Event_ScoreBoard();

public class Scoreboard_Event {
    /// <summary>
    /// Starting with an empty delegate lets OpenCredits be invoked safely even when nobody has
    /// subscribed.
    /// </summary>
    public static event Event_OpenCredits openCredits = delegate { };

    public static void OpenCredits() {
        openCredits();
    }
}
