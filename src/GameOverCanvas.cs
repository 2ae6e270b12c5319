/*
 * Shows the game-over screen: it freezes time and writes the run's score beside the best score
 * stored in PlayerPrefs under "HighScore". RestartLevel reloads the scene with reset speeds.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class GameOverCanvas : MonoBehaviour
{
    public Canvas GameOverC;
    public Canvas GameC;

    public TextMeshProUGUI ScoreText;

    public void OpenGameOverCanvas()
    {
        Time.timeScale = 0;
        GameC.enabled = false;
        GameOverC.enabled = true;
        SetScoreText();
    }

    public void RestartLevel()
    {
        // The item and spawn timers are static and survive a reload, so they are set back to their
        // starting values here.
        Time.timeScale = 1;
        ItemController.MoveVelocity = 1.8f;
        ItemSpawner.SpawnVelocity = 4f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void SetScoreText()
    {
        // This runs first so that the highscore shown already includes this run's score.
        CalculateHighScore();
        string PointsText = " points";
        if (ScoreController.Instance.Score == 1)
        {
            PointsText = " point";
        }

        string HighScorePointsText = " points";
        if (PlayerPrefs.GetInt("HighScore") == 1)
        {
            HighScorePointsText = " point";
        }

        ScoreText.text = "Your Score:\n" + ScoreController.Instance.Score.ToString() + PointsText + "\nYour Highscore:\n" + PlayerPrefs.GetInt("HighScore").ToString() + HighScorePointsText;
    }

    public void CalculateHighScore()
    {
        if (PlayerPrefs.GetInt("HighScore") < ScoreController.Instance.Score)
        {
            PlayerPrefs.SetInt("HighScore", ScoreController.Instance.Score);
        }

        PlayerPrefs.Save();
    }
}
