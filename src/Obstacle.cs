/*
 * Builds a horizontal row of obstacle groups at start and scrolls them left on every physics step.
 * Once the leftmost group passes -spawnPoint, it is moved to the far right, so the row never runs
 * out. Each group has three children in a fixed order: a lower sprite at a random height, an upper
 * sprite placed above it across a gap, and a trigger collider that carries Score. FixedUpdate runs
 * turbo decay, then movement, then recycling, and stops all three once lib_InfoGame reports the
 * character dead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [Header("Settings")]
    public Sprite[] obstacleSprite_Up;
    public Sprite[] obstacleSprite_Down;
    public RuntimeAnimatorController[] obstacleAnimController;

    /// <summary>
    /// The number of groups built at start is this value times the number of Down sprites, so every
    /// Down sprite appears equally often.
    /// </summary>
    public int startSpawnObstacle_Count;
    /// <summary>
    /// This is the X of the first group, and its negation is the left limit at which a group gets
    /// recycled.
    /// </summary>
    public float spawnPoint;
    public float spawnDistance;
    public float minHeight;
    public float maxHeight;
    /// <summary>
    /// This is the vertical space between the top of the lower sprite's bounds and the upper
    /// sprite, and half of it centres the score trigger.
    /// </summary>
    public float heightGap;
    public float speedObstacles;

    /// <summary>
    /// Groups are kept in creation order, and recycling moves them without ever reordering this
    /// list, so stored indices stay valid.
    /// </summary>
    List<GameObject> obstacleGameObjects { get; set; }
    /// <summary>
    /// This is the index of the group to recycle next, the leftmost one, and it advances and wraps
    /// after each recycle.
    /// </summary>
    int obstacle_ID { get; set; }
    /// <summary>
    /// This is the index of the group currently furthest right, and a recycled group is placed
    /// spawnDistance past it.
    /// </summary>
    int obstacleNegativ_ID { get; set; }
    lib_InfoGame libInfoGame { get; set; }

    void Start()
    {
        Funkce_VedlejsiSestava();
    }

    void FixedUpdate()
    {
        Funkce_Rozpohybovani();
    }

    /// <summary>
    /// Unity calls Start before the first FixedUpdate, so the list exists before movement or
    /// recycling indexes into it.
    /// </summary>
    void Funkce_VedlejsiSestava()
    {
        obstacleGameObjects = new List<GameObject>();
        libInfoGame = new lib_InfoGame();

        Funkce_Sestava();
    }

    void Funkce_Sestava()
    {
        // Výchozí počet spawnu
        int tempSpawnLenght = obstacleSprite_Down.Length * startSpawnObstacle_Count;

        // Sestavení nástrah
        for (int i = 0; i < tempSpawnLenght; i++)
        {
            // Pozice spawnu
            float tempPoisition = spawnPoint + (spawnDistance * i);
            // Nahodná výška mezi danými protějšími proměnnými
            float randomHeight = Random.Range(minHeight, maxHeight);

            // Vytvoření nástrahy
            // Both sprite arrays are cycled by index modulo their length, so the Up and Down
            // patterns repeat independently when their lengths differ.
            int spriteDown_ID = i % obstacleSprite_Down.Length;
            // For example, with 5 Down and 2 Up sprites, group 6 uses Down sprite 1 and Up sprite
            // 0. An empty array here would make the modulo throw DivideByZeroException.
            int spriteUp_ID = i % obstacleSprite_Up.Length;
            // Names are 1-based, so index i is named Obstacle_{i+1}.
            GameObject parentMain = new GameObject(string.Format("Obstacle_{0}", i + 1));
            parentMain.transform.SetParent(transform, false);
            // With worldPositionStays false, the position is relative to this object, and only x
            // varies, so every group shares the same local y.
            parentMain.transform.localPosition = (new Vector2(tempPoisition, parentMain.transform.localPosition.y));

            // Vytvoření protějsí překážk
            GameObject parentDown = new GameObject("Down");
            parentDown.transform.SetParent(parentMain.transform, false);
            // Only the lower child takes the random height directly, while the upper child and the
            // score trigger are offset from the same value.
            parentDown.transform.localPosition = new Vector2(parentDown.transform.localPosition.x, randomHeight);
            // Down and Up use different scales, 0.15 and 0.2, and this changes their bounds even
            // for the same sprite.
            parentDown.transform.localScale = new Vector2(0.15f, 0.15f);

            SpriteRenderer spriteRenderer_Down = parentDown.AddComponent<SpriteRenderer>();
            spriteRenderer_Down.sprite = obstacleSprite_Down[spriteDown_ID];
            spriteRenderer_Down.sortingOrder = -1;
            // Zde budou jednotlivé typy collidáče pro specifické sprity překážek
            switch (spriteDown_ID)
            {
                // Each handled Down sprite index gets its own polygon outline, and every one
                // except index 3 also gets an Animator. Controller indices do not follow sprite
                // order, so obstacleAnimController needs at least four entries when indices 0, 1,
                // 2 or 4 occur. Down indices above 4 get neither component.
                case 0:
                    Animator animatorTemp_2 = parentDown.AddComponent<Animator>();
                    animatorTemp_2.runtimeAnimatorController = obstacleAnimController[1];

                    PolygonCollider2D polygonCollider_2 = parentDown.AddComponent<PolygonCollider2D>();
                    polygonCollider_2.points = ObstracleCollider_Points(3);
                    break;
                case 1:
                    Animator animatorTemp_3 = parentDown.AddComponent<Animator>();
                    animatorTemp_3.runtimeAnimatorController = obstacleAnimController[2];

                    PolygonCollider2D polygonCollider_3 = parentDown.AddComponent<PolygonCollider2D>();
                    polygonCollider_3.points = ObstracleCollider_Points(4);
                    break;
                case 2:
                    Animator animatorTemp_4 = parentDown.AddComponent<Animator>();
                    animatorTemp_4.runtimeAnimatorController = obstacleAnimController[0];

                    PolygonCollider2D polygonCollider_4 = parentDown.AddComponent<PolygonCollider2D>();
                    polygonCollider_4.points = ObstracleCollider_Points(5);
                    break;
                case 3:
                    PolygonCollider2D polygonCollider_5 = parentDown.AddComponent<PolygonCollider2D>();
                    polygonCollider_5.points = ObstracleCollider_Points(6);
                    break;
                case 4:
                    Animator animatorTemp_5 = parentDown.AddComponent<Animator>();
                    animatorTemp_5.runtimeAnimatorController = obstacleAnimController[3];

                    PolygonCollider2D polygonCollider_6 = parentDown.AddComponent<PolygonCollider2D>();
                    polygonCollider_6.points = ObstracleCollider_Points(7);
                    break;
            }

            // Vytvoření horní překážky
            GameObject parentUp = new GameObject("Up");
            parentUp.transform.SetParent(parentMain.transform, false);
            parentUp.transform.localScale = new Vector2(0.2f, 0.2f);
            SpriteRenderer spriteRenderer_Up = parentUp.AddComponent<SpriteRenderer>();
            spriteRenderer_Up.sprite = obstacleSprite_Up[spriteUp_ID];
            spriteRenderer_Up.sortingOrder = -1;

            // Zde probíhá nastavování horní překážky
            switch (spriteUp_ID)
            {
                // The upper sprite sits above randomHeight plus the lower sprite's world half
                // height plus heightGap, and Up sprite 1 adds a further 0.15. For example,
                // randomHeight 0.5, extents 1.2 and heightGap 1 give y 2.7 for sprite 0 and 2.85
                // for sprite 1. Other Up indices leave the child at local y 0 with no collider.
                case 0:
                    parentUp.transform.localPosition = new Vector2(parentUp.transform.localPosition.x, randomHeight + spriteRenderer_Down.bounds.extents.y + heightGap);
                    PolygonCollider2D polygonCollider_1 = parentUp.AddComponent<PolygonCollider2D>();
                    polygonCollider_1.points = ObstracleCollider_Points(1);
                    break;
                case 1:
                    parentUp.transform.localPosition = new Vector2(parentUp.transform.localPosition.x, randomHeight + spriteRenderer_Down.bounds.extents.y + (heightGap + 0.15f));
                    PolygonCollider2D polygonCollider_2 = parentUp.AddComponent<PolygonCollider2D>();
                    polygonCollider_2.points = ObstracleCollider_Points(2);
                    break;
            }

            // Vytvoření collider pro score
            GameObject parentScore = new GameObject("Collider");
            // This child is added third so recycling can reach it with GetChild(2), and adding
            // another child earlier would make that lookup return the wrong object.
            parentScore.transform.SetParent(parentMain.transform, false);

            // Collider pro score
            BoxCollider2D boxCollider_3 = parentScore.AddComponent<BoxCollider2D>();
            // The trigger sits 0.2 right of the group origin, centred at randomHeight plus half
            // the gap, so randomHeight 0.5 and heightGap 1 put its centre at y 1.0.
            boxCollider_3.offset = new Vector2(0.2f, randomHeight + (heightGap / 2));
            boxCollider_3.size = new Vector2(0.1f, 2.2f);
            // As a trigger, it reports entries to Score through OnTriggerEnter2D without blocking
            // anything physically.
            boxCollider_3.isTrigger = true;
            parentScore.AddComponent<Score>();

            // Vložení vytvořenou překážk@
            obstacleGameObjects.Add(parentMain);
            // This ends as Count - 2 after the loop, so the first recycle's increment lands on the
            // last group. For example, 10 groups leave 8, the first recycle moves it to 9 and
            // places group 0 after group 9.
            obstacleNegativ_ID = (obstacleGameObjects.Count - 2);
        }
    }

    /// <summary>
    /// Only the current leftmost group is checked each step. When it reaches -spawnPoint, it moves
    /// to spawnDistance past the rightmost group and becomes the new rightmost. Continuing the
    /// example, the next recycle wraps obstacleNegativ_ID from 10 to 0, so group 1 lands after
    /// group 0.
    /// </summary>
    void Funkce_PrehodnoceniSestavy()
    {
        if (obstacleGameObjects[obstacle_ID].transform.localPosition.x <= -spawnPoint)
        {
            obstacleNegativ_ID++;
            if (obstacleNegativ_ID == obstacleGameObjects.Count)
                obstacleNegativ_ID = 0;
            float tempPositionX = obstacleGameObjects[obstacleNegativ_ID].transform.localPosition.x + spawnDistance;
            obstacleGameObjects[obstacle_ID].transform.localPosition = new Vector2(tempPositionX, obstacleGameObjects[obstacle_ID].transform.localPosition.y);
            // Clearing isOnActive lets this group award a point again the next time it is passed.
            Score tempScoreScript = obstacleGameObjects[obstacle_ID].transform.GetChild(2).gameObject.GetComponent<Score>();
            tempScoreScript.isOnActive = false;

            obstacle_ID++;
            // The modulo wraps the index to 0 after the last group, giving a cyclic order over the
            // list.
            obstacle_ID = obstacle_ID % obstacleGameObjects.Count;
        }
    }

    void Funkce_Rozpohybovani()
    {
        // Once the character is dead, turbo, movement and recycling all stop, which freezes the
        // row in place.
        if (!libInfoGame.CharacterDie)
        {
            Funkce_Turbo();
            Funkce_Movement();
            Funkce_PrehodnoceniSestavy();
        }
    }

    void Funkce_Movement()
    {
        // Nothing moves until StartGame is set, though recycling still checks positions each step.
        if (libInfoGame.StartGame)
        {
            foreach (GameObject temp in obstacleGameObjects)
            {
                // This lerps toward a point 0.1 to the left with t = fixedDeltaTime *
                // (speedObstacles + Turbo), and Vector2.Lerp clamps t to 0..1, so each step shifts
                // by 0.1 * t. For example, fixedDeltaTime 0.02, speed 5 and Turbo 0 give t 0.1,
                // which is a 0.01 shift per step and never more than 0.1.
                temp.transform.localPosition = Vector2.Lerp(temp.transform.localPosition, new Vector2(temp.transform.localPosition.x - 0.1f, temp.transform.localPosition.y), Time.fixedDeltaTime * (speedObstacles + libInfoGame.Turbo));
            }
        }
    }

    /// <summary>
    /// Until turbo is active, this waits for the first group in the list to reach x &lt;= 2. After
    /// that, Turbo drops by fixedDeltaTime * speedObstacles each step and is set to 0 once it falls
    /// below 0.1. For example, Turbo 1 with fixedDeltaTime 0.02 and speed 5 loses 0.1 per step and
    /// reaches 0 after about ten steps.
    /// </summary>
    void Funkce_Turbo()
    {
        if (libInfoGame.TurboActive)
        {
            if (libInfoGame.Turbo >= 0.1f)
                libInfoGame.Turbo -= Time.fixedDeltaTime * speedObstacles;
            else if (libInfoGame.Turbo != 0)
                libInfoGame.Turbo = 0;
        }
        else
        {
            if (obstacleGameObjects[0].transform.localPosition.x <= 2)
            {
                libInfoGame.TurboActive = true;
            }
        }
    }

    /// <summary>
    /// This returns the polygon outline for a collider ID in the local units of the object holding
    /// the PolygonCollider2D. IDs 1 and 2 serve upper sprites and IDs 3 to 7 serve lower ones, and
    /// any other ID returns the two zero points declared first.
    /// </summary>
    Vector2[] ObstracleCollider_Points(int ID)
    {
        // Declarovaní pole s X Y souřadnicemi
        Vector2[] point = new Vector2[2] { new Vector2(0, 0), new Vector2(0, 0) };

        switch (ID)
        {
            // Jedovatá hlavička
            case 1:
                point = new Vector2[27] { new(1.196926f, -1.017613f), new(1.856058f, -0.9978795f), new(2.068784f, -0.8468112f), new(2.195094f, -0.6934962f), new(2.152553f, -0.453333f), new(2.018487f, -0.3825915f),
                                          new(2.046247f, 0.01992971f), new(1.613588f, 0.3758901f), new(1.129339f, 0.318633f), new(0.7600856f, 0.7421225f), new(0.2612329f, 0.8304578f),
                                          new(-0.09152889f, 0.6052727f), new(-0.3220046f, 0.8638424f), new(-0.8648026f, 1.05374f), new(-1.212653f, 0.8158773f), new(-1.326208f, 0.5552399f),
                                          new(-1.752144f, 0.4821044f), new(-2.054747f, 0.231204f), new(-2.167628f, -0.09756655f), new(-2.006974f, -0.346435f), new(-1.590223f, -0.4749578f),
                                          new(-1.387373f, -0.6536093f), new(-0.7652342f, -0.7760534f), new(-0.4967284f, -0.6557211f), new(-0.2637422f, -0.8139494f), new(0.227809f, -0.9480017f), new(0.7284522f, -0.8980915f)};
                break;
            case 2:
                // Jedovatá uřezaná hlava
                point = new Vector2[11] { new(-1.499878f, 1.773186f), new(-2.166488f, 0.9912908f), new(-0.6619045f, 0.09414315f), new(-1.265907f, -0.2218157f), new(-1.759794f, -1.433888f), new(-0.3201192f, -1.354176f),
                                          new(0.2118667f, -0.5038327f), new(1.794311f, -1.772158f), new(2.179942f, -1.252074f), new(0.7155954f, 0.02555728f), new(0.3833548f, 0.447247f)};
                break;
            case 3:
                // Jedovatý kmen
                point = new Vector2[21] { new(-1.235502f, -4.318614f), new(-0.9478308f, -3.066814f), new(-0.3369184f, -1.567258f), new(-0.4598741f, -0.3513721f), new(-0.3012258f, 0.5730386f), new(-0.7470184f, 4.202657f), new(-0.8996907f, 4.289022f),
                                          new(-0.7379296f, 4.579028f), new(-0.4798676f, 4.379741f), new(-0.1824327f, 4.168028f), new(0.4972302f, 4.449192f), new(1.039462f, 4.358198f), new(1.520847f, 4.475166f), new(1.694715f, 3.417264f),
                                          new(-0.3242067f, 2.96059f), new(-0.07177377f, 0.6670187f), new(0.08379565f, 0.7297263f), new(0.445988f, 0.6137881f), new(0.8722183f, -2.098834f), new(1.603409f, -4.746927f),
                                          new(-1.638401f, -4.735818f)};
                break;
            case 4:
                // Jedovaté tělo
                point = new Vector2[14] { new(1.130726f, -0.8046439f), new(2.644285f, -4.712798f), new(-2.501362f, -4.629006f), new(-0.296851f, 0.4861211f), new(-0.3213493f, 2.629701f), new(-0.4990426f, 3.364652f), new(-0.4509345f, 4.287774f), new(-0.3718082f, 4.434822f), new(-0.1595108f, 4.562284f), new(0.4520845f, 4.604871f), new(0.643316f, 4.507601f),
                                          new(0.8160614f, 4.296393f), new(0.8093245f, 3.439034f), new(0.5757713f, 2.601635f)};
                break;
            case 5:
                // Zdravý strom
                point = new Vector2[11] { new(0.2671734f, 1.61398f), new(0.3159809f, 2.321962f), new(2.311093f, 2.636163f), new(1.656378f, 5.056803f), new(-2.031085f, 4.867805f), new(-3.30451f, 3.00566f), new(-3.135245f, 2.012528f), new(-1.17809f, 1.953824f),
                                          new(-1.270755f, 1.142672f), new(-4.455827f, -5.304888f), new(4.449543f, -4.559343f)};
                break;
            case 6:
                // Strom plný jedu
                point = new Vector2[11] { new(2.578745f, -4.704731f), new(-2.531225f, -4.672501f), new(-0.3971608f, -0.2787391f), new(-0.2181021f, 2.506979f), new(-1.817759f, 2.092331f), new(-2.498007f, 2.816825f), new(-1.975233f, 4.177231f),
                                          new(2.01643f, 4.721054f), new(2.550535f, 3.237241f), new(0.5274136f, 2.659653f), new(1.082681f, -0.7677181f)};
                break;
            case 7:
                point = new Vector2[31] { new(2.549314f, -4.638602f), new(1.428771f, -2.017396f), new(0.9380276f, -0.07057507f), new(0.8277947f, 1.365112f), new(1.23776f, 1.459085f), new(1.285993f, 2.384088f), new(1.151328f, 2.962525f),
                                          new(0.9868535f, 3.125057f), new(0.7368631f, 3.178521f), new(0.9213169f, 3.673032f), new(0.9646359f, 3.969387f), new(0.8601331f, 4.256061f), new(0.5833916f, 4.442484f), new(0.56367f, 4.447209f),
                                          new(0.2353971f, 4.473365f), new(-0.05059858f, 4.352893f), new(-0.1745148f, 4.016907f), new(-0.2190327f, 3.735946f), new(-0.09684626f, 3.456838f), new(0.01224488f, 3.205982f), new(-0.1245329f, 3.164252f),
                                          new(-0.4905755f, 3.692901f), new(-0.710194f, 4.234999f), new(-0.9692637f, 4.207603f), new(-0.7514019f, 3.408606f), new(-0.3464255f, 2.764416f), new(-0.1659569f, 1.718221f), new(-0.5239145f, -0.1913857f),
                                          new(-0.7444032f, -0.3890713f), new(-1.138369f, -2.191056f), new(-2.606817f, -4.600266f)};
                break;
        }

        return point;
    }
}
