/*
 * Handles the menu buttons. StartGame loads the play scene by name. The credits and tutorial
 * handlers enable an overlay canvas and hide the start and GUI canvases, then restore them when
 * the overlay closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUI : MonoBehaviour
{
    public Canvas StartUI;
    public Canvas CreditsCanvas;
    public Canvas GUICanvas;
    public Canvas TutorialCanvas;

    public void StartGame()
    {
        SceneManager.LoadScene("TestScene");
    }

    public void OpenCredits()
    {
        CreditsCanvas.enabled = true;
        StartUI.enabled = false;
        GUICanvas.enabled = false;
    }

    public void CloseCredits()
    {
        CreditsCanvas.enabled = false;
        StartUI.enabled = true;
        GUICanvas.enabled = true;
    }

    public void OpenTutorial()
    {
        StartUI.enabled = false;
        GUICanvas.enabled = false;
        TutorialCanvas.enabled = true;
    }

    public void CloseTutorial()
    {
        StartUI.enabled = true;
        GUICanvas.enabled = true;
        TutorialCanvas.enabled = false;
    }
}
