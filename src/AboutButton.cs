/*
 * Switches the menu to its about panel by hiding the main-menu and help objects and showing the
 * about object, all assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AboutButton : MonoBehaviour
{
    [SerializeField]
    private GameObject MainMenuEmpty;
    [SerializeField]
    private GameObject HelpEmpty;
    [SerializeField]
    private GameObject AboutEmpty;

    public void ShowAbout()
    {
        MainMenuEmpty.SetActive(false);
        HelpEmpty.SetActive(false);
        AboutEmpty.SetActive(true);
    }
}
