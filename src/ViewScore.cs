/*
 * Shows the current score in this object's Text every frame. The text starts fully transparent,
 * and its alpha lerps toward the original color while libInfoGame.EnabledScore is true, or back
 * toward zero while it is false, snapping within 0.01 of either end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewScore : MonoBehaviour
{
    public float speedColorChange;

    lib_InfoGame libInfoGame {
        get;
        set;
    }

    Text newGuiText {
        get;
        set;
    }

    Color colorHis {
        get;
        set;
    }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void Update()
    {
        newGuiText.text = libInfoGame.Score.ToString();

        Enabled();
    }

    void Funkce_VedlejsiSestava()
    {
        libInfoGame = new lib_InfoGame();

        newGuiText = gameObject.GetComponent<Text>();
        // Keeps the color set in the editor as the fade-in target.
        colorHis = newGuiText.color;

        newGuiText.color = new Color(colorHis.r,colorHis.g,colorHis.b,0f);
    }

    void Enabled()
    {
        if (libInfoGame.EnabledScore == true) {
            if(newGuiText.color.a < 1f) {
                newGuiText.color = Color.Lerp(newGuiText.color,colorHis, Time.deltaTime * speedColorChange);

                if(newGuiText.color.a >= 0.99f) {
                    newGuiText.color = colorHis;
                }
            }
        }
        else {
            if(newGuiText.color.a > 0f) {
                newGuiText.color = Color.Lerp(newGuiText.color, new Color(colorHis.r, colorHis.g, colorHis.b, 0f), Time.deltaTime * speedColorChange);
            
                if(newGuiText.color.a <= 0.01f) {
                    newGuiText.color = new Color(colorHis.r, colorHis.g, colorHis.b, 0f);
                }
            }
        }
    }
}
