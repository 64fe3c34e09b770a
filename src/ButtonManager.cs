/*
 * Handlers for menu buttons: two switch scenes, three open external pages in the system browser,
 * two show or hide PopupPanel, and three show one info panel while hiding the other two. After any
 * of those last three calls, only one of DRATADEXInfo, ARInfo and DralelinInfo is active. The
 * panel fields are public and must be assigned before their handlers run, or SetActive is called
 * on null and throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
 
public class ButtonManager : MonoBehaviour
{
    public GameObject PopupPanel;
    public GameObject DRATADEXInfo;
    public GameObject DralelinInfo;
    public GameObject ARInfo;

    public void LoadXmas()
    {
        SceneManager.LoadScene("XmasLoad");
    }

    public void LoadLaunch()
    {
        SceneManager.LoadScene("LaunchLoad");
    }

    public void LoadWebsite()
    {
        Application.OpenURL("https://www.brand-site.example/");
    }

    public void LoadDralelin()
    {
        Application.OpenURL("https://www.design-studio.example/");
    }

    public void AboutTab_Open()
    {
        PopupPanel.SetActive(true);
    }

    public void AboutTab_Close()
    {
        PopupPanel.SetActive(false);
    }

    public void Load_PDF()
    {
        Application.OpenURL("http://www.design-studio.example/Samples/Samples.pdf");
    }

    /// <summary>
    /// Activating the chosen panel and deactivating the other two leaves only this panel on,
    /// whichever panel was showing before.
    /// </summary>
    public void AboutDRATADEX_Panel_Show()
    {
        DRATADEXInfo.SetActive(true);
        ARInfo.SetActive(false);
        DralelinInfo.SetActive(false);
    }

    public void AboutAR_Panel_Show()
    {
        ARInfo.SetActive(true);
        DRATADEXInfo.SetActive(false);
        DralelinInfo.SetActive(false);
    }
    public void AboutDralelin_Panel_Show()
    {
        DralelinInfo.SetActive(true);
        DRATADEXInfo.SetActive(false);
        ARInfo.SetActive(false);
    }


}
