/*
 * A persistent settings singleton that toggles a pause panel. Opening the panel sets timeScale to
 * 0 and shows the back-to-menu button outside the Menu scene; closing it restores time. MainMenu
 * resets the static speeds, loads Menu and unpauses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsController : MonoBehaviour
{
    public static SettingsController Instance { get; private set; }

    public GameObject SettingsPanel;
    public GameObject SettingsButton;
    public Button BackToMenu;

    bool IsPaused;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            return;
        }

        // A copy arriving with a later scene removes itself, so the first object and its
        // references are kept.
        Destroy(this.gameObject);
    }

    public void MainMenu()
    {
        ItemController.MoveVelocity = 1.8f;
        ItemSpawner.SpawnVelocity = 4f;
        SceneManager.LoadScene("Menu");
        // The pause state persists with this object across the load, so it is cleared here.
        SettingsPanel.gameObject.SetActive(false);
        IsPaused = false;
        Time.timeScale = 1;
    }

    public void OpenSettings()
    {
        if (IsPaused)
        {
            IsPaused = false;
            Time.timeScale = 1;
            SettingsPanel.gameObject.SetActive(false);
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Menu")
            {
                BackToMenu.gameObject.SetActive(false);
            }
            else
            {
                BackToMenu.gameObject.SetActive(true);
            }

            IsPaused = true;
            Time.timeScale = 0;
            SettingsPanel.gameObject.SetActive(true);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
