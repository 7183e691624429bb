/*
 * Keeps one integer in a static backing property, shared by every instance; Restart zeroes it.
 */
using UnityEngine;

public class lib_Fireworks
{
    public int ActiveFireworksMaxScore
    {
        get { return activeFiroworksMaxScore_Static; }
        set { activeFiroworksMaxScore_Static = value; }
    }

    public void Restart ()
    {
        activeFiroworksMaxScore_Static = 0;
    }

    static int activeFiroworksMaxScore_Static { get; set; }
}
