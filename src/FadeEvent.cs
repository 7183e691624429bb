/// <summary>
/// Signature of the callback raised when a fade finishes; it takes no arguments and returns
/// nothing.
/// </summary>
public delegate void Funkce_FadeEnd();
