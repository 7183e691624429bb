/// <summary>
/// IsActive sets Fade.isActive, which makes Fade ease to black.
/// </summary>
public class lib_Fade {
	public void IsActive () {
		Fade.isActive = true;
	}
}
