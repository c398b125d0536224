/*
 * Copies the slider's current value into the progress label with a percent sign, so a value of 75
 * shows as 75%.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{

    [SerializeField]
    public GameObject slider;
    [SerializeField]
    public GameObject progressText;

    public void UpdateProgressText()
    {
        string sliderValue = slider.GetComponent<Slider>().value.ToString();
        this.progressText.GetComponent<TextMeshProUGUI>().text = sliderValue + "%";

    }
}
