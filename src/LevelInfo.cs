/*
 * Keeps the chosen level as shared static state and maps level numbers to a target curve and
 * optional hint text. setSelectedLevel must run first: it stores the 1-based number and caches the
 * matching entry of Level.ListLevels, and getSelectedLevelIndex turns that number into a 0-based
 * index. getLevelFunction reads the stored number, while getLevelModal takes its number as an
 * argument, so the two can be asked about different levels. presentLevelCompleted then updates the
 * cached entry, the list and PlayerPrefs.
 */
using System;
using UnityEngine;

public static class LevelInfo
{
    /// <summary>
    /// Private, so only setSelectedLevel changes it; until then it is 0, getLevelFunction returns
    /// null and getSelectedLevelIndex gives -1.
    /// </summary>
    static int SelectedLevel { get; set; }

    /// <summary>
    /// Entry of Level.ListLevels for SelectedLevel, cached by setSelectedLevel and stored back by
    /// presentLevelCompleted.
    /// </summary>
    static Level PresentLevel { get; set; }

    /// <summary>
    /// Returns the selected level's curve as a float-to-float delegate, one case per level 1 to
    /// 100; any other number gives null, so callers must check. No case guards its domain: float
    /// division and Mathf calls give infinity or NaN instead of throwing.
    /// </summary>
    public static Func<float, float> getLevelFunction()
    {
        switch (SelectedLevel)
        {
            case 1:
                return x=>x;
            case 2:
                return x=>-x;
            case 3:
                return x=>x*x;
            case 4:
                return x=>Mathf.Pow(x,10);
            case 5:
                return x=>x*x*x;
            case 6:
                // Equals -x³, e.g. x = 2 gives 2 * (-2) * 2 = -8.
                return x=>x*(-x)*x;
                
                
            case 7:
                // The int 1 is promoted to float, so x = 0 yields infinity rather than a
                // DivideByZeroException.
                return x=>1 / x;
            case 8:
                return x=>1 / (x * x);
            case 9:
                return x=>x - 2;
            case 10:
                return x=>(x - 1)*(x-1);
            case 11:
                return x=>1 / (x - 1);
            case 12:
                return x=>Mathf.Pow(x - 1,6);
            case 13:
                return x=>x + 1;
            case 14:
                return x=>-x+1;
            case 15:
                return x=>Mathf.Pow(x+1,2);
            case 16:
                return x=>Mathf.Pow(x+1,3);
            case 17:
                return x=>Mathf.Exp(x);
            case 18:
                return x=>Mathf.Exp(x+1);
            case 19:
                return x=>x*Mathf.Exp(x);
            case 20:
                // Mathf.Log is the natural logarithm: Log(0) is negative infinity and negative x
                // gives NaN, so the curve exists only for x > 0.
                return x=>Mathf.Log(x);
            case 21:
                return x=>Mathf.Log(x-1);
            case 22:
                return x=>x*Mathf.Log(x);
            case 23:
                return x=>Mathf.Log(x)*Mathf.Exp(x);
            case 24:
                return x=>Mathf.Abs(x);
            case 25:
                return x=>Mathf.Abs(Mathf.Exp(x));
            case 26:
                return x=>Mathf.Abs(Mathf.Log(x));
            case 27:
                return x=>Mathf.Abs(x+1);
            case 28:
                // Mathf.Sign maps 0 to 1, so this is -1 for x < 0 and 1 for x >= 0.
                return x=>Mathf.Sign(x);
            case 29:
                return x=>Mathf.Sign(x-1);
            case 30:
                // Abs(x) is never negative and Sign maps 0 to 1, so this is the constant 1.
                return x=>Mathf.Sign(Mathf.Abs(x));
            case 31:
                return x=>Mathf.Sin(x);
            case 32:
                return x=>Mathf.Cos(x);
            case 33:
                return x=>Mathf.Pow(Mathf.Sin(x),2);
            case 34:
                return x=>Mathf.Sign(Mathf.Sin(x));
            case 35:
                return x=>Mathf.Exp(-x);
            case 36:
                return x=>Mathf.Tan(x);
            case 37:
                return x=>1/Mathf.Cos(x);
            case 38:
                return x=>1/Mathf.Sin(x);
            case 39:
                return x=>1/Mathf.Tan(x);
            case 40:
                return x=>Mathf.Pow(Mathf.Cos(x),2);
            case 41:
                return x=>Mathf.Sin(x*x);
            case 42:
                return x=>Mathf.Cos(x*x);
            case 43:
                return x=>Mathf.Sin(6*x);
            case 44:
                return x=>Mathf.Abs(Mathf.Sin(x));
            case 45:
                return x=>Mathf.Abs(Mathf.Tan(x));
            case 46:
                // Mixes float Mathf.Pow with double Math.Pow, so the sum is computed in double and
                // cast back; since sin² + cos² = 1 the result is 1 up to rounding.
                return x=>(float)(Mathf.Pow(Mathf.Sin(x),2)+Math.Pow(Mathf.Cos(x),2));
            case 47:
                return x=>Mathf.Log(Mathf.Sin(x));
            case 48:
                return x=>Mathf.Sin(0.6f*x);
            case 49:
                return x=>Mathf.Cos(4*x);
            case 50:
                return x=>Mathf.Tan(5 * x);
            case 51:
                // At x = 0 this is 0/0, NaN in float; nearby it approaches 10, e.g. x = 0.01 gives
                // sin(0.1)/0.01 ≈ 9.98.
                return x=>Mathf.Sin(10 * x)/x;
            case 52:
                return x=>Mathf.Cos(10 * x)/x;
            case 53:
                return x=>Mathf.Tan(x/2);
            case 54:
                return x=>Mathf.Cos(x/2);
            case 55:
                // Ceil gives 1 where sin > 0, 0 where -1 < sin <= 0, and -1 only at sin = -1; e.g.
                // sin = -0.5 gives 0.
                return x=>Mathf.Ceil(Mathf.Sin(x));
            case 56:
                return x=>Mathf.Floor(Mathf.Cos(x));
            case 57:
                return x=>Mathf.Sin(-x);
            case 58:
                return x=>Mathf.Cos(-x);
            case 59:
                return x=>Mathf.Tan(-x);
            case 60:
                // Acos here and Asin in the next case return NaN outside [-1, 1], so both curves
                // are short segments.
                return x=>Mathf.Acos(x);
            case 61:
                return x=>Mathf.Asin(x);
            case 62:
                return x=>Mathf.Atan(x);

            case 63:
                return x => 6 * x + 1;

            case 64:
                return x=>Mathf.Ceil(Mathf.Abs(x));
            case 65:
                // Floor(x) is 0 for 0 <= x < 1, so that whole interval gives infinity; x = 2.5
                // gives 1/2 = 0.5.
                return x=>1/Mathf.Floor(x);
            case 66:
                // Gives -1 for x < 0, 1 for x > 0 and 0/0 = NaN at x = 0, unlike Mathf.Sign.
                return x=>Mathf.Abs(x)/x;
            case 67:
                return x=>Mathf.Exp(Mathf.Sin(x));
            case 68:
                return x=>Mathf.Sin(Mathf.Exp(x));
            case 69:
                // Zero to the power x: 0 for x > 0, 1 at x = 0 and infinity for x < 0.
                return x=>Mathf.Pow(0,x);
            case 70:
                return x=>1/Mathf.Log(x);
            case 71:
                return x=>Mathf.Log(x+2);
            case 72:
                return x=>-Mathf.Exp(x);
            case 73:
                return x=>-Mathf.Log(x);
            case 74:
                return x=>-Mathf.Abs(x);
            case 75:
                return x=>Mathf.Sqrt(x);

            case 76:
                return x=>x*Mathf.Log(x);
            case 77:
                return x=>Mathf.Sqrt(1+x*x);
            case 78:
                // NaN for |x| < 1, where x*x - 1 is negative, e.g. x = 0.5 gives Sqrt(-0.75).
                return x=>Mathf.Sqrt(x*x-1);
            case 79:
                return x=>x*Mathf.Sqrt(x);
            case 80:
                return x=>Mathf.Log(x)/x;
            case 81:
                return x=>Mathf.Log(x*x);
            case 82:
                return x=>Mathf.Sqrt(2-x*x);
            case 83:
                // 1/|x| grows without bound near 0, so the sine oscillates ever faster; at x = 0
                // it is Sin(infinity), which is NaN.
                return x=>Mathf.Sin(1/Mathf.Abs(x));
            case 84:
                return x=>x+Mathf.Sin(x);
            case 85:
                return x=>x*Mathf.Sin(30*x);
            case 86:
                return x=>x+Mathf.Abs(x);
            case 87:
                return x=>x*Mathf.Tan(10*x);
            case 88:
                return x=>1/Mathf.Pow(x,x);
            case 89:
                // Fractional part, always in [0, 1): x = -0.25 gives -0.25 - (-1) = 0.75, a
                // sawtooth of period 1.
                return x=>x-Mathf.Floor(x);
            case 90:
                return x=>Mathf.Sign(Mathf.Sin(2 * Mathf.PI * x));
            case 91:
                return x=>Mathf.Abs(Mathf.Log(-x));
            case 92:
                return x=>Mathf.Sqrt(Mathf.Abs(x/2));
            case 93:
                return x=>Mathf.Abs(1-x*x);
            case 94:
                return x=>Mathf.Sin(x)/Mathf.Abs(x);
            case 95:
                return x=>Mathf.Pow(x,x);
            case 96:
                return x=>x*Mathf.Cos(x);
            case 97:
                return x=>Mathf.Abs(x)*Mathf.Abs(x);
            case 98:
                return x=>-Mathf.Sqrt(1-x*x);
            case 99:
                // cos² - 1 equals -sin², so this is case 33 flipped about the x axis.
                return x=>Mathf.Pow(Mathf.Cos(x),2)-1;
            case 100:
                // Standard normal density: peak 1/√(2π) ≈ 0.399 at x = 0, about 0.242 at x = ±1.
                return x => Mathf.Exp(-(x * x) / 2) / Mathf.Sqrt(2 * Mathf.PI);    
            default:
                return null;
        }
    }

    /// <summary>
    /// Hint text for the given level, independent of SelectedLevel; levels without a hint, such as
    /// 6 or 8, and numbers outside the cases return null.
    /// </summary>
    public static string getLevelModal(int level)
    {
        switch(level)
        {
            case 1:
                return "welcome to Graphia\n\nHere is a \"hint\"\n graphs highlights are always shown as a translucent red line\n\nGreen and Blue lines show the X and Y axes respectively" +
                    "Your task is to find the function of the graph highlight shown on each level\n\n\n" +
                    "PS if you are having trouble filling the function, make sure you take a look in the help section of main menu";
            case 2:
                return "If we replace f(x) with f(-x) the entire graph gets flipped about the Y axis\nThis rule might come in handy";
            case 3:
                return "Variables raised to an even power will always produce some kind of parabola";
            case 4:
                return "Increasing the power of a variable will make the curve more steep (increase its slope)";
            case 5:
                return "Variables raised to an odd power will always produce a snake like graph";
            case 7:
                return "Variables raised to a negative power will always produce a kind of asymptote";
            case 9:
                return "Replacing f(x) with f(x-a) will always shift the graph of f(x) to the right side(towards the positive x) over the x axis\n";
            case 13:
                return "Replacing f(x) with f(x+a) will always shift the graph of f(x) to the left side(towards the negative x) over the x axis";
            case 14:
                return "\"Shift\" operations can also be clubbed with other operations. for example,\nf(-x+a) will result in the f(x) first being flipped about the y axis and then get leftshift by a value of 'a'";
            case 17:
                return "An exponential curve is defined as a constant 'c' raised to the power 'x' (where x is a variable)" + 
                        "the most common exponential is e^x where e is 2.71...\n\n" + 
                        "In an exponential curve, the rate of increase is proportional to the value. \n" + 
                        "The proportion can be positive, in which case the value grows more quickly the bigger it gets. \n" + 
                        "But is can also be negative, in which case the value shrinks more slowly the smaller it gets\n\n\n\n" + 
                        "(please check \"help\" section of Main menu if you are having trouble filling the function)";
            case 19:
                return "Growth of a variable 'X' is always less than that of 'c^x' where c is a constant";
            case 20:
                return "A logarithm is a mathematical operation that determines how many times a certain number, called the base, is multiplied by itself to reach another number." + 
                    "if we put the base as 'e' as in exponential we learned earlier, we write the function as ln(x)" + 
                    "all questions in this game are based on ln(x)";
            case 23:
                return "Hmmm... Let's try to see what happens when we use certain combination of ln(x) and e^x";
            case 24:
                return "Abs is a function that converts any negative value of x to the positive of the same.\n" + 
                "for example, abs(-2) becomes 2";
            case 28:
                return "Sign function or Signum is a function that outputs the sign of the variable.\n" +
                "for example, Sign(-2) = -1 and Sign(10) = 1";
            case 31:
                return "From this point on, trigonometric functions will be showing up." +
                "Lets start from a function that goes on oscillating about the x axis";
            case 36:
                return "Hmm... Sin and Cos are down. What might be in store next?";
            case 43:
                return "Replacing f(x) with f(ax) where 'a' > 1 OR 'a' < -1, will result in the function's graph"+
                "being sort of, compressed. remember this rule as it will come in handy";
            case 44:
                return "Is that a RECTIFIER?";
            case 45:
                return "This graph may relate to the graph of Tan... somehow...";
            case 46:
                return "I actually wanted to demonstrate sin^2(x)+cos^2(x) here but then I realised that it is just" + 
                    "equal to 1. Well, whatever";
            case 47:
                return "This one is similar to the log function...";
            case 48:
                return "Replacing f(x) with f(ax) where 'a' is from (-1,1), will result in the function's graph" + 
                "being sort of, expanded. remember this rule as it will come in handy";
            case 51:
                return "Congratulations on reaching this far!\n" + 
                    "Lets throw a party, I have prepared a kind of sinc function for you. I hope you like it";
            case 52:
                return "Another kind of sinc.";
            case 55:
                return "The ceil function (also known as the least integer function) of a real number x, is the smallest integer that is not smaller than x";
            case 56:
                return "The floor function (also known as the greatest integer function) of a real number x is the greatest integer less than or equal to x";
            case 60:
                return "what if take the trigonometric functions, and raise them to a negative power (inverse functions)";
            case 63:
                return "Don't forget the basics!";
            case 64:
                return "Hm... These seem like some sort of ceiling...";
            case 67:
                return "This might be a combination of sin and some other function...";
            case 72:
                return "Replacing f(x) with -f(x) will flip the graph of f(x) along the x axis" +
                "make sure you understand this.";
            case 75:
                return "This is not ln(x)";
            case 78:
                return "Is that abs(x) or sqrt(x)";
            case 81:
                return "Beautifully placed log function";
            case 82:
                return "Did we just hit a circle";
            case 85:
                return "Compression of the factor of 30 maybe used in this graph";
            case 89:
                return "Sawtooth!";
            case 100:
                return "Final stage... Good luck! You are a mathematical wizard!";
            default:
                return null;
        }
    }

    /// <summary>
    /// level is 1-based and must lie in 1..ListLevels.Count; level 0 would look up index -1, which
    /// is out of range.
    /// </summary>
    public static void setSelectedLevel(int level)
    {
        SelectedLevel = level;
        PresentLevel = Level.ListLevels[getSelectedLevelIndex()];
    }

    /// <summary>
    /// The PlayerPrefs key uses the 1-based number, e.g. SelectedLevel 5 writes Level-5 = 1, and
    /// Save writes it to storage at once instead of waiting for quit.
    /// </summary>
    public static void presentLevelCompleted()
    {
        PresentLevel.finished = true;
        Level.ListLevels[getSelectedLevelIndex()] = PresentLevel;
        PlayerPrefs.SetInt("Level-" + (getSelectedLevelIndex() + 1), 1);
        PlayerPrefs.Save();
        // Also sets finished on the following entry, in memory only; for the last level index + 1
        // equals Count and that step is skipped.
        if (getSelectedLevelIndex() + 1 < Level.ListLevels.Count)
        {
            Level.ListLevels[getSelectedLevelIndex() + 1].finished = true;
        }
    }

    /// <summary>
    /// Level 1 maps to index 0.
    /// </summary>
    public static int getSelectedLevelIndex()
    {
        return SelectedLevel - 1;
    }
}
