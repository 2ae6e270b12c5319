/*
 * Checks the menu scene as a user sees it. Each test starts the player, sends text commands such
 * as clicks, slides and waits, and asserts on what is printed, where sound lines come before the
 * scene dump. Some tests also check static state such as Time.timeScale, PlayerPrefs and
 * MusicController.Instance. Tests that need saved values call NewProcess between runs, so only
 * what the player stored in its preferences carries over.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Player
{
    [Fact]
    public void Job1_TheMenuOpensAndTheMusicPlaysAtTheDefaultVolume()
    {
        string screen = Start();

        // Music at volume 0.9 must be printed before the scene header, so a start with no saved
        // volume plays at 0.9.
        Assert.StartsWith("sound Music 0.9\n== Menu ==\n", screen);
        Assert.Contains("\nGUI\n  StartUI\n", screen);
        Assert.Contains("\n  GUICanvas\n", screen);
    }

    [Fact]
    public void Job2_CreditsAndTutorialShowAloneAndClose()
    {
        Start();

        string credits = Run("click Credits");
        Assert.Contains("CreditsCanvas", credits);
        Assert.DoesNotContain("StartUI", credits);
        Assert.DoesNotContain("GUICanvas", credits);
        // CreditsBack must bring the menu canvas back, not only hide the credits.
        Assert.Contains("GUICanvas", Run("click CreditsBack"));

        string tutorial = Run("click Tutorial");
        Assert.DoesNotContain("StartUI", tutorial);
        // The six tutorial items are expected in this order, with colour indices 0 to 5.
        Assert.Contains("TutorialBlack [Item] Color=0\n    TutorialBlue [Item] Color=1\n    TutorialGreen [Item] Color=2\n    TutorialRed [Item] Color=3\n    TutorialWhite [Item] Color=4\n    TutorialYellow [Item] Color=5\n", tutorial);
        string menu = Run("click TutorialBack");
        Assert.Contains("StartUI", menu);
        Assert.DoesNotContain("TutorialCanvas", menu);
    }

    [Fact]
    public void Job3_MenuAndSettingsButtonsSound()
    {
        Start();

        // Each click is expected to print the hover sound before the press sound, both at the
        // default volume of 0.9.
        Assert.StartsWith("sound MouseEntered 0.9\nsound MouseDown 0.9\n", Run("click Tutorial"));
        Assert.StartsWith("sound SettingsMouseEnter 0.9\nsound SettingsMouseDown 0.9\n", Run("click SettingsButton"));
    }

    [Fact]
    public void Job11_TheSettingsButtonPausesAndResumes_BackToMenuOnlyInARound()
    {
        Start();

        string paused = Run("click SettingsButton");
        Assert.Contains("SettingsPanel", paused);
        Assert.DoesNotContain("BackToMenu", paused);
        // Opening settings stops game time, and Resume must set it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("SettingsPanel", Run("click Resume"));
        Assert.Equal(1, Time.timeScale);

        // BackToMenu is expected only once a round has started.
        Run("click Start");
        Assert.Contains("BackToMenu", Run("click SettingsButton"));
    }

    [Fact]
    public void Job11_QuitEndsThePlayer()
    {
        Console.SetIn(new StringReader("click SettingsButton\nclick Quit\nclick Start\n"));

        // The three commands are fed as if typed. The Start click after Quit must not reach
        // TestScene, so Main is expected to stop acting on input once Quit is clicked.
        Assert.DoesNotContain("TestScene", Printed(() => Program.Main(new string[0])));
    }

    [Fact]
    public void Job11_BackToMenuLeavesTheGameRunning()
    {
        Start();
        Run("click Start");
        Run("click SettingsButton");
        Assert.Contains("== Menu ==", Run("click BackToMenu"));

        Run("click Start");
        // An item at y 502 after two seconds, one 60-unit stage below its 562 spawn point, shows
        // that time runs again in the second round.
        Assert.Contains("(-730.00, 502.00, 0.00)", Run("wait 2"));
    }

    [Fact]
    public void Job12_SlidersShowSetAndSaveTheVolumes()
    {
        Start();

        string settings = Run("click SettingsButton");
        Assert.Contains("SoundSlider 0.9\n    SoundText \"90%\"\n    MusicSlider 0.9\n    MusicText \"90%\"", settings);
        Assert.Contains("MusicText \"50%\"", Run("slide MusicSlider 0.5"));
        Assert.Equal(0.5f, MusicController.Instance.Music.volume);
        Assert.Contains("SoundText \"25%\"", Run("slide SoundSlider 0.25"));
        // The hover sound playing at 0.25 shows that the sound slider sets the effect volume, not
        // only its label.
        Assert.StartsWith("sound SettingsMouseEnter 0.25\n", Run("click SettingsButton"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));
    }

    [Fact]
    public void Job13_ScreensThatAreNot16To9Scale()
    {
        Start("-screen-width", "1024", "-screen-height", "768");

        // For 1024×768 (4:3), the stretched axis is expected at (16/9)/(4/3) ≈ 1.333 and the
        // counter-scaled elements at its inverse, 0.75.
        Scaled("GUICanvas", 1, 1.333f);
        Scaled("Title", 1, 0.75f);
        Scaled("Settings", 1, 1.333f);
        Scaled("SettingsIcon", 1, 0.75f);
        Run("click Start");
        Scaled("Item(Clone)", 0.533f, 0.533f);
    }

    static void Scaled(string name, float x, float y)
    {
        Vector3 scale = Find(name).transform.localScale;
        // The values are compared to three decimals, so 1.333 matches 4/3.
        Assert.Equal(x, scale.x, 3);
        Assert.Equal(y, scale.y, 3);
    }

    [Fact]
    public void VolumesAreReadBackByANewStart()
    {
        Start();
        Run("click SettingsButton");
        Run("slide MusicSlider 0.5");
        Run("slide SoundSlider 0.25");

        // NewProcess keeps the prefs path, so the slider values saved above are what the new start
        // must read back.
        NewProcess();
        Assert.StartsWith("sound Music 0.5\n", Start());
        string settings = Run("click SettingsButton");
        Assert.StartsWith("sound SettingsMouseEnter 0.25\n", settings);
        Assert.Contains("SoundText \"25%\"\n    MusicSlider 0.5\n    MusicText \"50%\"", settings);
    }

    [Fact]
    public void AReloadedMenuGivesWayToTheFirstMusicAndSettings()
    {
        Start();
        MusicController music = MusicController.Instance;
        Run("click Start");
        Run("click SettingsButton");

        // Returning to the menu must not restart the music, and the first MusicController and
        // Settings objects must stay the only ones.
        Assert.DoesNotContain("sound Music", Run("click BackToMenu"));
        Assert.Same(music, MusicController.Instance);
        GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
        Assert.Single(roots, g => g.name == "MusicController");
        Assert.Single(roots, g => g.name == "Settings");
    }
}
