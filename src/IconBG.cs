/*
 * Drives one background icon as a plain object that its owner steps each frame. The constructor
 * activates the icon and gives it a random screen pixel, a random direction, a screen-scaled size
 * and zero alpha. Update raises alpha by a random step until it exceeds one, then lowers it, and
 * moves the icon one direction step in pixels, converted to world space. Once alpha falls to zero
 * or below, IsAnimating deactivates the object and reports false.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class IconBG
{

    private GameObject gameObject;
    private bool isAnimating;
    private Vector3 location;
    private float colorFactor;
    private bool reverse;
    /// <summary>
    /// Each instance draws its own divisor; on a 1080 px wide screen, 1080 / 7200 gives a scale of
    /// 0.15.
    /// </summary>
    private readonly float SCALE_FACTOR = UnityEngine.Random.Range(7000f, 7500f);

    private Vector3 direction;
    
    public IconBG(GameObject gameObject)
    {
        this.gameObject = gameObject;
        gameObject.SetActive(true);
        this.isAnimating = true;
        this.colorFactor = UnityEngine.Random.Range(0.02f, 0.03f);
        SetRandomLocation();
        this.direction = getRandDir();
        SetScale();
        SetTransparency();
    }

    private void SetTransparency()
    {
        Color imgColor = this.gameObject.GetComponent<Image>().color;
        imgColor.a = 0;
        this.gameObject.GetComponent<Image>().color = imgColor;
    }

    private void SetScale()
    {
        this.gameObject.GetComponent<RectTransform>().localScale = new Vector3(Screen.width / SCALE_FACTOR, Screen.width / SCALE_FACTOR, 1f);
    }

    public Vector3 CameraPos()
    {
        return Camera.main.ScreenToWorldPoint(new Vector3(location.x, location.y, Camera.main.nearClipPlane));
    }


    private void SetRandomLocation()
    {
        this.location = new Vector3(Mathf.Abs(UnityEngine.Random.Range(0, Screen.width)), Mathf.Abs(UnityEngine.Random.Range(0, Screen.height)));
    }

    public void UpdateColor()
        
    {
        Color imgColor = this.gameObject.GetComponent<Image>().color;
        // With a step of 0.025, alpha passes 1 after about 41 frames and then falls back at the
        // same rate.
        if(imgColor.a > 1)
        {
            reverse = true;
        }

        if (reverse)
        {
            imgColor.a -= this.colorFactor;
        } else
        {
            imgColor.a += this.colorFactor;
        }
        this.gameObject.GetComponent<Image>().color = imgColor;

        // Deactivates the icon once the fade-out has brought alpha to zero or below.
        IsAnimating();

    }

    public void UpdateLocation()
    {
        // location stays in screen pixels and gains direction once per frame, so Vector2.one
        // drifts the icon diagonally by one pixel per frame.
        location.Set(location.x + direction.x, location.y + direction.y, 0);

        RectTransform image = this.gameObject.GetComponent<RectTransform>();

        image.position = new Vector3(this.CameraPos().x, this.CameraPos().y, 0);

    }



    public void Update()
    {

        
        UpdateColor();
        UpdateLocation();
    }

    public bool IsAnimating()
    {
        if(this.gameObject.GetComponent<Image>().color.a <= 0)
        {
            this.isAnimating = false;
            this.gameObject.SetActive(false);
            this.reverse = false;
        }
        return this.isAnimating;
    }

    public GameObject GameObject
    {
        get { return this.gameObject; }
    }
    private Vector2 getRandDir()
    {
        // The upper bound is exclusive, so the cases 0 to 4 can be returned.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                return Vector2.up;
            case 1:
                return Vector2.one;
            case 2:
                return Vector2.down;

            case 3:
                return Vector2.left;
            case 4:
                return Vector2.right;
            default:
                return Vector2.up;
        }
    }



}
