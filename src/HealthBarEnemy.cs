/*
 * Drives the single enemy health slider shared by both boss types. It sets the slider's range and
 * current value and shows that value as text.
 */
using UnityEngine;
using UnityEngine.UI;  

public class HealthBarEnemy : MonoBehaviour
{
    public Slider slider;
    public Image fill;

    public Text healthText;

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;
        changeHealthText((int)slider.value);
    }

    public void SetHealth(int health)
    {
        slider.value = health;
        changeHealthText((int)slider.value);
    }

    void changeHealthText(int healthNum)
    {
        healthText.text = healthNum.ToString();
    }

}
