/*
 * Gathers the AudioSources on this object's children into static arrays, so that the plain
 * lib_Sounds class can play and swap clips from anywhere. Child order sets their roles: 0 is
 * click, 1 is music, 2 is die, 3 is a container of firework sources and 4 is ambient. Each frame,
 * Update moves the music and ambient volumes by speedVolume toward their targets or toward zero,
 * following the lib_InfoGame flags that other scripts set.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    [Header("Audio Clip")]
    public AudioClip[] click;
    public AudioClip[] music;
    public float volumeMusic;
    public float volumeAmbiend;
    public float speedVolume;

    [Header("Settings")]
    public int[] scoreRangePlayMusic = {30,50};

    public static AudioClip[] click_Static {
        get;
        set;
    }

    public static AudioClip[] music_Static {
        get;
        set;
    }

    /// <summary>
    /// Index of the next music clip; Assembly sets it to 1, ChangeSound_Music advances it and
    /// OnDestroy resets it to 0.
    /// </summary>
    public static int musicLevel {
        get;
        set;
    }

    public static int[] scoreRangePlayMusic_Static {
        get;
        set;
    }

    public static AudioSource[] soundsSource {
        get;
        set;
    }

    public static AudioSource[] soundsFireworks {
        get;
        set;
    }

    lib_InfoGame libInfoGame {
        get;
        set;
    }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void OnDestroy()
    {
        musicLevel = 0;
    }

    void Update()
    {
        MusicVolume();
        AmbiendVolume();
    }

    void Funkce_VedlejsiSestava()
    {
        libInfoGame = new lib_InfoGame();

        soundsSource = new AudioSource[transform.childCount];
        // Sized from child 3's children, which hold the firework sources.
        soundsFireworks = new AudioSource[transform.GetChild(3).gameObject.transform.childCount];

        Assembly();

        // Enabling both flags makes Update fade the music and ambient volume in from their
        // starting levels.
        libInfoGame.EnableMusic = true;
        libInfoGame.EnableAmbiend = true;
    }

    void Assembly()
    {
        for(int i = 0; i < transform.childCount; i++) {
            soundsSource[i] = transform.GetChild(i).gameObject.GetComponent<AudioSource>();
        }
        for(int i = 0; i < transform.GetChild(3).gameObject.transform.childCount; i++) {
            soundsFireworks[i] = transform.GetChild(3).gameObject.transform.GetChild(i).gameObject.GetComponent<AudioSource>();
        }

        click_Static = click;
        music_Static = music;
        scoreRangePlayMusic_Static = scoreRangePlayMusic;

        musicLevel = 1;
    }

    void MusicVolume()
    {
        if (libInfoGame.EnableMusic == true) {
            // The step is applied per frame rather than scaled by time, so the fade speed depends
            // on frame rate; the volume may overshoot volumeMusic by up to one step.
            if(soundsSource[1].volume < volumeMusic)
                soundsSource[1].volume += speedVolume;
        }
        else {
            if(soundsSource[1].volume > 0f)
                soundsSource[1].volume -= speedVolume;
        }
    }

    void AmbiendVolume()
    {
        if (libInfoGame.EnableAmbiend == true) {
            if(soundsSource[4].volume < volumeAmbiend)
                soundsSource[4].volume += speedVolume;
        }
        else {
            if(soundsSource[4].volume > 0f)
                soundsSource[4].volume -= speedVolume;
        }
    }
}

/// <summary>
/// Plain accessor around the static data in Sounds; it works only after a Sounds component has run
/// Start.
/// </summary>
public class lib_Sounds {
    public AudioSource Get_Click {
        get {
            return Sounds.soundsSource[0];
        }
    }

    public AudioSource Get_Music {
        get {
            return Sounds.soundsSource[1];
        }
    }

    public AudioSource Get_Die {
        get {
            return Sounds.soundsSource[2];
        }
    }

    public int[] Get_ScoreRangePlayMusic {
        get {
            return Sounds.scoreRangePlayMusic_Static;
        }
    }

    public int MusicLevel {
        get {
            return Sounds.musicLevel;
        }
    }

    public void ChangeSound_Click()
    {
        Sounds.soundsSource[0].clip = Sounds.click_Static[Random.Range(0,Sounds.click_Static.Length)];
    }

    public void ChangeSound_Music()
    {
        // Loads the clip at the current level and then advances it, so successive calls walk
        // through music_Static starting at index 1.
        Sounds.soundsSource[1].clip = Sounds.music_Static[Sounds.musicLevel];
        Sounds.musicLevel += 1;
    }

    public void Fireworks_ExplodesionPlay()
    {
        // Random.Range with int bounds excludes the maximum, so only indices 0 to Length - 2 are
        // picked; with five sources that means 0 to 3, and index 4 is the shatter source.
        AudioSource soundFireworks = Sounds.soundsFireworks[Random.Range(0,Sounds.soundsFireworks.Length - 1)];
        soundFireworks.PlayOneShot(soundFireworks.clip,soundFireworks.volume);
    }

    public void Fireworks_ShatterPlay(bool value)
    {
        if(value == true)
            Sounds.soundsFireworks[4].Play();
        else
            Sounds.soundsFireworks[4].Stop();
    }
}
