/*
 * Counts a point when something enters an obstacle's gap trigger, then may switch the music and
 * raise the firework event. The isOnActive flag blocks repeat counts until Obstacle clears it on
 * recycling, and nothing counts after the character dies.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    public bool isOnActive { get; set; }
    lib_InfoGame libInfoGame { get; set; }
    lib_Sounds libSounds { get; set; }
    lib_Fireworks libFireworks { get; set; }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (libInfoGame.CharacterDie)
            return;

        if (!isOnActive)
        {
            isOnActive = true;
            libInfoGame.Score++;

            // Výměná hudby pokud jsou podmínky splnlěny
            if (CheckingChangeMusic())
            {
                libSounds.ChangeSound_Music();
                libSounds.Get_Music.Play();
            }

            // Vysílá událost v případě že je skóre stejné s tím, co je nastaveno
            if (libInfoGame.Score == libFireworks.ActiveFireworksMaxScore)
            {
                Score_Event.FireworkActive();
            }
        }
    }

    void Funkce_VedlejsiSestava()
    {
        libInfoGame = new lib_InfoGame();
        libSounds = new lib_Sounds();
        libFireworks = new lib_Fireworks();

        // Pokud hráč není shopený, je nastavený high score ze zařízení
        if (!lib_PlayGames.isOnline)
        {
            libInfoGame.HighScore = PlayerPrefs.GetInt("highScore", 0);
        }
    }

    /// <summary>
    /// Music switches only at levels 1 and 2, once the score reaches the threshold at index 0 or 1,
    /// and any other level returns false.
    /// </summary>
    bool CheckingChangeMusic()
    {
        switch (libSounds.MusicLevel)
        {
            case 1:
                if (libInfoGame.Score >= libSounds.Get_ScoreRangePlayMusic[0])
                    return true;
                else
                    return false;
            case 2:
                if (libInfoGame.Score >= libSounds.Get_ScoreRangePlayMusic[1])
                    return true;
                else
                    return false;
            default:
                return false;
        }
    }
}
