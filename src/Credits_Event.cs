/// <summary>
/// OpenScoreboard invokes openScoreboard; the empty default delegate allows calls with no
/// subscribers.
/// </summary>
public class Credits_Event {
	public static event Event_OpenScoreboard openScoreboard = delegate {};

	static public void OpenScoreboard ()  {
		openScoreboard ();
	}
}
