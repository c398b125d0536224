using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps one music object alive across scenes, and removes it when scene 2 becomes active.
/// </summary>
public class DontKill : MonoBehaviour
{
    readonly int buildIndexToKill = 2;
    private int presentBuildIndex;

    void Awake()
    {
        // If another object tagged "music" already exists, this new copy is destroyed, and deactivated
        // at once so that it is no longer counted before the destruction takes effect.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("music");
        Debug.Log(objs.Length);
        if (objs.Length > 1)
        {
            this.gameObject.SetActive(false);
            Destroy(this.gameObject);
            Debug.Log("DESTROY!! AWAKE");
        }
        DontDestroyOnLoad(this);
        
    }

    void LateUpdate()
    {
        // Scene changes are detected by polling the active build index each frame.
        if (presentBuildIndex != SceneManager.GetActiveScene().buildIndex)
        {
            presentBuildIndex = SceneManager.GetActiveScene().buildIndex;
            onLevelChange();
        }
    }

    void onLevelChange()
    {
        // Music is not kept in scene 2, which is the level scene opened by LevelButton.
        if (SceneManager.GetActiveScene().buildIndex == buildIndexToKill)
        {
            Destroy(this.gameObject);
        } else
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("music");
            Debug.Log(objs.Length);
            if (objs.Length > 1)
            {
                Destroy(this.gameObject);
                Debug.Log("DESTROY!!");
            }
            DontDestroyOnLoad(this);
        }
        
    }

    
}
