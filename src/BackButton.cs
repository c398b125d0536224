/*
 * Returns to the main menu by showing the main-menu object and hiding the help and about objects
 * set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class BackButton : MonoBehaviour
{
    [SerializeField]
    private GameObject MainMenuEmpty;
    [SerializeField]
    private GameObject HelpEmpty;
    [SerializeField]
    private GameObject AboutEmpty;

    public void GoBack()
    {
        MainMenuEmpty.SetActive(true);
        HelpEmpty.SetActive(false);
        AboutEmpty.SetActive(false);
    }
}
