/// <summary>
/// Callback signatures for sign-in, for scoreboard data delivered as a string, and for fireworks
/// activation.
/// </summary>
public delegate void Event_SignIn();
public delegate void Event_ScoreboardStatus(string scoreboard);
public delegate void Event_FireworkActive();
