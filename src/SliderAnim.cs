/*
 * Eases a value toward queued targets over three getNextValue calls each: the first two return the
 * resting value plus a third, then half, of the gap, and the third adopts the target and dequeues
 * it. Resting 0 with target 6 gives 2, 3, 6.
 */
using System.Collections.Generic;
using UnityEngine;

public class SliderAnim
{
    private List<float> values;
    private float present;
    private int counter;
    private readonly int STATES = 3;

    public SliderAnim()
    {
        present = 0;
        counter = 0;
        values = new List<float>();
    }

    public void addValue(float value)
    {
        // Count > 10 drops the value, so at most 11 targets wait.
        if (values.Count > 10)
        {
            return;
        }
        values.Add(value);
    }

    public float getNextValue()
    {
        if (values.Count <= 0)
        {
            return present;
        }

        float dif = values[0] - present;
        counter++;
        if (counter == 1)
        {
            return present + dif / 3;
        }
        else if (counter == 2)
        {
            return present + dif / 2;
        }
        else if (counter == STATES)
        {
            counter = 0;
            values.RemoveAt(0);
            return present += dif;
        }
        return present;
    }
}
