/*
 * Holds a level's finished flag, equation and optional tip; each constructed Level appends itself
 * to the static ListLevels, so list order is construction order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Level
{
    public static List<Level> ListLevels = new List<Level>();

    public bool finished { get; set; }
    private Func<float, float> levelEquation { get; set; }
    public string tip { get; set; }

    public Level(Func<float, float> equation)
    {
        this.finished = false;
        this.levelEquation = equation;
        ListLevels.Add(this);

    }

    public Level(Func<float, float> equation, String modalText) : this(equation)
    {
        this.tip = modalText;
    }



}
