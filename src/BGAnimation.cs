/*
 * Three seconds after start, and whenever no icon is left, picks one to three random entries of
 * icons and wraps each in an IconBG that fades and drifts it; icons whose alpha has reached zero
 * are removed, so a new batch begins only after the last one ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


public class BGAnimation : MonoBehaviour
{

    [SerializeField]
    public GameObject[] icons;
    private List<IconBG> bgIcons;

    private bool start;


    void Start()
    {
        bgIcons = new List<IconBG>();
        Invoke("SetStart", 3);
    }

    void SetStart()
    {
        start = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (!start)
        {
            return;
        }
        if (bgIcons.Count == 0)
        {
            int iconsAmount = UnityEngine.Random.Range(1, 4);
            for (int i = 0; i < iconsAmount; i++)
            {
                bgIcons.Add(new IconBG(icons[UnityEngine.Random.Range(0, icons.Length)]));
            }

        } else
        {
            // A copy is iterated so that removing finished icons does not disturb the loop.
            foreach (IconBG icon in bgIcons.ToArray())
            {
                icon.Update();
                if (!icon.IsAnimating())
                {
                    bgIcons.Remove(icon);
                }
            }
        }
        

    }




}
