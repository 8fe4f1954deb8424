/*
 * Clicking this object enters solve mode: it resets the typed answer, sets the shared solving flag
 * that AfterTurn clears, allows Backspace but not Enter, and enables every letter.
 */
using UnityEngine;

public class SBox : MonoBehaviour
{
    public static bool solving = false;

    void OnMouseDown()
    {
        ShowAlphabets.solve_counter = 0;
        Solve.solve_enter = "";
        solving = true;
        MoveBox.currentBox = 1;
        SetClickable.Enable("Backspace");
        SetClickable.Disable("Enter");

        foreach (string vowels in ShowAlphabets.vowels)
        {
            SetClickable.Enable(vowels);
        }
        foreach (string consonants in ShowAlphabets.consonants)
        {
            SetClickable.Enable(consonants);
        }
        // Used letters are disabled last so they override the enable loops above.
        foreach (string disable in ShowAlphabets.used)
        {
            SetClickable.Disable(disable);
        }
    }

    public static void ResetVariable()
    {
        solving = false;
    }
}
