/*
 * Runs the end-of-run scoreboard panel, which slides in when BirdCharacter_Event.eventScoreBoard
 * fires. Offline, it keeps a local top list in PlayerPrefs "scoreboard", stored as '|'-separated
 * "name/score" entries, and asks for a name when the score earns a place. Online, it posts the
 * score and requests the top entries; these arrive later through PlayGames_Event.scoreboardStatus
 * as '|'-separated "rank/name/score" entries. Start subscribes the event handlers, and OnDestroy
 * removes them only if Start ran. Each frame, Update slides the panel in or out. Sliding out
 * either starts a fade, whose end loads "game_01", or opens the credits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Scoreboard : MonoBehaviour
{
    /// <summary>
    /// Root panel; its children are read by index: 0 is the score list, 1 is the new-high-score
    /// registration and 2 is the registration for a lower qualifying score.
    /// </summary>
    public GameObject UI;
    public GameObject UILoading;
    public Font font;
    /// <summary>
    /// Lerp factor per second used when sliding the panel; the effective step is Time.deltaTime *
    /// speedTable.
    /// </summary>
    public float speedTable;
    /// <summary>
    /// Largest number of entries shown and kept in the local list; the write methods trim the
    /// stored list to this length.
    /// </summary>
    public int rowCount = 10;

    GameObject scoreGameObject {
        get;
        set;
    }

    GameObject registrationGameObject {
        get;
        set;
    }

    GameObject registrationScoreGameObject {
        get;
        set;
    }

    string nameRegistration {
        get;
        set;
    }

    /// <summary>
    /// Index in the local list where the newly registered score sits; Funkce_Score highlights that
    /// row, and Funkce_RegistrationScoreWrite inserts there.
    /// </summary>
    int idRowScore {
        get;
        set;
    }

    bool isMovement {
        get;
        set;
    }

    bool isActiveCredits {
        get;
        set;
    }

    /// <summary>
    /// Latches after the slide-out has started the fade, so the fade and the loading indicator
    /// start only once per component instance.
    /// </summary>
    bool oneActive_Movement {
        get;
        set;
    }

    /// <summary>
    /// Set at the end of setup so that OnDestroy removes handlers only when they were added.
    /// </summary>
    bool isStart {
        get;
        set;
    }

    /// <summary>
    /// Set when a registration panel opens; the next offline Funkce_Score call uses it to highlight
    /// row idRowScore and then clears it.
    /// </summary>
    bool isRegistration {
        get;
        set;
    }

    lib_InfoGame libInfoGame {
        get;
        set;
    }
    lib_Fade libFade {
        get;
        set;
    }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void Update()
    {
        Funkce_Movement();
    }

    void OnDestroy()
    {
        // Skipping cleanup when setup never ran avoids calling Reset on a null libInfoGame.
        if (isStart) {
            BirdCharacter_Event.eventScoreBoard -= Funkce_Vyobrazeni;

            lib_FadeEvent.fadeEnd -= FadeEnd;
            Credits_Event.openScoreboard -= OpenScoreboard;
            PlayGames_Event.scoreboardStatus -= ScoreboardStatus_Activation;

            libInfoGame.Reset();

            isStart = false;
        }
    }

    void Funkce_VedlejsiSestava()
    {
        libInfoGame = new lib_InfoGame();
        libFade = new lib_Fade();

        // Caches the three panels by child order; reordering UI's children in the scene changes
        // which panel each field holds.
        scoreGameObject = UI.transform.GetChild(0).gameObject;
        registrationGameObject = UI.transform.GetChild(1).gameObject;
        registrationScoreGameObject = UI.transform.GetChild(2).gameObject;

        BirdCharacter_Event.eventScoreBoard += Funkce_Vyobrazeni;

        lib_FadeEvent.fadeEnd += FadeEnd;
        Credits_Event.openScoreboard += OpenScoreboard;
        PlayGames_Event.scoreboardStatus += ScoreboardStatus_Activation;

        // Hides every panel until the score event calls Funkce_Vyobrazeni.
        Funkce_ActiveFalse();
        isStart = true;
    }

    /// <summary>
    /// Builds one list row named Row_{ID} under the scroll content, which is child 0 of child 0 of
    /// the score panel. The row's children are created in the order Position, Name, Score because
    /// callers fill them through GetChild(0), GetChild(1) and GetChild(2). When value is true, all
    /// three texts are drawn in dark red to mark the player's own entry. Rows are 30 units tall,
    /// which the scroll math in the callers relies on.
    /// </summary>
    void Funkce_RowSestava(int ID, bool value) 
    {
        GameObject table = scoreGameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;

        //Row
        GameObject row = new GameObject(string.Format("Row_{0}", ID));
        row.transform.SetParent(table.transform, false);
        row.transform.localPosition = new Vector2(0f, 0f);

        RectTransform rowRectTransform = row.AddComponent<RectTransform>();
        rowRectTransform.sizeDelta = new Vector2(240f, 30f);
        rowRectTransform.anchorMin = new Vector2(0.5f, 1f);
        rowRectTransform.anchorMax = new Vector2(0.5f, 1f);

        //Position
        GameObject pos = new GameObject("Position");
        pos.transform.SetParent(row.transform, false);
        // Columns sit at x = -90, 0 and 90 inside the 240-wide row.
        pos.transform.localPosition = new Vector2(-90f, 0f);
        
        RectTransform posRectTransform = pos.AddComponent<RectTransform>();
        posRectTransform.sizeDelta = new Vector2(60f, 30f);
        
        Text posText = pos.AddComponent<Text>();
        posText.font = font;
        posText.fontSize = 30;
        posText.alignment = TextAnchor.MiddleLeft;
        if (!value) {
            posText.color = Color.black;
        }
        else {
            posText.color = new Color32(195, 0, 0, 255);
        }

        //Name
        GameObject name = new GameObject("Name");
        name.transform.SetParent(row.transform, false);
        name.transform.localPosition = new Vector2(0f, 0f);
        
        RectTransform nameRectTransform = name.AddComponent<RectTransform>();
        nameRectTransform.sizeDelta = new Vector2(100f, 30f);
        
        Text nameText = name.AddComponent<Text>();
        nameText.font = font;
        nameText.fontSize = 30;
        nameText.alignment = TextAnchor.MiddleLeft;
        if (!value) {
            nameText.color = Color.black;
        }
        else {
            nameText.color = new Color32(195, 0, 0, 255);
        }

        //Score
        GameObject score = new GameObject("Score");
        score.transform.SetParent(row.transform, false);
        score.transform.localPosition = new Vector2(90f, 0f);
        
        RectTransform scoreRectTransform = score.AddComponent<RectTransform>();
        scoreRectTransform.sizeDelta = new Vector2(60f, 30f);
        
        Text scoreText = score.AddComponent<Text>();
        scoreText.font = font;
        scoreText.fontSize = 30;
        // Right alignment keeps score digits lined up, unlike the left-aligned position and name
        // columns.
        scoreText.alignment = TextAnchor.MiddleRight;
        if (!value) {
            scoreText.color = Color.black;
        }
        else {
            scoreText.color = new Color32(195, 0, 0, 255);
        }
    }

    void Funkce_ActiveFalse()
    {
        UI.SetActive(false);
        scoreGameObject.SetActive(false);
        registrationGameObject.SetActive(false);
    }

    /// <summary>
    /// Chooses which panel to show once the run ends. Offline, when the score beats HighScore, the
    /// registration panel opens (switch 1). When it does not, Control_RegistrationScore decides:
    /// true shows the list directly (switch 0), and false opens the lower-score registration
    /// (switch 2). Online, the list opens (switch 0) while Funkce_Score(true) posts and requests
    /// data.
    /// </summary>
    void Funkce_Vyobrazeni()
    {
        // Clears the flag that ViewScore reads, so the in-game score text fades out behind the
        // panel.
        libInfoGame.EnabledScore = false;

        byte displaySwitch = 0;
        if (!lib_PlayGames.isOnline) {
            if (libInfoGame.Score <= libInfoGame.HighScore) {
                if (Control_RegistrationScore() == true) {
                    Funkce_Score(false);
                }
                else {
                    Funkce_Registration(false);
                    displaySwitch = 2;
                }
            }
            else {
                Funkce_Registration(true);
                displaySwitch = 1;
            }
        }
        else {
            Funkce_Score(true);
        }

        Funkce_ActiveTrue(displaySwitch, true);
    }

    /// <summary>
    /// Makes the root visible and starts the slide-in; value picks the panel (0 list, 1
    /// registration, 2 lower-score registration), and control is its active state.
    /// </summary>
    void Funkce_ActiveTrue(byte value, bool control)
    {
        UI.SetActive(true);
        isMovement = true;
        switch (value) {
            case 0:
            scoreGameObject.SetActive(control);
            break;
            case 1: 
            registrationGameObject.SetActive(control);
            break;
            case 2: 
            registrationScoreGameObject.SetActive(control);
            break;
        }
    }

    /// <summary>
    /// Fills the score list. Offline, it reads the stored list and builds up to rowCount rows; a
    /// stored value of "Ann/12|Bob/8", for example, gives the rows "1." Ann 12 and "2." Bob 8.
    /// Online, it only sends requests, and the rows are built later in ScoreboardStatus_Activation.
    /// </summary>
    void Funkce_Score(bool isOnline) 
    {
        if (isOnline == false) {
            // Child 1 of the score panel is the status text; it is hidden because local data needs
            // no connection message.
            scoreGameObject.transform.GetChild(1).gameObject.SetActive(false);

            string leaderData = PlayerPrefs.GetString("scoreboard");
            if (leaderData != string.Empty) {
                List<string> myLeaderDatas = new List<string>();

                string[] data = leaderData.Split(new char[] { '|' });
                foreach (string line in data) {
                    myLeaderDatas.Add(line);
                }

                for (int i = 0; i < myLeaderDatas.Count; i++) {
                    if (i < rowCount) {
                        string[] varData = myLeaderDatas[i].Split(new char[] { '/' });
                        // Only the row of the just-registered entry is highlighted, and only
                        // straight after a registration.
                        bool value = (i == idRowScore && isRegistration == true) ? true : false;

                        if (value == true) {
                            GameObject viewGameObject = scoreGameObject.transform.GetChild(0).gameObject;
                            RectTransform rt = viewGameObject.GetComponent<RectTransform>();

                            // Scrolls the content so the highlighted row is in view. With 30-unit
                            // rows, row i ends at 30*(i+1). For a viewport 200 high and i = 9,
                            // posY is 300 - 200 = 100, so the content moves to y = 100 + 100 =
                            // 200. When the row already fits, posY is not positive and nothing
                            // moves.
                            float posY = 30 * (i + 1) - rt.sizeDelta.y;
                            if (posY > 0)
                                viewGameObject.transform.GetChild(0).gameObject.transform.localPosition = new Vector2(0f, posY + rt.sizeDelta.y/2);
                        }

                        Funkce_RowSestava(i + 1, value);
                        // Reads the row just created as child i; this matches only while the
                        // content holds exactly i rows before the call.
                        GameObject rowScore = scoreGameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject;
                        
                        rowScore.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}.",i+1);
                        rowScore.transform.GetChild(1).GetComponent<Text>().text = varData[0];
                        rowScore.transform.GetChild(2).GetComponent<Text>().text = varData[1];
                    }
                    else {
                        // Reached only when the stored list is longer than rowCount; the loop
                        // stops there.
                        Debug.Log(string.Format("Warning - Scoreboard evaluated {0} rows!", i + 1));
                        break;
                    }
                }
                if (isRegistration == true)
                    isRegistration = false;
            }
        }
        else {
            // A zero score is not posted, but the top list is still requested.
            if (libInfoGame.Score != 0) {
                lib_PlayGames.PostingScoreboard(libInfoGame.Score, plug_GooglePlayGames.leaderboard_scoreboard);
            }
            lib_PlayGames.ScoreboardStatus_Top(plug_GooglePlayGames.leaderboard_scoreboard);
        }
    }

    /// <summary>
    /// Handler for PlayGames_Event.scoreboardStatus. A non-empty value other than "none" is parsed
    /// as '|'-separated "rank/name/score" entries, and the row whose name equals
    /// lib_PlayGames.userName is highlighted and scrolled into view using the same math as
    /// Funkce_Score. "none" shows a not-connected message, and an empty value shows a not-found
    /// message in the status text.
    /// </summary>
    void ScoreboardStatus_Activation(string value)
    {
        if (value != string.Empty && value != "none") {
            scoreGameObject.transform.GetChild(1).gameObject.SetActive(false);
            
            List<string> myElementScore = new List<string>();
            
            string[] myElement = value.Split(new char[] { '|' });
            foreach (string line in myElement) {
                myElementScore.Add(line);
            }
            
            for (int i = 0; i < myElementScore.Count; i++) {
                string[] _element = myElementScore[i].Split(new char[] { '/' });
                // Every entry needs at least three '/'-separated parts, because indexes 1 and 2
                // are read below.
                bool value_Playing = (_element[1] == lib_PlayGames.userName) ? true : false;

                if (value_Playing == true) {
                    GameObject viewGameObject = scoreGameObject.transform.GetChild(0).gameObject;
                    RectTransform rt = viewGameObject.GetComponent<RectTransform>();

                    float posY = 30 * (i + 1) - rt.sizeDelta.y;
                    if (posY > 0)
                        viewGameObject.transform.GetChild(0).gameObject.transform.localPosition = new Vector2(0f, posY + rt.sizeDelta.y / 2);
                }

                Funkce_RowSestava(i + 1, value_Playing);
                GameObject rootRowScore = scoreGameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject;

                rootRowScore.transform.GetChild(0).GetComponent<Text>().text = _element[0] + ".";
                rootRowScore.transform.GetChild(1).GetComponent<Text>().text = _element[1];
                rootRowScore.transform.GetChild(2).GetComponent<Text>().text = _element[2];
            }
        }
        else {
            if (value == "none") {
                Text titleStatus = scoreGameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
                titleStatus.text = "Not connected...";
            }
            else {
                if (value == string.Empty) {
                    Text titleStatus = scoreGameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
                    titleStatus.text = "Not found...";
                }
            }
        }
    }

    /// <summary>
    /// Shows the score on the chosen registration panel: true means a new high score and false
    /// means a lower qualifying score. It also marks the registration, so the list built after
    /// saving highlights the new row.
    /// </summary>
    void Funkce_Registration(bool value)
    {
        isRegistration = true;
        if (value == true) {
            Text valueScore = registrationGameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
            valueScore.text = libInfoGame.Score.ToString();
        }
        else {
            Text valueScore = registrationScoreGameObject.transform.GetChild(1).gameObject.GetComponent<Text>();
            valueScore.text = libInfoGame.Score.ToString();
        }
    }

    /// <summary>
    /// Saves a new high score at the top of the local list. The new "name/score" entry comes first,
    /// followed by at most rowCount - 1 older entries, so the list never grows past rowCount. For
    /// example, with rowCount 10 and 10 stored entries, the result is the new entry plus the first
    /// 9 old ones. idRowScore is set to 0 so the new top row is highlighted, and "highScore" is
    /// updated as well.
    /// </summary>
    void Funkce_RegistrationWrite()
    {
        string registrationData = PlayerPrefs.GetString("scoreboard");
        string[] values = registrationData.Split(new char[] { '|' });

        string newLine = string.Format("{0}/{1}",nameRegistration,libInfoGame.Score);
        idRowScore = 0;
        if (registrationData == string.Empty) {
            PlayerPrefs.SetString("scoreboard", newLine);
        }
        else {
            string valueString = newLine;
            for (int i = 0; i < values.Length; i++) {
                if(rowCount - 1 == i)
                    break;
                valueString += string.Format("|{0}",values[i]);
            }

            PlayerPrefs.SetString("scoreboard",valueString);
        }
        PlayerPrefs.SetInt("highScore", libInfoGame.Score);
    }

    /// <summary>
    /// Inserts the new entry at idRowScore while keeping '|' separators correct. For example,
    /// "A/10|B/5" with idRowScore 1 becomes "A/10|N/7|B/5". With a single entry "A/10", the i == 0
    /// branch appends the new entry, giving "A/10|N/7". With idRowScore equal to the length of a
    /// list longer than one entry, the step after the loop appends it at the end. Entries at index
    /// rowCount - 1 or later are dropped, so the inserted entry keeps the list at rowCount.
    /// </summary>
    void Funkce_RegistrationScoreWrite()
    {
        string registrationData = PlayerPrefs.GetString("scoreboard");
        string[] values = registrationData.Split(new char[] {'|'});

        string newLine = string.Format("{0}/{1}", nameRegistration, libInfoGame.Score);
        string valueString = null;

        for (int i = 0; i < values.Length; i++) {
            if (idRowScore == i) {
                valueString += newLine;
                if(i != rowCount - 1)
                    valueString += string.Format("|{0}", values[i]);
            }
            else {
                if (i == rowCount - 1)
                    break;
                if (i == 0) {
                    valueString += string.Format("{0}|", values[i]);
                    if(values.Length == 1)
                        valueString += newLine;
                }
                else {
                    // When the previous step ended with '|', the separator is already in place, so
                    // the next entry is added without a leading one.
                    if(valueString.Substring(valueString.Length - 1,1) == "|")
                        valueString += string.Format("{0}|",values[i]);
                    else
                        valueString += string.Format("|{0}",values[i]);
                }
            }
        }
        // Handles insertion after the last entry; single-entry lists are excluded because the i ==
        // 0 branch has already appended the entry there.
        if (idRowScore == values.Length && values.Length > 1)
            valueString += newLine;
        PlayerPrefs.SetString("scoreboard",valueString);
    }

    /// <summary>
    /// Slides the panel every frame unless credits are active. isMovement true lerps it down to y =
    /// 0 and sets ActiveScoreboard; false lerps it up to y = 720. Because Lerp only approaches its
    /// target, the position is snapped once it comes within 0.1. While sliding up, passing 679.9
    /// starts the fade and shows the loading indicator once, unless credits were requested. At 720,
    /// credits, if requested, are opened and the panel is hidden.
    /// </summary>
    void Funkce_Movement()
    {
        if (libInfoGame.ActiveCredits == false) {
            if (isMovement == true) {
                if (UI.transform.localPosition.y > 0) {
                    UI.transform.localPosition = Vector2.Lerp(UI.transform.localPosition, new Vector2(UI.transform.localPosition.x, 0f), Time.deltaTime * speedTable);
                    if (UI.transform.localPosition.y <= 0.1f) {
                        UI.transform.localPosition = new Vector2(UI.transform.localPosition.x, 0f);
                        libInfoGame.ActiveScoreboard = true;
                    }
                }
            }
            else {
                if (UI.transform.localPosition.y < 720) {
                    UI.transform.localPosition = Vector2.Lerp(UI.transform.localPosition, new Vector2(UI.transform.localPosition.x, 720f), Time.deltaTime * speedTable);
                    if (UI.transform.localPosition.y >= 679.9f && oneActive_Movement == false && isActiveCredits == false) {
                        libFade.IsActive();
                        oneActive_Movement = true;
                        UILoading.transform.GetChild(0).gameObject.SetActive(true);
                    }

                    if (UI.transform.localPosition.y >= 719.9f) {
                        UI.transform.localPosition = new Vector2(UI.transform.localPosition.x, 720f);
                        libInfoGame.ActiveScoreboard = false;
                        if (isActiveCredits == true) {
                            Scoreboard_Event.OpenCredits();
                            UI.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handler for Credits_Event.openScoreboard: clears the credits request and slides the panel
    /// back in.
    /// </summary>
    void OpenScoreboard()
    {
        isActiveCredits = false;
        isMovement = true;
        UI.SetActive(true);
    }

    //Unity Event
    public void FadeEnd()
    {
        // Runs when lib_FadeEvent.fadeEnd fires after the fade started in Funkce_Movement, and
        // reloads the game scene.
        SceneManager.LoadScene("game_01");
    }

    /// <summary>
    /// Button handler for the new-high-score panel. An empty name is ignored. '|' and '/' are
    /// replaced with '-' because they separate entries and fields in the stored list. The entry is
    /// then written, and the list is shown with it highlighted.
    /// </summary>
    public void Funkce_Registration_Button()
    {
        InputField nameText = registrationGameObject.transform.GetChild(3).gameObject.GetComponent<InputField>();
        if (nameText.text.Length > 0) {
            nameRegistration = nameText.text.Replace('|', '-').Replace('/', '-');
            registrationGameObject.SetActive(false);

            scoreGameObject.SetActive(true);
            Funkce_RegistrationWrite();
            Funkce_Score(false);
        }
    }

    /// <summary>
    /// Same as Funkce_Registration_Button, but it inserts the entry at idRowScore instead of
    /// putting it at the top.
    /// </summary>
    public void Funkce_RegistrationScore_Button()
    {
        InputField nameText = registrationScoreGameObject.transform.GetChild(3).gameObject.GetComponent<InputField>();
        if (nameText.text.Length > 0) {
            nameRegistration = nameText.text.Replace('|', '-').Replace('/', '-');
            registrationScoreGameObject.SetActive(false);

            scoreGameObject.SetActive(true);
            Funkce_RegistrationScoreWrite();
            Funkce_Score(false);
        }
    }

    /// <summary>
    /// Starts the slide-out that leads to the fade and scene reload; it also blocks further input
    /// and lets Sounds fade out the music and ambient volume.
    /// </summary>
    public void Funkce_Score_Button()
    {
        isMovement = false;
        libInfoGame.DontClick = true;
        libInfoGame.EnableMusic = false;
        libInfoGame.EnableAmbiend = false;
    }

    /// <summary>
    /// Slides the panel out with credits requested, so Funkce_Movement raises OpenCredits instead
    /// of starting the fade.
    /// </summary>
    public void Funkce_CreditsButton_Click()
    {
        isMovement = false;
        isActiveCredits = true;
    }

    /// <summary>
    /// Returns true when no registration is needed: the score is 0, an equal score is already
    /// listed, or the list is full and holds no smaller score. Otherwise it returns false and sets
    /// idRowScore to the insertion index. For example, with "A/10|B/5" and score 7, the first entry
    /// smaller than 7 is at index 1, so idRowScore is 1. With room left and no smaller entry, the
    /// index is the list length (append).
    /// </summary>
    bool Control_RegistrationScore()
    {
        if (libInfoGame.Score == 0) {
            return true;
        }
        string leaderDatabase = PlayerPrefs.GetString("scoreboard");
        string[] values = leaderDatabase.Split(new char[] { '|' });
        for (int i = 0; i < values.Length; i++) {
            string[] value = values[i].Split(new char[] { '/' });
            if (int.Parse(value[1]) == libInfoGame.Score) {
                return true;
            }
            // With a single entry, a lower score goes after it at index 1.
            if (values.Length == 1) {
                if (libInfoGame.Score < int.Parse(value[1])) {
                    idRowScore = 1;
                    return false;
                }
            }
            else {
                if (int.Parse(value[1]) < libInfoGame.Score) {
                    idRowScore = i;
                    return false;
                }
            }
        }
        if (values.Length < rowCount) {
            idRowScore = values.Length;
            return false;
        }
        return true;
    }
}
