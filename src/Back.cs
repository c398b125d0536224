/*
 * Public handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{


    public void BackToLevelSelect()
    {
        SceneManager.LoadScene(1);
    }


}
