/*
 * Stores the chosen level through LevelInfo, then loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{

    public void OpenLevel(int level)
    {

        LevelInfo.setSelectedLevel(level);
        SceneManager.LoadScene(2);

    }
}
