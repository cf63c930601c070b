/*
 * Drives the player's health slider. It colours the fill from a gradient by the fraction of health
 * left and prints the value as text.
 */
using UnityEngine;

using UnityEngine.UI;  

public class HealthBar : MonoBehaviour
{
    public Slider slider;
    public Gradient healthBarGradient;
    public Image fill;
    public Text healthText;

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;

        fill.color = healthBarGradient.Evaluate(1f);
    }

    public void SetHealth(int health)
    {
        slider.value = health;
        // With a maximum of 20 and health of 12, normalizedValue is 0.6, and the gradient is
        // sampled at that point.
        fill.color = healthBarGradient.Evaluate(slider.normalizedValue);
        changeHealthText((int)slider.value);
    }

    void changeHealthText(int healthNum)
    {
        healthText.text = healthNum.ToString();
    }

}
