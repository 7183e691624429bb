/*
 * Holds game flags, score values and the turbo amount in static backing properties, so every
 * lib_InfoGame instance reads and writes the same state. Background creates its own instance and
 * still sees CharacterDie and Turbo set by other code. Reset returns all of it to defaults at
 * once.
 */
using UnityEngine;

public class lib_InfoGame
{
    public bool StartGame
    {
        get { return startGame; }
        set { startGame = value; }
    }

    public bool CharacterDie
    {
        get { return characterDie; }
        set { characterDie = value; }
    }

    public bool EnabledScore
    {
        get { return enabledScore; }
        set { enabledScore = value; }
    }

    public bool DontClick
    {
        get { return dontClick; }
        set { dontClick = value; }
    }

    public bool EnableMusic
    {
        get { return enableMusic; }
        set { enableMusic = value; }
    }

    public bool EnableAmbiend
    {
        get { return enableAmbiend; }
        set { enableAmbiend = value; }
    }

    public bool ActiveScoreboard
    {
        get { return activeScoreboard; }
        set { activeScoreboard = value; }
    }

    public bool ActiveCredits
    {
        get { return activeCredits; }
        set { activeCredits = value; }
    }

    public bool FireworksActive
    {
        get { return fireworksActive; }
        set { fireworksActive = value; }
    }

    public bool TurboActive
    {
        get { return turboActive; }
        set { turboActive = value; }
    }

    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    public int HighScore
    {
        get { return highScore; }
        set { highScore = value; }
    }

    /// <summary>
    /// Added to both scroll speeds in Background, so raising it speeds up the sky and the ground
    /// together.
    /// </summary>
    public float Turbo
    {
        get { return turbo; }
        set { turbo = value; }
    }

    /// <summary>
    /// HighScore is zeroed as well, so a best score survives only if it is assigned again
    /// afterwards; every instance sees the change.
    /// </summary>
    public void Reset ()
    {
        startGame = false;
        characterDie = false;
        enabledScore = false;
        dontClick = false;
        enableMusic = false;
        enableAmbiend = false;
        activeScoreboard = false;
        activeCredits = false;
        fireworksActive = false;
        turboActive = false;
        score = 0;
        highScore = 0;
        turbo = 0;
    }

    static bool startGame { get; set; }
    static bool characterDie { get; set; }
    static bool enabledScore { get; set; }
    static bool dontClick { get; set; }
    static bool enableMusic { get; set; }
    static bool enableAmbiend { get; set; }
    static bool activeScoreboard { get; set; }
    static bool activeCredits { get; set; }
    static bool fireworksActive { get; set; }
    static bool turboActive { get; set; }
    static int score { get; set; }
    static int highScore { get; set; }
    /// <summary>
    /// Being public static, this can be set without an instance and is the same value that Turbo
    /// returns.
    /// </summary>
    public static float turbo { get; set; }
}
