/*
 * Signs the player out of Play Games on application quit, but only after a successful sign-in.
 */
using UnityEngine;

public class API : MonoBehaviour
{
    void Start()
	{
        Funkce_VedlejsiSestava();
    }
    void OnApplicationQuit ()
    {
        //выйти с аккаунта
        if (lib_PlayGames.isOnline)
        {
            lib_PlayGames.SignOut();
        }
    }
    void Funkce_VedlejsiSestava ()
    {
    }
}
