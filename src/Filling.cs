/*
 * Holds the player's grid as a bool array sized from Setup's gridSize. Each frame it compares that
 * grid cell by cell with the solution array that Setup.Start assigns, and sets win only on an
 * exact match.
 */
using UnityEngine;

public class Filling : MonoBehaviour
{
    public string fillingState;
    public bool[,] binarray;
    public bool[,] solutionarray;

    public bool[] demoLine;
    public bool[] demoLine2;

    public int gridsize;

    public bool win;

    void Start()
    {
        win = false;

        gridsize = GetComponent<Setup>().gridSize;
        binarray = new bool[gridsize, gridsize];

        demoLine = new bool[gridsize];
        demoLine2 = new bool[gridsize];

        for (int k = 0; k < gridsize; k++)
        {
            for (int l = 0; l < gridsize; l++)
            {
                binarray[k, l] = false;
            }
        }
    }

    void Update()
    {
        if (CompareBoolArrays(binarray, solutionarray))
        {
            win = true;
        }
        else
        {
            win = false;
        }

        //Outputting binarray to a second demo array just so you can see the first row cos 2d boolarrays are usually a pain to look at
        for (int k = 0;k<gridsize;k++)
        {
            demoLine[k] = binarray[0, k];
        }
        for (int k = 0; k < gridsize; k++)
        {
            // demoLine2 takes row index 1 of the solution, the second row, while demoLine above
            // takes row index 0 of the player grid.
            demoLine2[k] = solutionarray[1, k];
        }
    }

    bool CompareBoolArrays(bool[,] x, bool[,] y)
    {
        // Checks gridsize by gridsize cells and stops at the first mismatch, so an extra filled
        // cell breaks a match just as a missing one does.
        for (int a = 0; a < gridsize; a++)
        {
            for (int b = 0; b < gridsize; b++)
            {
                if (x[a, b] != y[a, b])
                {
                    return false;
                }
            }
        }
        return true;
    }
}
