/*
 * Checks the rules under the jobs: where a named score lands in the local table and what is
 * stored, the online board's status text, one score per pass of a pair, endless wrapping of tiles
 * and pairs, turbo, the input block during the fade-in and the music steps. Runs are driven as in
 * the job tests; Prefs and a temporary --data folder let a run start from a chosen table and high
 * score.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
    static readonly lib_InfoGame info = new lib_InfoGame();

    /// <summary>
    /// Builds the playerprefs.json shape; Prefs("A/5", 5) gives
    /// {"Strings":{"scoreboard":"A/5"},"Ints":{"highScore":5}}.
    /// </summary>
    static string Prefs(string table, int highScore) => "{\"Strings\":{\"scoreboard\":\"" + table + "\"},\"Ints\":{\"highScore\":" + highScore + "}}";

    /// <summary>
    /// Rows are name/score joined by '|', best first, at most ten; N is the typed name. A score
    /// placed first opens name panel 1, elsewhere panel 2, and a full table drops its last row; a
    /// score of 0, one equal to a kept score (3 against B/3) or one not beating the last of ten
    /// rows is not placed and the table shows instead.
    /// </summary>
    [Theory]
    [InlineData("A/5|B/3", 5, 6, "Name panel 1", "N/6|A/5|B/3")]
    [InlineData("A/5|B/3", 5, 4, "Name panel 2", "A/5|N/4|B/3")]
    [InlineData("A/5", 5, 2, "Name panel 2", "A/5|N/2")]
    [InlineData("A/5|B/3", 5, 2, "Name panel 2", "A/5|B/3|N/2")]
    [InlineData("J/1|I/1|H/1|G/1|F/1|E/1|D/1|C/1|B/1|A/1", 1, 2, "Name panel 1", "N/2|J/1|I/1|H/1|G/1|F/1|E/1|D/1|C/1|B/1")]
    [InlineData("J/5|I/5|H/5|G/5|F/5|E/5|D/5|C/5|B/5|A/1", 5, 2, "Name panel 2", "J/5|I/5|H/5|G/5|F/5|E/5|D/5|C/5|B/5|N/2")]
    [InlineData("J/5|I/5|H/5|G/5|F/5|E/5|D/5|C/5|B/5|A/5", 5, 2, "Table", "J/5|I/5|H/5|G/5|F/5|E/5|D/5|C/5|B/5|A/5")]
    [InlineData("A/5|B/3", 5, 3, "Table", "A/5|B/3")]
    [InlineData("A/5|B/3", 5, 0, "Table", "A/5|B/3")]
    public void The_local_table_places_a_named_score_and_keeps_rowCount_rows(string table, int highScore, int score, string shown, string kept)
    {
        string output = Run.Host("--data " + Run.TempDirectory(Prefs(table, highScore)), Run.Round(score), "show Scoreboard UI", "type N", "click ok");
        // The first line under the Scoreboard UI header names what the board opened with.
        Assert.Equal(shown, output.Split("Scoreboard UI (")[1].Split('\n')[1].Trim().Split(" (")[0]);
        Assert.Equal(kept, PlayerPrefs.GetString("scoreboard"));
        Assert.Equal(System.Math.Max(score, highScore), PlayerPrefs.GetInt("highScore", 0));
    }

    [Fact]
    public void An_empty_online_board_answers_with_the_status_text_and_no_rows()
    {
        string output = Run.Host("--account Bob", Run.Round(0), "show Table");
        Assert.Contains("Status (0, -160) text=\"Not connected...\"", output);
        Assert.Null(Run.Last(output, "Row_1"));
    }

    [Fact]
    public void A_pair_scores_once_per_pass_and_again_after_it_is_recycled()
    {
        Score pair() => Run.Find("Obstacle_1").transform.GetChild(2).gameObject.GetComponent<Score>();
        List<int> scores = new List<int>();
        bool clearedOnRecycle = false;
        // The second pass right after the first must leave the score at 1; after 130 frames the
        // pair is recycled with isOnActive cleared, and adding 100 while the flag is still clear
        // would turn the expected 2 into 102.
        Run.Host("", Run.ToGame, "tap", "pass", () => scores.Add(info.Score), "pass", () => scores.Add(info.Score),
            "frames 130", () => clearedOnRecycle = !pair().isOnActive, "frames 100", "pass", () => scores.Add(info.Score + (pair().isOnActive ? 0 : 100)));
        Assert.Equal(new[] { 1, 1, 2 }, scores);
        Assert.True(clearedOnRecycle);
    }

    static float[] Xs(string parent) => Enumerable.Range(0, Run.Find(parent).transform.childCount)
        .Select(i => Run.Find(parent).transform.GetChild(i).localPosition.x).ToArray();

    [Fact]
    public void Tiles_and_pairs_wrap_round_again_and_again_keeping_their_count_and_spacing()
    {
        float[] sky = null, ground = null, pairs = null;
        string[] skyNames = null;
        Run.Host("", Run.ToGame, "tap", "frames 4200", () => {
            sky = Xs("Sky");
            ground = Xs("Ground");
            // Only the pairs are sorted, so sky and ground children must already run left to right
            // in child order.
            pairs = Xs("Obstacle").OrderBy(x => x).ToArray();
            skyNames = Enumerable.Range(0, 3).Select(i => Run.Find("Sky").transform.GetChild(i).gameObject.name).ToArray();
        });
        float width = 20f * 0.1336748f;
        Assert.Equal(3, sky.Length);
        Assert.Equal(2, ground.Length);
        Assert.Equal(5, pairs.Length);
        Assert.Equal(new[] { "Sky_2", "Sky_3", "Sky_1" }, skyNames);
        for (int i = 1; i < sky.Length; i++)
            Assert.Equal(width, sky[i] - sky[i - 1], 2);
        Assert.Equal(width, ground[1] - ground[0], 2);
        for (int i = 1; i < pairs.Length; i++)
            Assert.Equal(2f, pairs[i] - pairs[i - 1], 2);
        Assert.True(pairs[0] > -3f && pairs[4] < 11f);
    }

    [Fact]
    public void Turbo_holds_until_the_first_pair_reaches_x_2_then_decays_to_zero()
    {
        List<float> turbo = new List<float>();
        Run.Host("", Run.ToGame, () => turbo.Add(info.Turbo), "tap", "frames 15", () => turbo.Add(info.Turbo), "frames 10", () => turbo.Add(info.Turbo));
        // Exact equality: turbo is still 0.1 at 15 frames after the tap and exactly 0 by 25.
        Assert.Equal(new[] { 0.1f, 0.1f, 0f }, turbo);
    }

    [Fact]
    public void Input_is_blocked_until_the_fade_in_has_cleared()
    {
        List<bool> started = new List<bool>();
        // At frame 395 (7.9 s) the start screen exists but a tap is ignored; 50 frames later a tap
        // starts the game.
        Run.Host("", "frames 395", () => started.Add(Run.Find("StartScreen") != null), "tap", () => started.Add(info.StartGame),
            "frames 50", "tap", () => started.Add(info.StartGame));
        Assert.Equal(new[] { true, false, true }, started);
    }

    [Fact]
    public void The_music_clip_steps_at_each_threshold_and_then_stays()
    {
        List<string> clips = new List<string>();
        Run.Host("", Run.ToGame, "tap",
            Enumerable.Repeat<object[]>(new object[] { "pass", () => clips.Add(Run.Find("Music").GetComponent<AudioSource>().clip.name), "frames 80" }, 6).ToArray());
        // With one point per pass, the clip steps at scores 2 and 4 and then stays on music_2.
        Assert.Equal(new[] { "music_0", "music_1", "music_1", "music_2", "music_2", "music_2" }, clips);
    }
}
