/*
 * Public handler that loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMain : MonoBehaviour
{

	public void GoBackToMain()
	{
		SceneManager.LoadScene(0);
	}

}
