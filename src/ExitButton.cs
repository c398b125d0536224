/*
 * Quits the running application through Application.Quit when CloseGame is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class ExitButton : MonoBehaviour
{
    public void CloseGame()
    {
        Application.Quit();
    }
}
