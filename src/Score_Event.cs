using UnityEngine;

public class Score_Event
{
    // Událost, která slouží k vystřelení ohňostroje
    public static event Event_FireworkActive fireworkActive = new Event_FireworkActive(() => { return; });
    public static void FireworkActive()
    {
        fireworkActive();
    }
}
