/*
 * Picks the sprite list that matches a die material and raises a flag that a reader polls with
 * changed and clears with done.
 */
using System.Collections.Generic;
using UnityEngine;

public class values : MonoBehaviour
{
    public Material mbasic, mhearts, mstars, mtrees, mcolors, mnumbers, mnumerals, mdonuts, mwood;

    public List<Sprite> chosen, basic, hearts, stars, trees, colors, numbers, numerals, donuts, woods;
    private bool change;

    /// <summary>
    /// Sets the flag on every call, even when the material matches none of the nine fields and
    /// chosen stays as it was.
    /// </summary>
    public void set(Material name)
    {
        change = true;
        if (name == mbasic)
        {
            // chosen refers to the same list, so later edits to it show through.
            chosen = basic;
        }
        else if (name == mhearts)
        {
            chosen = hearts;
        }
        else if (name == mstars)
        {
            chosen = stars;
        }
        else if (name == mtrees)
        {
            chosen = trees;
        }
        else if (name == mcolors)
        {
            chosen = colors;
        }
        else if (name == mnumbers)
        {
            chosen = numbers;
        }
        else if (name == mnumerals)
        {
            chosen = numerals;
        }
        else if (name == mdonuts)
        {
            chosen = donuts;
        }
        else if (name == mwood)
        {
            chosen = woods;
        }
    }

    public bool changed()
    {
        return change;
    }

    public void done()
    {
        change = false;
    }
}
