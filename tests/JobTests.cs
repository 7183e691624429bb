using Xunit;

public class JobTests
{
    [Fact]
    public void Splash_shows_three_logos_then_loading_then_game()
    {
        string output = Run.Host("--seed 1", "frames 60", "show Logo UI", "frames 300", "show Logo UI", "frames 100", "show StartScreen");
        Assert.Contains("Logo 1 (0, 0) alpha=1", output);
        Assert.Contains("Icon", output);
        Assert.Contains("Play Games: sign-in failed", output);
        Assert.Contains("Title (0, 8)", output);
    }
}
