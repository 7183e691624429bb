/// <summary>
/// ScoreBoard invokes eventScoreBoard; the empty default delegate allows calls with no subscribers.
/// </summary>
public class BirdCharacter_Event {
	public static Event_ScoreBoard eventScoreBoard = delegate {};

	static public void ScoreBoard ()  {
		eventScoreBoard ();
	}
}
