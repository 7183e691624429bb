// The engine's part: builds the scenes "logo" and "game_01" with placeholder assets and the
// inspector values of this host, and keeps the objects that the commands act on.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scenes
{
    public GameObject bird;
    public GameObject obstacles;
    public readonly List<(string name, GameObject button, Action press)> buttons = new List<(string, GameObject, Action)>();

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.SetParent(parent.transform, false);
        gameObject.transform.localPosition = new Vector2(x, y);
        return gameObject;
    }

    static T[] Assets<T>(string name, int count, Func<string, T> make)
    {
        T[] assets = new T[count];
        for (int i = 0; i < count; i++)
            assets[i] = make(string.Format("{0}_{1}", name, i));
        return assets;
    }

    static Text MakeText(GameObject parent, string name, string text, float y = 0f)
    {
        Text component = Make(name, parent, 0f, y).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>An inactive holder with Loading; its child 0 the icon, child 1 the text, both clear.</summary>
    static void MakeLoading(GameObject parent)
    {
        GameObject holder = Make("Loading", parent);
        holder.SetActive(false);
        Loading loading = holder.AddComponent<Loading>();
        loading.speedAlfa = 5f;
        loading.gravity = 2f;
        loading.stroke = 10f;
        Make("Icon", holder, 0f, 50f).AddComponent<Image>().color = new Color(1, 1, 1, 0);
        MakeText(holder, "Text", "Loading...", -60f).color = new Color(1, 1, 1, 0);
    }

    public void BuildLogo()
    {
        Make("Main Camera").AddComponent<Camera>();
        GameObject ui = Make("Logo UI");
        for (int i = 1; i <= 3; i++)
            Make("Logo " + i, ui).AddComponent<Image>().color = new Color(1, 1, 1, 0);
        MakeLoading(Make("Sign-in", ui));

        Logo logo = Make("Logo").AddComponent<Logo>();
        logo.UI = ui;
        logo.speedViewImage = 1f;
        logo.speedFade = 5f;
    }

    public void BuildGame()
    {
        buttons.Clear();
        Make("Main Camera").AddComponent<Camera>();

        Fade fade = Make("Fade").AddComponent<Fade>();
        fade.texture = new Texture("black");
        fade.fadeSpeed = 5f;

        Background background = Make("Background").AddComponent<Background>();
        background.backgroundSpriteSky = Assets("sky", 3, n => new Sprite(n, new Vector2(20f, 10f)));
        background.backgroundSpriteGround = Assets("ground", 2, n => new Sprite(n, new Vector2(20f, 4f)));

        // Before the bird, so that the first tap reaches the start screen while play has not started.
        GameObject startScreen = Make("StartScreen");
        MakeText(startScreen, "Title", "Tap to fly", 8f);
        MakeText(startScreen, "Hint", "Tap", -8f);
        Make("Decoration 1", startScreen, -3f, 0f);
        Make("Decoration 2", startScreen, 3f, 0f);
        StartScreen start = startScreen.AddComponent<StartScreen>();
        start.moveSpeedName = 10f;
        start.moveSpeedClick = 10f;
        start.speedScaling = 5f;

        bird = Make("Bird", null, -0.2f, 0f);
        bird.AddComponent<Rigidbody2D>().mass = 0.5f;
        bird.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("bird");
        bird.AddComponent<BoxCollider2D>();
        bird.AddComponent<BirdCharacter>();

        obstacles = Make("Obstacle");
        Obstacle obstacle = obstacles.AddComponent<Obstacle>();
        obstacle.obstacleSprite_Down = Assets("down", 5, n => new Sprite(n, new Vector2(5f, 10f)));
        obstacle.obstacleSprite_Up = Assets("up", 2, n => new Sprite(n, new Vector2(5f, 4f)));
        obstacle.obstacleAnimController = Assets("obstacle", 4, n => new RuntimeAnimatorController(n));
        obstacle.startSpawnObstacle_Count = 1;
        obstacle.spawnPoint = 3f;
        obstacle.spawnDistance = 2f;
        obstacle.minHeight = -1.5f;
        obstacle.maxHeight = -0.5f;
        obstacle.heightGap = 0.8f;
        obstacle.speedObstacles = 25f;

        GameObject soundsObject = Make("Sounds");
        Sounds sounds = soundsObject.AddComponent<Sounds>();
        sounds.click = Assets("click", 3, n => new AudioClip(n));
        sounds.music = Assets("music", 3, n => new AudioClip(n));
        sounds.volumeMusic = 0.5f;
        sounds.volumeAmbiend = 0.3f;
        sounds.speedVolume = 0.05f;
        sounds.scoreRangePlayMusic = new[] { 2, 4 };
        foreach (string name in new[] { "Click", "Music", "Die", "Fireworks sounds", "Ambient" })
            Make(name, soundsObject);
        soundsObject.transform.GetChild(0).gameObject.AddComponent<AudioSource>();
        AudioSource music = soundsObject.transform.GetChild(1).gameObject.AddComponent<AudioSource>();
        soundsObject.transform.GetChild(2).gameObject.AddComponent<AudioSource>().clip = new AudioClip("die");
        for (int i = 0; i < 5; i++)
            Make("Fireworks " + i, soundsObject.transform.GetChild(3).gameObject).AddComponent<AudioSource>().clip = new AudioClip(i < 4 ? "explosion_" + i : "shatter");
        AudioSource ambient = soundsObject.transform.GetChild(4).gameObject.AddComponent<AudioSource>();
        ambient.clip = new AudioClip("ambient");
        ambient.volume = music.volume = 0f;
        music.clip = sounds.music[0];
        music.Play();
        ambient.Play();

        GameObject fireworks = Make("Fireworks", null, 0f, 2f);
        ParticleSystem particles = fireworks.AddComponent<ParticleSystem>();
        particles.duration = 2f;
        particles.rate = 5f;
        fireworks.AddComponent<Fireworks>().activeFiroworksMaxScore = 3;

        GameObject score = Make("Score", null, 0f, 12f);
        score.AddComponent<Text>().color = Color.white;
        score.AddComponent<ViewScore>().speedColorChange = 5f;

        BuildScoreboard();
        BuildCredits();
        Make("API").AddComponent<API>();
    }

    void BuildScoreboard()
    {
        GameObject ui = Make("Scoreboard UI", null, 0f, 720f);
        GameObject table = Make("Table", ui);
        GameObject view = Make("View", table);
        view.AddComponent<RectTransform>().sizeDelta = new Vector2(240f, 300f);
        Make("Rows", view);
        MakeText(table, "Status", "Loading...", -160f);
        GameObject play = Make("Play button", table, -80f, -220f);
        GameObject credits = Make("Credits button", table, 80f, -220f);
        GameObject web = Make("Web button", table, 0f, -280f);

        GameObject[] panels = new GameObject[2];
        for (int i = 0; i < 2; i++) {
            panels[i] = Make("Name panel " + (i + 1), ui);
            MakeText(panels[i], "Title", i == 0 ? "New high score!" : "You made the table!", 80f);
            MakeText(panels[i], "Score", "", 30f);
            Make("OK button", panels[i], 0f, -80f);
            Make("Name", panels[i], 0f, -20f).AddComponent<InputField>();
        }
        panels[1].SetActive(false);

        GameObject uiLoading = Make("Loading UI");
        MakeLoading(uiLoading);

        Scoreboard scoreboard = Make("Scoreboard").AddComponent<Scoreboard>();
        scoreboard.UI = ui;
        scoreboard.UILoading = uiLoading;
        scoreboard.font = new Font("font");
        scoreboard.speedTable = 10f;

        Web webLink = Make("Web").AddComponent<Web>();
        webLink.url = "https://example.org/";

        buttons.Add(("ok", panels[0].transform.GetChild(2).gameObject, scoreboard.Funkce_Registration_Button));
        buttons.Add(("ok", panels[1].transform.GetChild(2).gameObject, scoreboard.Funkce_RegistrationScore_Button));
        buttons.Add(("play", play, scoreboard.Funkce_Score_Button));
        buttons.Add(("credits", credits, scoreboard.Funkce_CreditsButton_Click));
        buttons.Add(("web", web, webLink.WebClick));
    }

    void BuildCredits()
    {
        GameObject ui = Make("Credits UI");
        MakeText(ui, "Table", "Made by the developers", 720f);
        GameObject back = Make("Back button", ui, 0f, -593f);
        ui.SetActive(false);

        Credits credits = Make("Credits").AddComponent<Credits>();
        credits.UI = ui;
        credits.speedMovement = 10f;
        credits.speedScaling = 5f;
        buttons.Add(("back", back, credits.CreditsClick));
    }
}
