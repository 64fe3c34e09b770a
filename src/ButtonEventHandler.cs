/*
 * UI button handlers that each switch synchronously to the LaunchLoad, MenuLoad or XmasLoad scene.
 * Quit goes to MenuLoad rather than closing the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class ButtonEventHandler : MonoBehaviour
{
    public void Load_AR()
    {
        SceneManager.LoadScene("LaunchLoad");
    }

    public void Quit()
    {
        SceneManager.LoadScene("MenuLoad");
    }

    public void Load_Xmas()
    {
        SceneManager.LoadScene("XmasLoad");
    }
}
