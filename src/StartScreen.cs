/*
 * Drives the title screen. The first Space or left click, while clicks are allowed and the game
 * has not started, moves child 0 up to y = 15 and child 1 down to y = -15, and hides children 2
 * and 3. Once child 0 passes y = 12, EnabledScore is set, which lets ViewScore fade the score in.
 * Escape signs out of Play Games and quits. While child 1 is active, it pulses between scales 0.84
 * and 1.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour
{
    public float moveSpeedName;
    public float moveSpeedClick;
    public float speedScaling;
    
    lib_InfoGame libInfoGame {
        get;
        set;
    }

    bool moveName {
        get;
        set;
    }

    bool moveClick {
        get;
        set;
    }

    bool isScaling_Click {
        get;
        set;
    }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void Update()
    {
        Funkce_Input();
        Funkce_Movement();

        Funkce_Scaling();
    }

    void Funkce_VedlejsiSestava()
    {
        libInfoGame = new lib_InfoGame();
    }

    void Funkce_Input()
    {
        // Input is ignored while another panel blocks clicks or after the game has started.
        if (libInfoGame.DontClick == false && libInfoGame.StartGame == false) {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
                moveName = true;
                moveClick = true;

                gameObject.transform.GetChild(2).gameObject.SetActive(false);
                gameObject.transform.GetChild(3).gameObject.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            lib_PlayGames.SignOut();
            Application.Quit();
        }
    }

    void Funkce_Movement()
    {
        if (moveName == true) {
            // Lerp only approaches 15, so stopping at 14.99 ends the move and hides the object.
            if (gameObject.transform.GetChild(0).transform.localPosition.y <= 14.99f) {
                gameObject.transform.GetChild(0).transform.localPosition = Vector2.Lerp(gameObject.transform.GetChild(0).transform.localPosition, new Vector2(gameObject.transform.GetChild(0).transform.localPosition.x, 15f), Time.deltaTime * moveSpeedName);

                if (gameObject.transform.GetChild(0).transform.localPosition.y >= 12f) {
                    libInfoGame.EnabledScore = true;
                }
            }
            else {
                moveName = false;
                gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        if (moveClick == true) {
            if (gameObject.transform.GetChild(1).transform.localPosition.y >= -14.99f) {
                gameObject.transform.GetChild(1).transform.localPosition = Vector2.Lerp(gameObject.transform.GetChild(1).transform.localPosition, new Vector2(gameObject.transform.GetChild(1).transform.localPosition.x, -15f), Time.deltaTime * moveSpeedClick);
            }
            else {
                moveClick = false;
                gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    void Funkce_Scaling()
    {
        if (gameObject.transform.GetChild(1).gameObject.activeInHierarchy == true) {
            if (isScaling_Click == true) {
                gameObject.transform.GetChild(1).localScale = Vector2.Lerp(gameObject.transform.GetChild(1).localScale, new Vector2(0.84f, 0.84f), Time.deltaTime * speedScaling);

                // Each direction flips at a margin of 0.01 from its target, because Lerp never
                // reaches it exactly.
                if (gameObject.transform.GetChild(1).localScale.x <= 0.85f) {
                    isScaling_Click = false;
                }
            }
            else {
                gameObject.transform.GetChild(1).localScale = Vector2.Lerp(gameObject.transform.GetChild(1).localScale, new Vector2(1f, 1f), Time.deltaTime * speedScaling);

                if (gameObject.transform.GetChild(1).localScale.x >= 0.99f) {
                    isScaling_Click = true;
                }
            }
        }
    }

}
