/*
 * Converts linear slider values to decibels as 20·log10(v) for exposed mixer parameters; 0.5 gives
 * about -6 dB.
 */
using UnityEngine;
using UnityEngine.Audio;

public class VolumeControls : MonoBehaviour
{
    public AudioMixer mixer;
    public AudioMixer effectsMixer;
    public void SetLevel(float sliderValue)
    {
        // A value of 0 yields negative infinity.
        mixer.SetFloat("musicVol", Mathf.Log10(sliderValue) * 20);
    }

    public void SetEffectsMixerLevel(float sliderValue)
    {
        effectsMixer.SetFloat("effectsVol", Mathf.Log10(sliderValue) * 20);
    }
}
