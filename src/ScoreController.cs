/*
 * Keeps the score and its on-screen text, and changes the shared game speed each time the score
 * moves five points past the last checkpoint.
 */
using UnityEngine;
using TMPro;

public class ScoreController : MonoBehaviour
{
    public static ScoreController Instance { get; private set; }

    public int Score = 0;
    public TextMeshProUGUI Text;

    int LatestCheckPoint = 0;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Text.text = "Score: 0";
            return;
        }

        Debug.Log("help");
    }

    public void IncreaseScore(int value)
    {
        Score += value;
        Text.text = string.Format("Score: {0}", Score);


        // Moves at most one checkpoint per call. For example, a score going from 4 to 9 reaches
        // checkpoint 5 once and cuts both timers by 10%.
        if (LatestCheckPoint + 5 <= Score)
        {
            LatestCheckPoint += 5;
            ItemController.MoveVelocity *= 0.9f;
            ItemSpawner.SpawnVelocity *= 0.9f;
        }
        else if (LatestCheckPoint - 5 >= Score)
        {
            LatestCheckPoint -= 5;
            ItemController.MoveVelocity /= 0.9f;
            ItemSpawner.SpawnVelocity /= 0.9f;
        }
    }
}
