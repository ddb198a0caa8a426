/*
 * Fills the lines whose clues allow only one layout and crosses each line with no clues. It acts
 * on the spawned blocks through FillThisBlock and CrossThisBlock, so binarray and the win check
 * update as if the blocks had been clicked. GetInfo must run before Solve, and Setup fills the
 * shared clue lists first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SolvingAlgorithm : MonoBehaviour
{
    public List<List<int>> Columns;
    public List<List<int>> Rows;
    public int gridsize;
    public GameObject[,] blockArray;

    void Start()
    {

    }

    void Update()
    {

    }

    public void GetInfo(List<List<int>> clms, List<List<int>> rws, int grdsz)
    {
        //Receiving Info from Setup
        Columns = new List<List<int>>(clms);
        Rows = new List<List<int>>(rws);
        gridsize = grdsz;
    }

    public void Solve() //Linked to space button
    {

        // Columns run before rows. FillThisBlock and CrossThisBlock set a block whatever its
        // state, so a block touched by both passes ends as the row pass left it, and the
        // empty-line crossing below runs last.
        SolveFilled("column");
        SolveFilled("row");

        //Cross empty rows and columns
        for (int a=0;a<gridsize;a++)
        {
            if (Columns[a].Count == 0)
            {
                for (int b = 0; b< gridsize; b++)
                {
                    // blockArray is indexed [x, y] from 1, so column a's cells are [a+1, b+1]; the
                    // row loop below swaps the two indices.
                    blockArray[a + 1, b + 1].GetComponent<BlockScript>().CrossThisBlock();
                }
            }
        }
        for (int a = 0; a < gridsize; a++)
        {
            if (Rows[a].Count == 0)
            {
                for (int b = 0; b < gridsize; b++)
                {
                    blockArray[b + 1, a + 1].GetComponent<BlockScript>().CrossThisBlock();
                }
            }
        }
    }

    void SolveFilled(string roworcolumn)
    {
        List<List<int>> clues = new List<List<int>>();
        if (roworcolumn == "column")
        {
            clues = Columns;
        }
        if (roworcolumn == "row")
        {
            clues = Rows;
        }

        for (int a = 0; a < gridsize; a++)
        {
            var clueLength = 0;
            foreach (int z in clues[a])
            {
                clueLength = clueLength + z;
            }
            // The shortest fit is the sum of the runs plus one gap between each pair; only when it
            // equals gridsize is the layout forced. An empty clue list gives -1 and is skipped
            // here.
            clueLength = clueLength + clues[a].Count - 1;

            if (clueLength == gridsize)
            {
                //then fill in the pre-empty ones
                int[] result = new int[gridsize];

                // Clue lists run from the end of the line inward, so the result is written from
                // the last cell backward. For gridsize 5 and clues [2, 2]: cells 4 and 3 get 1,
                // cell 2 gets 2 as the gap, and cells 1 and 0 get 1, giving 1 1 2 1 1.
                var loopnumber = gridsize - 1;

                foreach (var thisnum in clues[a])
                {
                    for (int m = thisnum; m > 0; m--)
                    {
                        result[loopnumber] = 1;
                        //Fill In Boxes
                        loopnumber = loopnumber - 1;
                    }
                    if (loopnumber > 0)
                    {
                        result[loopnumber] = 2; //Cross Boxes
                        loopnumber = loopnumber - 1;

                    }
                }

                //Send to fill out results
                FillOutRowOrColumn(result, roworcolumn, a);
            }
        }
    }

    void FillOutRowOrColumn(int[] line, string roworcolumn, int lineNo)
    {
        if (roworcolumn == "column")
        {
            for (int n=0;n<gridsize;n++)
            {
                // 1 fills, 2 crosses, and 0 leaves the block as it is.
                if (line[n] == 1)
                {
                    blockArray[lineNo+1, n+1].GetComponent<BlockScript>().FillThisBlock();
                }
                if (line[n] == 2)
                {
                    blockArray[lineNo + 1, n + 1].GetComponent<BlockScript>().CrossThisBlock();
                }
            }
        }
        if (roworcolumn == "row")
        {
            for (int n = 0; n < gridsize; n++)
            {
                if (line[n] == 1)
                {
                    blockArray[n+1, lineNo+1].GetComponent<BlockScript>().FillThisBlock();
                }
                if (line[n] == 2)
                {
                    blockArray[n + 1, lineNo + 1].GetComponent<BlockScript>().CrossThisBlock();
                }
            }
        }
    }

    bool IsLineComplete(string roworcolumn, int lineNo)
    {
        if (roworcolumn == "column")
        {

        }
        if (roworcolumn == "row")
        {

        }
        return false;
    }
}
