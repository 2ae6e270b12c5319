/*
 * Moves one spawned item downward in fixed steps on a timer. The item falls until its rounded
 * position reaches the container entry point, then claims stages one at a time through
 * ContainerScript. If the entry stage is taken and no stage is empty, the game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour
{
    [HideInInspector]
    public Vector2 ContainerStartVector;
    [HideInInspector]
    public float DistancePerSecond;
    [HideInInspector]
    public ContainerScript CS;
    [HideInInspector]
    public RectTransform RT;

    /// <summary>
    /// Seconds between steps, shared by all items; ScoreController shortens it as the score rises.
    /// </summary>
    public static float MoveVelocity = 1.8f;

    public Animator anim;

    public ColorScriptableObject ColorInfo;

    float elapsed;

    int Stage;
    bool ArrivedAtStage;

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= MoveVelocity)
        {
            elapsed = 0f;
            Move();
        }
    }

    private void Move()
    {
        if (ArrivedAtStage)
        {
            // The item moves only when a next stage exists and is free; stopping at NumberOfStages
            // keeps Stage inside the arrays.
            if (Stage != CS.NumberOfStages && CS.CheckNewObjectOnStage(Stage, this.gameObject, ColorInfo.Color, this))
            {
                RT.localPosition -= new Vector3(0f, DistancePerSecond, 0f);
                Stage++;
            }
        }
        else if (new Vector2(Mathf.Round(RT.localPosition.x * 10f) / 10f, Mathf.Round(RT.localPosition.y * 10f) / 10f) == ContainerStartVector)
        {
            // The position was rounded to one decimal to match the equally rounded
            // ContainerStartVector, so small float drift still hits the entry point.
            if (CS.CheckNewObjectOnStage(Stage, this.gameObject, ColorInfo.Color, this))
            {
                ArrivedAtStage = true;
                RT.localPosition -= new Vector3(0f, DistancePerSecond, 0f);
                Stage++;
            }
            else
            {
                // The entry stage is occupied, so the game ends only if every stage holds a
                // colour.
                bool GameOver = true;
                for(int i = 0; i < ContainerScript.AllColorsInContainer.Length; i++)
                {
                    if (ContainerScript.AllColorsInContainer[i] == Colors.None)
                    {
                        GameOver = false;
                    }
                }

                if(GameOver)
                {
                    MusicController.Instance.PlaySound(3); // This if for GameOver
                    FindObjectOfType<GameOverCanvas>().OpenGameOverCanvas();
                }
            }
        }
        else
        {
            RT.localPosition -= new Vector3(0f, DistancePerSecond, 0f);
        }
    }
}
