/*
 * Opens the configured url with Application.OpenURL when WebClick is invoked, for example from a
 * UI button.
 */
using UnityEngine;

public class Web : MonoBehaviour
{
    public string url;

    public void WebClick()
    {
        Application.OpenURL(url);
    }
}
