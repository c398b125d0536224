/*
 * Keeps one object tagged ad alive across scene loads; a copy made while another already exists is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DontKillAd : MonoBehaviour
{
    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("ad");
        Debug.Log(objs.Length);
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this);

    }
}
