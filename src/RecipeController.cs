/*
 * Runs six recipe panels: panels 0 to 2 hold active recipes to craft, and panels 3 to 5 offer
 * recipes to pick. Crafting checks the container's colour counts against a recipe, removes the
 * used items, adds to the score and empties the slot. Emptying one of three full slots opens an
 * offer, and picking from it fills the first empty active slot. Recipes and RecipeObjects are
 * parallel by index, and both need six entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeController : MonoBehaviour
{
    public RecipeObject[] RecipeObjects = new RecipeObject[6];
    public List<Recipe> Recipes;

    void Start()
    {
        Vector3Int RecipeNumbers = GetRandomUniqueNumbers();
        for(int i = 0; i < RecipeObjects.Length; i++)
        {
            // Panels are the first six children, taken in order; panels 3 to 5 stay hidden until
            // an offer opens.
            RecipeObjects[i] = transform.GetChild(i).GetComponent<RecipeObject>();
            if(i<3)
            {
                // The three starting recipes are distinct entries, so AllRecipes needs at least
                // three recipes.
                Recipes[i] = AllRecipes.Instance.EveryRecipes[RecipeNumbers[i]];
                RefreshStarsAndRecipe(i);
            }
            else
            {
                RecipeObjects[i].gameObject.SetActive(false);
            }
        }
    }

    private void RefreshStarsAndRecipe(int ID)
    {
        RecipeObjects[ID].Image.sprite = Recipes[ID].Sprite;
        // Active slots label the button Craft and offer slots label it Pick, each followed by the
        // asset name.
        RecipeObjects[ID].CraftButtonText.text = ID < 3 ? "Craft " + Recipes[ID].name : "Pick " + Recipes[ID].name;

        //Display Recipe Colors
        for (int j = 0; j < Recipes[ID].CraftingRecipe.Length; j++)
        {
            Colors ColorOfRecipe = Recipes[ID].CraftingRecipe[j];
            RecipeObjects[ID].RecipeImages[j].enabled = true;
            RecipeObjects[ID].RecipeImages[j].sprite = ColorToSprite.Instance.Dictionary[ColorOfRecipe];

            // Maps the colour to the animator's Color parameter; None and any unlisted value stay
            // at 0, the same as Black.
            int ColorInt = 0;
            switch (ColorOfRecipe)
            {
                case Colors.Black:
                    ColorInt = 0;
                    break;
                case Colors.Blue:
                    ColorInt = 1;
                    break;
                case Colors.Green:
                    ColorInt = 2;
                    break;
                case Colors.Red:
                    ColorInt = 3;
                    break;
                case Colors.White:
                    ColorInt = 4;
                    break;
                case Colors.Yellow:
                    ColorInt = 5;
                    break;
            }
            RecipeObjects[ID].RecipeImages[j].gameObject.GetComponent<Animator>().SetInteger("Color", ColorInt);
        }

        // Hides the unused ingredient images, so a recipe holds at most eight colours and
        // RecipeImages needs eight entries.
        for (int j = Recipes[ID].CraftingRecipe.Length; j < 8; j++)
        {
            RecipeObjects[ID].RecipeImages[j].enabled = false;
        }

        //Display star number
        for (int j = 0; j < Recipes[ID].Stars; j++)
        {
            RecipeObjects[ID].StarImages[j].enabled = true;
        }

        // The same applies to stars: five images, so Stars ranges from 0 to 5.
        for (int j = Recipes[ID].Stars; j < 5; j++)
        {
            RecipeObjects[ID].StarImages[j].enabled = false;
        }
    }

    public void AttemptCraft(int ID)
    {
        if(ID < 3)
        {
            // The counts skip None. For example, a container with Red, Red and Blue meets a Red,
            // Blue recipe (2 ≥ 1, 1 ≥ 1) but fails Red, Red, Red (2 < 3).
            Dictionary<Colors, int> ColorsInContainer = GetNumberOfColors(ContainerScript.AllColorsInContainer);
            Dictionary<Colors, int> NumberOfColorInRecipe = GetNumberOfColors(Recipes[ID].CraftingRecipe);
            bool FoundAllColors = true;

            foreach (Colors color in NumberOfColorInRecipe.Keys)
            {
                if (ColorsInContainer.ContainsKey(color))
                {
                    if (ColorsInContainer[color] < NumberOfColorInRecipe[color])
                    {
                        FoundAllColors = false;
                    }
                }
                else
                {
                    FoundAllColors = false;
                }

            }

            if (FoundAllColors)
            {
                Craft(NumberOfColorInRecipe, ID);
            }
            else
            {
                MusicController.Instance.PlaySound(12);
            }
        }
        else
        {
            MusicController.Instance.PlaySound(2);
            for (int i = 0; i < 3; i++)
            {
                // The picked recipe fills the first empty active slot; if no slot is empty the
                // pick is dropped, but the offer still closes.
                if (Recipes[i] == null)
                {
                    Recipes[i] = Recipes[ID];
                    RecipeObjects[i].gameObject.SetActive(true);
                    RefreshStarsAndRecipe(i);
                    break;
                }
            }

            for (int i = 0; i < 3; i++)
            {
                RecipeObjects[i + 3].gameObject.SetActive(false);
            }

            // Any active slot still empty brings up a fresh offer, with ShowNewRecipes called once
            // for each empty slot found.
            for (int i = 0; i < 3; i++)
            {
                if (Recipes[i] == null)
                {
                    ShowNewRecipes();
                }
            }
        }
    }

    private void Craft(Dictionary<Colors,int> NumberOfColorsInRecipe, int ID)
    {
        foreach (Colors color in NumberOfColorsInRecipe.Keys)
        {
            int NumberOfColorNeeded = NumberOfColorsInRecipe[color];
            // Removes the required number of items of each colour. After a removal, i is reset to
            // 0 and then incremented, so the scan resumes at stage 1.
            for (int i = 0; i < ContainerScript.AllColorsInContainer.Length; i++)
            {
                if (ContainerScript.AllColorsInContainer[i] == color)
                {
                    ContainerScript.RemoveObjectOnStage(i);
                    NumberOfColorNeeded--;
                    i = 0;
                    if (NumberOfColorNeeded == 0)
                    {
                        break;
                    }
                }
            }
        }

        // Adds Stars + 3, and Remove then subtracts 3, so a craft nets Stars points. For example,
        // 2 stars give +5 then -3, and play sound 5.
        ScoreController.Instance.IncreaseScore(Recipes[ID].Stars + 3);
        MusicController.Instance.PlaySound(3 + Recipes[ID].Stars );
        Remove(ID);
    }

    public void Remove(int ID)
    {
        ScoreController.Instance.IncreaseScore(-3);
        MusicController.Instance.PlaySound(9);

        // This is checked before the slot is cleared, so an offer opens only when all three active
        // slots were full.
        bool HasEmptySlot = false;
        for (int i = 0; i < 3; i++)
        {
            if (Recipes[i] == null)
            {
                HasEmptySlot = true;
            }
        }

        if (!HasEmptySlot)
        {
            ShowNewRecipes();
        }

        RecipeObjects[ID].gameObject.SetActive(false);
        Recipes[ID] = null;

    }


    private void ShowNewRecipes()
    {

        Vector3Int RecipeNumbers = GetRandomUniqueNumbers();
        for(int i = 3; i < 6; i++)
        {
            Recipes[i] = AllRecipes.Instance.EveryRecipes[RecipeNumbers[i-3]];

            RecipeObjects[i].gameObject.SetActive(true);
            RefreshStarsAndRecipe(i);
        }
    }

    private Vector3Int GetRandomUniqueNumbers()
    {
        Vector3Int RecipeNumbers = new Vector3Int();
        RecipeNumbers.x = Random.Range(0, AllRecipes.Instance.EveryRecipes.Length);
        RecipeNumbers.y = Random.Range(0, AllRecipes.Instance.EveryRecipes.Length);
        RecipeNumbers.z = Random.Range(0, AllRecipes.Instance.EveryRecipes.Length);

        // Redraws all three numbers whenever any two are equal, recursing once per retry.
        if ((RecipeNumbers.x == RecipeNumbers.y ) || ( RecipeNumbers.x == RecipeNumbers.z) || (RecipeNumbers.y == RecipeNumbers.z))
        {
            RecipeNumbers = GetRandomUniqueNumbers();
        }

        return RecipeNumbers;
    }

    public Dictionary<Colors, int> GetNumberOfColors(Colors[] InputColors)
    {
        // Builds a map from colour to count, skipping None; for example, Red, None, Red, Blue
        // gives Red 2 and Blue 1.
        Dictionary<Colors, int> ColorsWithAmount = new Dictionary<Colors, int>(0);
        for (int i = 0; i < InputColors.Length; i++)
        {
            Colors color = InputColors[i];
            if (color != Colors.None)
            {
                if (!ColorsWithAmount.ContainsKey(color))
                {
                    ColorsWithAmount.Add(color, 0);
                }

                ColorsWithAmount[color]++;
            }
        }

        return ColorsWithAmount;
    }
}
