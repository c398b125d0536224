/*
 * Loads the scene at the given build index, replacing the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    public void OpenScene(int num)
    {
        SceneManager.LoadScene(num);
    }
}
