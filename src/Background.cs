/*
 * Builds two scrolling strips, sky and ground, each with one child tile per sprite laid edge to
 * edge from a start point. Every physics step it moves the tiles left, unless the shared game
 * state reports the character dead. Each strip keeps its tiles in a dictionary keyed by an ID that
 * cycles from 1 to the sprite count. When a strip's first child drifts past its start point, the
 * tile with the next ID is destroyed and rebuilt, with the same sprite, just right of the newest
 * tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class Background : MonoBehaviour
{
    [Header("Sky")]
    public Sprite[] backgroundSpriteSky;
    [Header("Ground")]
    public Sprite[] backgroundSpriteGround;

    /// <summary>
    /// Base lerp factor per second for sky tiles; Turbo from the shared game state is added to it.
    /// </summary>
    public float speedMovementSky = 1.0f;
    /// <summary>
    /// Local x of the first sky tile, and the threshold that triggers recycling once a tile is 0.1
    /// past it.
    /// </summary>
    public float startPointSky = -2.0f;
    public float colliderHeight = 0.5f;

    public float speedMovementGround = 1.0f;
    public float startPointGround = -2.0f;
    /// <summary>
    /// Amount taken off the height of each ground tile's auto-sized collider, in the tile's local
    /// units.
    /// </summary>
    public float depthCollisionGround = 1.0f;

    //--------------------------------------------
    int skyID       { get; set; }
    /// <summary>
    /// These IDs belong to the most recently built tile; they run from 1 to the sprite count and
    /// index the sprite arrays as ID minus one.
    /// </summary>
    int groundID    { get; set; }
    /// <summary>
    /// World-space width of the last sprite laid out, used as the spacing for every tile in that
    /// strip.
    /// </summary>
    public float spriteRange_Sky { get; set; }
    public float spriteRange_Ground { get; set; }

    float startPositionSky_X    { get; set; }
    float startPositionGround_X { get; set; }

    GameObject skyGO    { get; set; }
    GameObject groundGO { get; set; }

    Dictionary<int, GameObject> skyGameObject       { get; set; }
    Dictionary<int, GameObject> groundGameObject    { get; set; }

    /// <summary>
    /// The state is static, so this new instance sees the CharacterDie and Turbo values set
    /// elsewhere.
    /// </summary>
    lib_InfoGame libInfoGame { get; set; }


    void Start ()
    {
        Funkce_VedlejsiSestava();
    }
    void FixedUpdate ()
    {
        Funkce_Rozpohybovani();
    }


    void Funkce_VedlejsiSestava ()
    {
        skyGameObject = new Dictionary<int, GameObject>();
        groundGameObject = new Dictionary<int, GameObject>();

        libInfoGame = new lib_InfoGame();

        // These are working cursors that end on the last tile's x, while the startPoint fields
        // stay fixed as recycle thresholds.
        startPositionSky_X = startPointSky;
        startPositionGround_X = startPointGround;

        AssemblyStart_Sky();
        AssemblyStart_Ground();
    }

    //First Sky
    void AssemblyStart_Sky ()
    {
        skyGO = new GameObject("Sky");
        skyGO.transform.SetParent(transform, false);
        
        // With three sprites each 1.5 wide and a start of -2, the tiles land at -2, -0.5 and 1
        // with IDs 1 to 3.
        for (int i = 0; i < backgroundSpriteSky.Length; i++)
        {
            skyID += 1;

            GameObject sky = new GameObject(string.Format("Sky_{0}", skyID));
            sky.transform.SetParent(skyGO.transform, false);
            sky.transform.localPosition = new Vector2(startPositionSky_X, 0.4f);
            sky.transform.localScale = new Vector2(0.1336748f, 0.1336748f);

            SpriteRenderer skyRenderer = sky.AddComponent<SpriteRenderer>();
            skyRenderer.sprite = backgroundSpriteSky[i];
            skyRenderer.sortingOrder = -3;
            spriteRange_Sky = skyRenderer.bounds.size.x;

            skyGameObject.Add(skyID, sky);

            if (i != backgroundSpriteSky.Length - 1)
            {
                startPositionSky_X += spriteRange_Sky;
            }
        }
        // The collider is parented to this object rather than to the strip, so it does not scroll.
        GameObject skyColider = new GameObject("Sky collider");
        skyColider.transform.SetParent(transform, false);
        BoxCollider2D skyColiderBC = skyColider.AddComponent<BoxCollider2D>();
        skyColiderBC.offset = new Vector2(-0.35f, 1.25f);
        skyColiderBC.size = new Vector2(5.8f, colliderHeight);
    }
    //Second Sky
    void Assembly_Sky ()
    {
        // Reads the newest tile before the ID advances, so the new tile starts exactly one width
        // to its right.
        float poss_x = skyGameObject[skyID].transform.localPosition.x + spriteRange_Sky;
        skyID += 1;
        if (skyGameObject.Count >= backgroundSpriteSky.Length)
        {
            // With three sprites, skyID 4 gives 4 % 4 = 0 and wraps to 1, so Sky_1, the oldest
            // tile, is rebuilt with sprite 0; the next call gives 2.
            int wrapID = skyID % (backgroundSpriteSky.Length + 1);
            if (wrapID == 0)
            {
                skyID = 1;
            }
            else
            {
                skyID = wrapID;
            }
            Destroy(skyGameObject[skyID]);
            skyGameObject.Remove(skyID);
        }

        GameObject sky = new GameObject(string.Format("Sky_{0}", skyID));
        sky.transform.SetParent(skyGO.transform, false);
        sky.transform.localPosition = new Vector2(poss_x, 0.4f);
        sky.transform.localScale = new Vector2(0.1336748f, 0.1336748f);

        SpriteRenderer skyRenderer = sky.AddComponent<SpriteRenderer>();
        skyRenderer.sprite = backgroundSpriteSky[skyID - 1];
        // Rebuilt sky tiles draw at order -2; the first set uses -3.
        skyRenderer.sortingOrder = -2;

        skyGameObject.Add(skyID, sky);
    }

    //First ground
    void AssemblyStart_Ground ()
    {
        groundGO = new GameObject("Ground");
        groundGO.transform.SetParent(transform, false);

        for (int i = 0; i < backgroundSpriteGround.Length; i++)
        {
            groundID += 1;

            GameObject ground = new GameObject(string.Format("Ground_{0}", groundID));
            ground.transform.SetParent(groundGO.transform, false);
            ground.transform.localPosition = new Vector2(startPositionGround_X, -1.0f);
            ground.transform.localScale = new Vector2(0.1336748f, 0.1336748f);

            SpriteRenderer groundRenderer = ground.AddComponent<SpriteRenderer>();
            groundRenderer.sprite = backgroundSpriteGround[i];
            groundRenderer.sortingOrder = -1;
            spriteRange_Ground = groundRenderer.bounds.size.x;

            // Added after the SpriteRenderer, the collider sizes itself to the sprite; only its
            // height is then cut, with the offset kept, so it shrinks equally above and below the
            // centre.
            BoxCollider2D gBox = ground.AddComponent<BoxCollider2D>();
            gBox.size = new Vector2(gBox.size.x, gBox.size.y - depthCollisionGround);

            groundGameObject.Add(groundID, ground);

            if (i != backgroundSpriteGround.Length - 1)
            {
                startPositionGround_X += spriteRange_Ground;
            }
        }
    }
    //Second ground
    void Assembly_Ground ()
    {
        // Same recycling as Assembly_Sky, keyed by the ground ID.
        float poss_x = groundGameObject[groundID].transform.localPosition.x + spriteRange_Ground;
        groundID += 1;
        if (groundGameObject.Count >= backgroundSpriteGround.Length)
        {
            int wrapID = groundID % (backgroundSpriteGround.Length + 1);
            if (wrapID == 0)
            {
                groundID = 1;
            }
            else
            {
                groundID = wrapID;
            }
            Destroy(groundGameObject[groundID]);
            groundGameObject.Remove(groundID);
        }

        GameObject ground = new GameObject(string.Format("Ground_{0}", groundID));
        ground.transform.SetParent(groundGO.transform, false);
        ground.transform.localPosition = new Vector2(poss_x, -1.0f);
        ground.transform.localScale = new Vector2(0.1336748f, 0.1336748f);

        SpriteRenderer groundRenderer = ground.AddComponent<SpriteRenderer>();
        groundRenderer.sprite = backgroundSpriteGround[groundID - 1];
        groundRenderer.sortingOrder = -1;

        BoxCollider2D gBox = ground.AddComponent<BoxCollider2D>();
        gBox.size = new Vector2(gBox.size.x, gBox.size.y - depthCollisionGround);

        groundGameObject.Add(groundID, ground);
    }

    void Sky_Movement ()
    {
        foreach (GameObject value in skyGameObject.Values)
        {
            // Lerping toward a point 0.1 to the left moves a tile by 0.1 times the factor: with
            // fixedDeltaTime 0.02, speed 1 and Turbo 0 that is 0.002 per step. Vector2.Lerp clamps
            // the factor at 1.
            value.transform.localPosition = Vector2.Lerp(
                value.transform.localPosition,
                new Vector2(
                    value.transform.localPosition.x - 0.1f,
                    value.transform.localPosition.y),
                Time.fixedDeltaTime * (speedMovementSky + libInfoGame.Turbo));
        }
    }
    void Ground_Movement ()
    {
        foreach (GameObject value in groundGameObject.Values)
        {
            value.transform.localPosition = Vector2.Lerp(
                value.transform.localPosition,
                new Vector2(
                    value.transform.localPosition.x - 0.1f,
                    value.transform.localPosition.y),
                Time.fixedDeltaTime * (speedMovementGround + libInfoGame.Turbo));
        }
    }


    void Funkce_Rozpohybovani ()
    {
        if (!libInfoGame.CharacterDie)
        {
            Sky_Movement();
            Ground_Movement();


            // New tiles are appended as the last child, so child 0 holds the earliest-built tile;
            // with startPointSky -2, recycling starts once its x reaches -2.1.
            if (skyGO.transform.GetChild(0).transform.localPosition.x <= (startPointSky - 0.1f))
            {
                Assembly_Sky();
            }
            if (groundGO.transform.GetChild(0).transform.localPosition.x <= (startPointGround - 0.1f))
            {
                Assembly_Ground();
            }
        }
    }
}
