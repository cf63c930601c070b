/*
 * Holds the chosen number of levels in a static field, so the value outlasts scene loads. A menu
 * slider sets it, and the slider's value is truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelNumber : MonoBehaviour
{
    public static int finalLevelNumber = 3;
    public TextMeshProUGUI levelText;

    public void SetNumberofLevels(float sliderValue)
    {
        finalLevelNumber = (int)sliderValue;
        levelText.text = "LEVEL NUMBER: " + finalLevelNumber.ToString();
    }

}
