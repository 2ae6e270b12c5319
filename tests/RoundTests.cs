/*
 * Checks a running round through the same text commands: items falling into a ten-stage container,
 * crafting and removing recipes in slots 0 to 2, picking offers, speed changes driven by score,
 * and the game-over screen. Several tests write to static state (the ContainerScript arrays, the
 * velocities, Time.timeScale) or to the RecipeController found in the scene. This sets up cases
 * that plain waiting would not reliably produce.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoundTests : Player
{
    RecipeController Recipes => Object.FindObjectOfType<RecipeController>();

    static int ItemsInContainer => ContainerScript.AllColorsInContainer.Count(c => c != Colors.None);

    /// <summary>
    /// Counts the offer buttons Pick3, Pick4 and Pick5 that carry a "Pick name" label. A count of 0
    /// means no offer is shown, and 3 means all are shown.
    /// </summary>
    static int Offers(string screen) => Regex.Matches(screen, "Pick[345] \"Pick \\w+\"").Count;

    /// <summary>
    /// Starts a round and lets two items fall in; slot 0 then asks for their colours.
    /// </summary>
    Recipe StartWithACraftableRecipe()
    {
        Start();
        Run("click Start");
        Run("wait 16");
        // The recipe is built from colours actually in the container, so crafting it must succeed.
        // The length check fails the test if fewer than two items have landed.
        var recipe = new Recipe { name = "Test", Stars = 2, CraftingRecipe = ContainerScript.AllColorsInContainer.Where(c => c != Colors.None).Take(2).ToArray() };
        Assert.Equal(2, recipe.CraftingRecipe.Length);
        Recipes.Recipes[0] = recipe;
        return recipe;
    }

    static void OpenGameOver() => Object.FindObjectOfType<GameOverCanvas>().OpenGameOverCanvas();

    [Fact]
    public void Job4_StartARound()
    {
        Start();
        string screen = Run("click Start");

        Assert.Contains("== TestScene ==", screen);
        Assert.Contains("ScoreText \"Score: 0\"", screen);
        // Each of the three slots shows a Craft button labelled with its recipe's name.
        Assert.Equal(3, Regex.Matches(screen, "Craft[012] \"Craft \\w+\"").Count);
        Assert.Matches("Recipe0Color0 \\[\\w+\\] Color=\\d", screen);
        Assert.Contains("Recipe0Star0 [Star]", screen);
        Assert.Equal(0, Offers(screen));
        // Exactly one item is expected at the spawn point, y 562, right after the round starts.
        Assert.Single(Regex.Matches(screen, "Item\\(Clone\\) \\[\\w+\\] Color=\\d \\(-730.00, 562.00, 0.00\\)"));
    }

    [Fact]
    public void Job5_ItemsFallAStageAtATimeAndStackFromTheBottom()
    {
        Start();
        Run("click Start");

        Assert.Contains("(-730.00, 502.00, 0.00)", Run("wait 2"));
        Run("wait 27");
        Transform spawner = Find("Spawner").transform;
        for (int k = 0; k < 3; k++)
        {
            // Settled items stack 60 apart starting at -218: child 0 at -218, child 1 at -158,
            // child 2 at -98. Child k's colour sits in container stage 9 - k, so the first item
            // lands in the bottom stage.
            Assert.Equal(-218 + 60 * k, spawner.GetChild(k).localPosition.y);
            Assert.Equal(spawner.GetChild(k).GetComponent<ItemController>().ColorInfo.Color, ContainerScript.AllColorsInContainer[9 - k]);
        }
    }

    [Fact]
    public void Job6_CraftingTakesTheColoursScoresAndOffersNewRecipes()
    {
        StartWithACraftableRecipe();
        // Held still, so that no item enters between the two counts.
        Time.timeScale = 0;
        int items = ItemsInContainer;

        string screen = Run("click Craft0");

        // A two-colour craft plays CraftTwo, then Remove, and the score rises by the recipe's 2
        // stars.
        Assert.StartsWith("sound CraftTwo 0.9\nsound Remove 0.9\n", screen);
        Assert.Contains("Score: 2", screen);
        Assert.Equal(items - 2, ItemsInContainer);
        Assert.DoesNotContain("Recipe0", screen);
        Assert.Equal(3, Offers(screen));
    }

    [Fact]
    public void Job7_RemoveCostsThreeAndAPickFillsTheSlot()
    {
        Start();
        Run("click Start");

        string removed = Run("click Remove0");
        Assert.StartsWith("sound Remove 0.9\n", removed);
        Assert.Contains("Score: -3", removed);
        Assert.Equal(3, Offers(removed));
        // Slot 3 holds the first offer, which Pick3 must move into slot 0 as the same object.
        Recipe offer = Recipes.Recipes[3];

        string picked = Run("click Pick3");
        Assert.StartsWith("sound CraftAll 0.9\n", picked);
        Assert.Same(offer, Recipes.Recipes[0]);
        Assert.Contains("Craft0 \"Craft " + offer.name + "\"", picked);
        Assert.Equal(0, Offers(picked));
    }

    [Fact]
    public void Job8_FivePointsPastTheCheckpointSpeedTheGameUp()
    {
        StartWithACraftableRecipe();

        Run("click Craft0");

        // Both speeds are expected at 0.9 of their defaults: 1.8 × 0.9 = 1.62 and 4 × 0.9 = 3.6.
        Assert.Equal(1.62f, ItemController.MoveVelocity, 4);
        Assert.Equal(3.6f, ItemSpawner.SpawnVelocity, 4);
    }

    [Fact]
    public void Job9_AFullContainerEndsTheGameAndTheHighScoreIsKept()
    {
        StartWithACraftableRecipe();
        Run("click Craft0");

        // Ninety seconds fills the container. Game over then stops time and reports both the score
        // and the high score as 2.
        string over = Run("wait 90");
        Assert.Contains("sound GameOver 0.9\n", over);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("GameOverText \"Your Score:\\n2 points\\nYour Highscore:\\n2 points\"", over);
        Assert.DoesNotContain("GameC", over);

        NewProcess();
        Start();
        Run("click Start");
        OpenGameOver();
        // After a fresh process with score 0, the high score of 2 must come back from saved
        // preferences. The "wait 0" command only reprints the screen.
        Assert.Contains("\"Your Score:\\n0 points\\nYour Highscore:\\n2 points\"", Run("wait 0"));
    }

    [Fact]
    public void Job10_RestartGivesAFreshRunningRound()
    {
        Start();
        Run("click Start");
        // Score and speed are changed before the restart, so the assertions show that Restart
        // resets them to 0, 1.8 and 4.
        ScoreController.Instance.IncreaseScore(5);
        OpenGameOver();

        string screen = Run("click Restart");

        Assert.Contains("ScoreText \"Score: 0\"", screen);
        Assert.DoesNotContain("GameOverC", screen);
        Assert.Equal(0, ScoreController.Instance.Score);
        Assert.Equal(1.8f, ItemController.MoveVelocity);
        Assert.Equal(4f, ItemSpawner.SpawnVelocity);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ACraftShortOfOneColourPlaysNoCraftAndChangesNothing()
    {
        Recipe recipe = StartWithACraftableRecipe();
        Colors color = recipe.CraftingRecipe[0];
        // Asks for one more of the first colour than the container holds. For example, three reds
        // present gives a recipe of four reds.
        recipe.CraftingRecipe = Enumerable.Repeat(color, ContainerScript.AllColorsInContainer.Count(c => c == color) + 1).ToArray();

        string screen = Run("click Craft0");

        // A failed craft plays only NoCraft, keeps the score and the slot's recipe, and opens no
        // offers.
        Assert.StartsWith("sound NoCraft 0.9\n== TestScene ==", screen);
        Assert.Contains("Score: 0", screen);
        Assert.Same(recipe, Recipes.Recipes[0]);
        Assert.Equal(0, Offers(screen));
    }

    [Fact]
    public void APickFillsTheFirstEmptySlotAndOffersAgainWhileOneIsEmpty()
    {
        Start();
        Run("click Start");
        Run("click Remove1");
        Run("click Remove2");
        Recipe offer = Recipes.Recipes[3];

        string screen = Run("click Pick3");

        // With slots 1 and 2 empty, the pick fills slot 1, and the offers stay up while slot 2 is
        // still empty.
        Assert.Same(offer, Recipes.Recipes[1]);
        Assert.Null(Recipes.Recipes[2]);
        Assert.Equal(3, Offers(screen));
    }

    [Fact]
    public void TheGameIsOverOnlyWhenNoStageIsEmpty()
    {
        Start();
        Run("click Start");
        // Only stage 0 is occupied, so eight seconds of falling must not end the game.
        ContainerScript.ContainerObjects[0] = new GameObject("Block");
        ContainerScript.AllColorsInContainer[0] = Colors.Red;

        Assert.DoesNotContain("GameOver", Run("wait 8"));
        Assert.Equal(1, Time.timeScale);

        for (int i = 0; i < 10; i++)
        {
            // With all ten stage colours set, the next two seconds must end the game.
            ContainerScript.AllColorsInContainer[i] = Colors.Red;
        }
        Assert.Contains("sound GameOver", Run("wait 2"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheGameOverTextSaysPointForOneAndKeepsAHigherHighScore()
    {
        // A saved high score of 5, above the round's score of 1, must be kept, and a score of 1
        // must use the singular "point".
        PlayerPrefs.SetInt("HighScore", 5);
        Start();
        Run("click Start");
        ScoreController.Instance.IncreaseScore(1);
        OpenGameOver();

        Assert.Contains("\"Your Score:\\n1 point\\nYour Highscore:\\n5 points\"", Run("wait 0"));
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void AScoreFiveBelowTheCheckpointSlowsTheGame()
    {
        Start();
        Run("click Start");
        Run("click Remove0");
        Run("click Remove1");

        // Two removes bring the score to -6. Both speeds are then expected divided by 0.9: 1.8 /
        // 0.9 = 2 and 4 / 0.9 ≈ 4.4444.
        Assert.Equal(2f, ItemController.MoveVelocity, 4);
        Assert.Equal(4.4444f, ItemSpawner.SpawnVelocity, 3);
    }
}
