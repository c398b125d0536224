/*
 * Erases the drawn trail by zeroing its lifetime and moving the ball far left, then after one
 * second restores an infinite trail lifetime.
 */
using UnityEngine;

public class Clear : MonoBehaviour
{
    [SerializeField]
    public GameObject graphBall;


    public void ClearUserGraph()
    {
        graphBall.GetComponent<TrailRenderer>().time = 0f;
        graphBall.transform.position = new Vector3(-Screen.width, 0, 0);
        Invoke("SetInfinity", 1);
    }

    private void SetInfinity()
    {
        graphBall.GetComponent<TrailRenderer>().time = Mathf.Infinity;
    }

}
