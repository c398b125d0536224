/*
 * Shows the help panel and hides the main-menu and about objects, which are assigned in the
 * Inspector.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    [SerializeField]
    private GameObject MainMenuEmpty;
    [SerializeField]
    private GameObject HelpEmpty;
    [SerializeField]
    private GameObject AboutEmpty;

    public void ShowHelp()
    {
        MainMenuEmpty.SetActive(false);
        HelpEmpty.SetActive(true);
        AboutEmpty.SetActive(false);
    }
}
