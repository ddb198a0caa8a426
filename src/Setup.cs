/*
 * Builds a puzzle at startup. It spawns the blocks, reads one puzzle from the text asset for the
 * current size, and turns its 0/1 lines into a bool solution. From that solution it derives
 * run-length clues for each column and row, drawn as TextMesh numbers above and left of the grid.
 * The solution goes to Filling for the win check, and the blocks and clue lists go to
 * SolvingAlgorithm, which the space key runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Setup : MonoBehaviour
{
    public GameObject block; //Drag game object Block into this box
    public Camera cam; //drag camera into this box
    public int gridSize; //For making the grids
    public GameObject[,] blockArray;
    public TextAsset x5Solutions;
    public TextAsset x10Solutions;
    public TextAsset x15Solutions;

    public int puzzleNoToUse;
    public string puzzlename;
    public List<string> isolatedSolution;
    public bool[,] SolutionBinarray;

    public List<List<int>> Columns;
    public List<List<int>> Rows;
    public GameObject numberObj;

    public GameObject Tidy;
    public GameObject Title;

    void Start()
    {
        Tidy = new GameObject("Tidy");

        Columns = new List<List<int>>();
        Rows = new List<List<int>>();

        for (int i = 0; i < gridSize; i++) {
            Columns.Add(new List<int>());
            Rows.Add(new List<int>());
        }

        //block Array
        blockArray = new GameObject[gridSize+1,gridSize+1];

        //Spawning Grid
        SpawnBlocks(block);

        //Making Camera Location and Axes
        var midpoint = (float)(gridSize+1) / 2;
        // Blocks sit at x 1..gridSize and y -1..-gridSize, so for gridSize 10 the midpoint 5.5
        // puts the camera at (5.5, -5.5, -20), over the grid's centre.
        cam.gameObject.transform.position = new Vector3(midpoint, -midpoint, -20);

        // Only sizes 5, 10 and 15 choose a puzzle file; for any other size none of these branches
        // runs.
        if (gridSize == 5)
        {
            isolatedSolution = IsolatePuzzle(x5Solutions);
        }
        if (gridSize == 10)
        {
            isolatedSolution = IsolatePuzzle(x10Solutions);
        }
        if (gridSize == 15)
        {
            isolatedSolution = IsolatePuzzle(x15Solutions);
        }

        SolutionBinarray = Boolify(isolatedSolution);

        GetComponent<Filling>().solutionarray = SolutionBinarray;
        GetComponent<SolvingAlgorithm>().blockArray = blockArray;
        // GetInfo copies only the outer lists, so SolvingAlgorithm shares the inner lists and
        // still sees the clues that CreateClues adds after this call.
        GetComponent<SolvingAlgorithm>().GetInfo(Columns,Rows,gridSize);

        //Making the Clues
        CreateClues(SolutionBinarray);
    }

    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            GetComponent<SolvingAlgorithm>().Solve();
        }
    }

    void SpawnBlocks(GameObject square)
    {
        for (int a = 1; a <= gridSize; a++)
        {
            for (int b = 1; b <= gridSize; b++)
            {
                // a is the x position and column, b the downward row; indices start at 1, which is
                // why blockArray is sized gridSize+1 and index 0 stays unused.
                blockArray[a,b] = Instantiate(square, new Vector3(a, b * -1, 0), new Quaternion(0, 0, 0, 0));
                blockArray[a, b].GetComponent<BlockScript>().column = a;
                blockArray[a, b].GetComponent<BlockScript>().row = b;
                blockArray[a, b].transform.SetParent(Tidy.transform);
            }
        }
    }

    List<string> ReadTxT(TextAsset txt)
    {
        // Only '\n' splits lines, so '\r\n' endings leave a '\r' on each line; Boolify reads just
        // the first gridSize characters, so grid rows are unaffected by it.
        return new List<string>(txt.text.Split('\n'));
    }

    List<string> IsolatePuzzle(TextAsset text)
    {
        List<string> ReadData = ReadTxT(text);

        List<string> IsolatedPuzzle = new List<string>();

        // Each puzzle takes gridSize+4 lines: three lines, the name, then gridSize grid lines.
        // puzzleNoToUse is 1-based; for gridSize 5 and puzzle 2, the name is at index 12 and the
        // grid starts at 9+4 = 13.
        var RowsPerPuzzle = gridSize+4;

        var RowsBeforeSelected = RowsPerPuzzle * (puzzleNoToUse - 1);
        RowsBeforeSelected = RowsBeforeSelected + 4;
        puzzlename = ReadData[RowsBeforeSelected - 1];

        Title.GetComponent<TextMesh>().text = gridSize + "x" + gridSize + "  -  " + puzzlename;

        for (int i = RowsBeforeSelected; i < RowsBeforeSelected+gridSize; i++)
        {
            IsolatedPuzzle.Add(ReadData[i]);
        }

        return IsolatedPuzzle;
    }

    bool[,] Boolify(List<string> input)
    {
        bool[,] result = new bool[gridSize, gridSize];
        int currentrow = 0;

        foreach (string thisrow in input)
        {
            for (int k = 0; k < gridSize; k++)
            {
                // Characters other than '1' and '0' leave the cell at its default false; each
                // input string fills one row.
                if (thisrow[k] == '1')
                {
                    //If a 1
                    result[currentrow, k] = true;
                }
                else if (thisrow[k] == '0')
                {
                    result[currentrow, k] = false;
                }
            }
            currentrow++;
        }

        return result;
    }

    void CreateClues(bool[,] input)
    {
        //Vertical
        for (int a=0;a<gridSize;a++)
        {
            var ContinuousCount = 0;
            // Scanning from the bottom cell upward records runs bottom to top, so Columns[a][0] is
            // the lowest run, drawn at y 0 just above the grid, with later runs stacked higher.
            for (int b = gridSize-1; b >= 0; b--)
            {
                if (input[b,a] == true)
                {
                    ContinuousCount = ContinuousCount + 1;
                }
                else
                {
                    if (ContinuousCount > 0)
                    {
                        Columns[a].Add(ContinuousCount);
                        GameObject textcopy = Instantiate(numberObj, new Vector3(a+1, Columns[a].Count - 1, 0.7f), new Quaternion(0, 0, 0, 0));
                        textcopy.GetComponent<TextMesh>().text = ContinuousCount.ToString();
                        textcopy.transform.SetParent(Tidy.transform);
                    }

                    ContinuousCount = 0;
                }
            }

            if (ContinuousCount > 0)
            {
                Columns[a].Add(ContinuousCount);
                GameObject textcopy = Instantiate(numberObj, new Vector3(a + 1, Columns[a].Count - 1, 0.7f), new Quaternion(0, 0, 0, 0));
                textcopy.GetComponent<TextMesh>().text = ContinuousCount.ToString();
                textcopy.transform.SetParent(Tidy.transform);
                ContinuousCount = 0;
            }
            
            // A column with no filled cells shows a single 0 but keeps an empty clue list, which
            // the solver uses to cross the whole column.
            if (Columns[a].Count == 0)
            {
                GameObject textcopy = Instantiate(numberObj, new Vector3(a + 1, 0, 0.7f), new Quaternion(0, 0, 0, 0));
                textcopy.GetComponent<TextMesh>().text = "0";
                textcopy.transform.SetParent(Tidy.transform);
            }
        }

        //Now Get Rows
        for (int a = 0; a < gridSize; a++)
        {
            var ContinuousCount = 0;
            // Rows are scanned right to left, so Rows[a][0] is the rightmost run, drawn at x 0
            // beside the grid, and later runs go further left. Example: row 1 0 1 1 0 gives
            // Rows[a] = [2, 1].
            for (int b = gridSize - 1; b >= 0; b--)
            {
                if (input[a, b] == true)
                {
                    ContinuousCount = ContinuousCount + 1;
                }
                else
                {
                    if (ContinuousCount > 0)
                    {
                        Rows[a].Add(ContinuousCount);
                        GameObject textcopy = Instantiate(numberObj, new Vector3((Rows[a].Count - 1) * -1, (a+1) * -1, 0.7f), new Quaternion(0, 0, 0, 0));
                        textcopy.GetComponent<TextMesh>().text = ContinuousCount.ToString();
                        textcopy.transform.SetParent(Tidy.transform);
                    }

                    ContinuousCount = 0;
                }
            }
            if (ContinuousCount > 0)
            {
                Rows[a].Add(ContinuousCount);
                GameObject textcopy = Instantiate(numberObj, new Vector3((Rows[a].Count - 1) * -1, (a + 1) * -1, 0.7f), new Quaternion(0, 0, 0, 0));
                textcopy.GetComponent<TextMesh>().text = ContinuousCount.ToString();
                textcopy.transform.SetParent(Tidy.transform);
                ContinuousCount = 0;
            }
            
            if (Rows[a].Count == 0)
            {
                GameObject textcopy = Instantiate(numberObj, new Vector3(0, (a + 1) * -1, 0.7f), new Quaternion(0, 0, 0, 0));
                textcopy.GetComponent<TextMesh>().text = "0";
                textcopy.transform.SetParent(Tidy.transform);
            }
        }
    }
}
