using UnityEngine;

/// <summary>
/// Switches the menu from its main canvas to the in-app (skin shop) canvas.
/// </summary>
public class gameStartPoint : MonoBehaviour
{
    public GameObject menuCanvas;
    public GameObject inAppCanvas;

    public void gotoInApp()
    {
        menuCanvas.SetActive(false);
        inAppCanvas.SetActive(true);
    }
}
