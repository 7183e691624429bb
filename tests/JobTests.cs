/*
 * Each test runs the game host once or more through Run.Host with arguments and a script of steps:
 * frames to advance, taps, hits, passes, clicks, typed text and show dumps, mixed with lambdas
 * that read live objects or game info between steps. The printed output, a line per shown object
 * with its position and values plus event log lines, is cut up at show headers and searched with
 * Run.Last, Run.Number, Run.X and Run.Y. PlayerPrefs is static, so it can still be checked after a
 * run returns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One run of the host for each job of the game.</summary>
public class JobTests
{
    /// <summary>
    /// Only read inside script lambdas, so each value is taken at that step of the run.
    /// </summary>
    static readonly lib_InfoGame info = new lib_InfoGame();

    [Fact]
    public void Splash_fades_the_logos_in_turn_then_loading_and_sign_in_open_the_game()
    {
        string output = Run.Host("",
            "frames 60", "show Logo UI", "frames 130", "show Logo UI", "frames 100", "show Logo UI", "frames 70", "show Sign-in", "frames 100", "show StartScreen");
        // Each show starts with the shown object's own line, here "Logo UI (0, 0)", so index 0 is
        // the text before the first dump and 1 to 3 are the dumps at frames 60, 190 (60+130) and
        // 290 (190+100).
        string[] shows = output.Split("Logo UI (0, 0)");
        Assert.True(Run.Number(Run.Last(shows[1], "Logo 1"), "alpha") >= 1 && Run.Number(Run.Last(shows[1], "Logo 2"), "alpha") == 0);
        Assert.True(Run.Number(Run.Last(shows[2], "Logo 2"), "alpha") >= 1 && Run.Number(Run.Last(shows[2], "Logo 1"), "alpha") <= 0);
        Assert.True(Run.Number(Run.Last(shows[3], "Logo 3"), "alpha") >= 1);
        string icon = Run.Last(output, "Icon");
        Assert.True(Run.Y(icon) < 50 && Run.Number(icon, "rotation") < 0);
        Assert.Contains("Play Games: sign-in failed", output);
        Assert.NotNull(Run.Last(output, "Title"));
    }

    [Fact]
    public void Start_screen_pulses_the_hint_and_the_first_tap_slides_title_and_hint_away()
    {
        string before = Run.Host("", Run.ToGame, "show StartScreen", "show Score");
        // Before any tap the hint is caught below full scale, and the score colour, printed as
        // #RRGGBBAA, ends in 00, fully transparent; after the tap it ends in FF.
        Assert.True(Run.Number(Run.Last(before, "Hint"), "scale") < 1);
        Assert.EndsWith("00", Run.Last(before, "Score").TrimEnd());

        string after = Run.Host("", Run.ToGame, "tap", "show StartScreen", "frames 60", "show StartScreen", "show Score");
        // Searched in the whole output, so Decoration 1 must be gone even in the dump taken right
        // after the tap.
        Assert.Null(Run.Last(after, "Decoration 1"));
        Assert.Null(Run.Last(after.Split("StartScreen (0, 0)")[2], "Title"));
        Assert.EndsWith("FF", Run.Last(after, "Score").TrimEnd());
    }

    [Fact]
    public void Bird_flaps_by_itself_before_play_and_a_tap_flaps_it_with_a_click()
    {
        float lowest = 0, afterTap = 0, tilt = 0;
        Rigidbody2D body() => Run.Find("Bird").GetComponent<Rigidbody2D>();
        // Each of the 50 repeated arrays advances one frame and then lowers lowest to the bird's
        // current y, covering frames 401 to 450; starting at 0, it records only a drop below 0.
        string output = Run.Host("", "frames 400",
            Enumerable.Repeat<object[]>(new object[] { "frames 1", () => lowest = System.Math.Min(lowest, body().transform.localPosition.y) }, 50).ToArray(),
            "tap", "frames 1", () => afterTap = body().velocity.y, "frames 40", () => tilt = body().transform.rotation.eulerAngles.z);
        Assert.True(lowest > -0.5f);
        Assert.Contains("Click: play click_", output);
        Assert.True(afterTap > 0);
        // Transform.rotation sums the z angles as stored, so the tilt reads as a plain negative
        // number.
        Assert.True(tilt < -45);
    }

    [Fact]
    public void Sky_and_ground_scroll_left_and_wrap_a_tile_round_then_stop_on_death()
    {
        string output = Run.Host("", Run.ToGame, "show Sky", "show Ground", "tap", "hit", "frames 30", "show Sky", "frames 30", "show Sky");
        string[] skies = output.Split("Sky (0, 0)");
        // Skip(1) drops the rest of the header line, leaving the three tiles in child order.
        Assert.Equal(new[] { "Sky_2", "Sky_3", "Sky_1" }, skies[1].Split('\n').Skip(1).Take(3).Select(l => l.Trim().Split(' ')[0]));
        Assert.True(Run.X(Run.Last(skies[1], "Sky_1")) > Run.X(Run.Last(skies[1], "Sky_3")));
        Assert.True(Run.X(Run.Last(output, "Ground_1")) > Run.X(Run.Last(output, "Ground_2")));
        // Take(4) covers the header rest and three tile lines; equal text 30 frames apart means
        // the sky stopped after the hit.
        Assert.Equal(skies[2].Split('\n').Take(4), skies[3].Split('\n').Take(4));
    }

    [Fact]
    public void Obstacles_move_after_the_first_tap_and_a_pair_leaving_left_goes_to_the_right_end()
    {
        string output = Run.Host("", Run.ToGame, "show Obstacle_1", "tap", "frames 20", "show Obstacle_1", "frames 110", "show Obstacle");
        string[] shows = output.Split('\n').Where(l => l.StartsWith("Obstacle_1 (")).ToArray();
        Assert.Equal(3f, Run.X(shows[0]));
        // In 20 frames (0.4 s) the first pair must move left from x 3 by more than 0.9.
        Assert.True(Run.X(shows[1]) < 2.1f);
        // 130 frames after the tap the first pair lies right of the fifth, so it has been sent to
        // the right end.
        Assert.True(Run.X(Run.Last(output, "Obstacle_1")) > Run.X(Run.Last(output, "Obstacle_5")));
        Assert.Contains("Down (0,", output);
        Assert.Contains("Collider (0, 0)", output);
    }

    [Fact]
    public void Passing_a_gap_scores_once_changes_the_music_and_fires_the_fireworks()
    {
        int score = -1;
        // The second pass straight after the first is not counted, so the score shown is 1; the
        // two later passes bring info.Score to 3.
        string output = Run.Host("", Run.ToGame, "tap", "pass", "pass", "show Score", "frames 80", "pass", "frames 80", "pass", "frames 60", "show Fireworks", () => score = info.Score);
        Assert.Contains("text=\"1\"", Run.Last(output, "Score"));
        Assert.Equal(3, score);
        Assert.Contains("Music: play music_1", output);
        Assert.Contains("Fireworks 4: play shatter", output);
        Assert.Contains(": play once explosion_", output);
        Assert.True(Run.Number(Run.Last(output, "Fireworks"), "particles") > 0);
    }

    [Fact]
    public void A_hit_after_play_started_kills_the_bird_and_opens_the_scoreboard_half_a_second_later()
    {
        bool diedBeforePlay = true;
        // The first hit comes before the tap and must not kill; the board is then checked 23
        // frames (0.46 s) and 25 frames (0.5 s) after the second hit.
        string output = Run.Host("", Run.ToGame, "hit", () => diedBeforePlay = info.CharacterDie, "tap", "hit", "frames 23", "show Scoreboard UI", "frames 2", "show Scoreboard UI");
        Assert.False(diedBeforePlay);
        // Split gives one piece more than there are matches, so exactly one dieActive line is
        // required.
        Assert.Equal(1, output.Split("animator dieActive = True").Length - 1);
        Assert.Contains("Die: play die", output);
        Assert.Contains("no active object Scoreboard UI", output);
        Assert.NotNull(Run.Last(output, "Scoreboard UI"));
    }

    [Fact]
    public void A_new_best_asks_a_name_and_is_kept_in_the_local_table()
    {
        string output = Run.Host("", Run.Round(2), "click ok", "show Scoreboard UI", "type Ann", "click ok", "show Table");
        Assert.Contains("Score (0, 30) text=\"2\"", output);
        Assert.Contains("Name (0, -20) input=\"\"", output);
        Assert.Contains("Name (0, 0) text=\"Ann\" color=#C30000FF", output);
        Assert.Contains("Position (-90, 0) text=\"1.\" color=#C30000FF", output);
        Assert.Equal("Ann/2", UnityEngine.PlayerPrefs.GetString("scoreboard"));
        Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("highScore", 0));

        // This run has no --data folder and ends holding only the new row, so it starts without
        // the first run's table; '|' and '/' in the name become '-', keeping rows and the
        // name/score split intact.
        Run.Host("", Run.Round(1), "type Jo|Ann/B", "click ok");
        Assert.Equal("Jo-Ann-B/1", UnityEngine.PlayerPrefs.GetString("scoreboard"));
    }

    [Fact]
    public void Signed_in_the_score_is_posted_and_the_online_table_marks_the_player()
    {
        string data = Run.TempDirectory();
        // Both runs share the data folder, so Bob's 2 from the first run is on the board Cy sees.
        Run.Host("--account Bob --data " + data, Run.Round(2));
        string output = Run.Host("--account Cy --data " + data, Run.Round(3), "show Table");
        Assert.Contains("Play Games: posted 3 to YOUR_LEADERBOARD_ID", output);
        Assert.Contains("Name (0, 0) text=\"Cy\" color=#C30000FF", output);
        Assert.Contains("Name (0, 0) text=\"Bob\" color=#000000FF", output);
        Assert.Contains("Position (-90, 0) text=\"2.\" color=#000000FF", output);
        Assert.Null(Run.Last(output, "Status"));

        string unnamed = Run.TempDirectory();
        // A board whose only entry has an id missing from Names must show the Not found status.
        System.IO.File.WriteAllText(System.IO.Path.Combine(unnamed, "boards.json"), "{\"Names\":{},\"Boards\":{\"YOUR_LEADERBOARD_ID\":{\"player_gone\":5}}}");
        Assert.Contains("Status (0, -160) text=\"Not found...\"", Run.Host("--account Bob --data " + unnamed, Run.Round(0), "show Table"));
    }

    [Fact]
    public void Play_again_fades_to_black_and_loads_a_fresh_round_that_keeps_the_high_score()
    {
        int highScore = -1;
        string output = Run.Host("", Run.Round(2), "type Ann", "click ok", "click play", "frames 30", "show Loading UI", "show Fade",
            "frames 40", () => highScore = info.HighScore, "show Score");
        Assert.NotNull(Run.Last(output, "Icon"));
        Assert.True(Run.Number(Run.Last(output, "Fade"), "alpha") > 0.5f);
        // The high score of 2 survives the reload while the new round's score starts at 0.
        Assert.Equal(2, highScore);
        Assert.Contains("text=\"0\"", Run.Last(output, "Score"));
    }

    [Fact]
    public void Credits_slide_in_for_the_board_and_back_slides_the_board_in_again()
    {
        float largest = 0;
        string output = Run.Host("", Run.Round(0), "click credits", "frames 100", "show Credits UI", "show Scoreboard UI",
            Enumerable.Repeat<object[]>(new object[] { "frames 1", () => largest = System.Math.Max(largest, Run.Find("Back button").transform.localScale.x) }, 30).ToArray(),
            "click back", "frames 100", "show Credits UI", "show Scoreboard UI");
        // The first Scoreboard dump after credits finds no active board, so halves[0] ends with
        // the Credits UI dump and halves[1] holds everything after it.
        string[] halves = output.Split("no active object Scoreboard UI");
        Assert.True(Run.Y(Run.Last(halves[0], "Table")) < 1);
        Assert.True(largest > 1.2f);
        Assert.Contains("no active object Credits UI", halves[1]);
        Assert.True(Run.Y(Run.Last(halves[1], "Scoreboard UI")) < 1);
    }

    [Fact]
    public void The_web_button_opens_the_url()
    {
        Assert.Contains("Application.OpenURL https://example.org/", Run.Host("", Run.Round(0), "click web"));
    }

    [Fact]
    public void Music_and_ambience_fade_up_at_the_start_and_down_on_play_again()
    {
        string output = Run.Host("", Run.Round(0), "show Sounds", "click play", "frames 12", "show Sounds");
        string[] shows = output.Split("Sounds (0, 0)");
        // The third argument is a precision of 3 decimal places.
        Assert.Equal(0.5f, Run.Number(Run.Last(shows[1], "Music"), "volume"), 3);
        Assert.Equal(0.3f, Run.Number(Run.Last(shows[1], "Ambient"), "volume"), 3);
        Assert.True(Run.Number(Run.Last(shows[2], "Music"), "volume") <= 0);
        Assert.True(Run.Number(Run.Last(shows[2], "Ambient"), "volume") <= 0);
    }

    [Fact]
    public void Escape_signs_out_and_quits_and_quitting_signs_out_a_signed_in_player()
    {
        string escape = Run.Host("--account Bob", Run.ToGame, "escape", "show");
        Assert.Contains("Play Games: signed out Bob\nApplication.Quit", escape.Replace("\r", ""));
        // No Main Camera line: the show after escape printed no scene objects, since the host
        // stops at the end of the escape frame.
        Assert.DoesNotContain("Main Camera", escape);

        string quit = Run.Host("--account Bob", Run.ToGame, "quit");
        // For a plain quit the Quit line comes first and the sign-out follows, once
        // OnApplicationQuit reaches the game.
        Assert.Contains("Application.Quit\nPlay Games: signed out Bob", quit.Replace("\r", ""));
    }
}
