/*
 * These tests drive the game the way a host would, through the Scene stub. Each test instance
 * builds a fresh scene and runs one frame, so the Start methods have laid out the grid. Drag feeds
 * the pointer and mouse buttons frame by frame. Board then reads the cells back from the scripts.
 * Rows go downward on screen, so the pointer's y is the negated row.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the scene as the example does (size 5, puzzle 2, "Goblet") and plays it frame by frame.
public class GameTests
{
    /// <summary>
    /// Game.Build clears the static scene first, so leftovers from an earlier test cannot leak into
    /// this one.
    /// </summary>
    readonly GameObject runner = Game.Build(5, 2);

    /// <summary>
    /// Frame keeps sending Start until no script is waiting, so the blocks and labels created
    /// during Start also get theirs before any test reads them.
    /// </summary>
    public GameTests() => Scene.Frame();

    // The cells as the scripts hold them, rows joined by '/': '.' blank, '#' filled, 'x' crossed.
    // It also checks that each cell shows its state and that only filled cells count in binarray.
    string Board()
    {
        var setup = runner.GetComponent<Setup>();
        var rows = Enumerable.Range(1, setup.gridSize).Select(row => string.Concat(Enumerable.Range(1, setup.gridSize).Select(column =>
        {
            // blockArray is indexed [column, row] from 1, while binarray is [row, column] from 0.
            // For example, the cell at column 2, row 1 is blockArray[2,1] and binarray[0,1].
            var cell = setup.blockArray[column, row].GetComponent<BlockScript>();
            var shown = cell.state == "filled" ? "#" : cell.state == "crossed" ? "x" : cell.state == "blank" ? "." : "?";
            Assert.Equal(shown, cell.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(cell.state == "filled", runner.GetComponent<Filling>().binarray[row - 1, column - 1]);
            return shown;
        })));
        return string.Join("/", rows);
    }

    // Presses the button over the first cell, moves over the others with it held, and lets go.
    static void Drag(int button, params (int column, int row)[] cells)
    {
        Scene.MovePointer(cells[0].column, -cells[0].row);
        Scene.Frame();
        // Input.pressed is emptied at the end of each Frame, so GetMouseButtonDown is true only in
        // the next frame, while GetMouseButton stays true until MouseUp.
        Scene.MouseDown(button);
        Scene.Frame();
        foreach (var (column, row) in cells.Skip(1))
        {
            // The pointer jumps straight to the next cell, so only the listed cells are entered
            // and not the ones between them.
            Scene.MovePointer(column, -row);
            Scene.Frame();
        }
        Scene.MouseUp(button);
        Scene.Frame();
    }

    [Fact]
    public void StartShowsTheChosenPuzzleWithItsClues()
    {
        var setup = runner.GetComponent<Setup>();
        Assert.Equal("...../...../...../...../.....", Board());
        Assert.Equal("5x5  -  Goblet", setup.Title.GetComponent<TextMesh>().text);
        var labels = UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.gameObject != setup.Title)
            .Select(t => $"{t.transform.position.x},{t.transform.position.y}:{t.text}").OrderBy(l => l);
        // Row clues sit at x 0, -1, -2 and y = -row; column clues sit at x = column and y 0, 1.
        // The clue nearest the grid comes last. For example, column 3 of the solution is filled in
        // row 1 and rows 3 to 5, giving 1 at y 1 and 3 at y 0.
        Assert.Equal(new[] {
            "-1,-1:1", "-2,-1:1", "0,-1:1", "0,-2:0", "0,-3:5", "0,-4:3", "0,-5:1",
            "1,0:1", "1,1:1", "2,0:2", "3,0:3", "3,1:1", "4,0:2", "5,0:1", "5,1:1" }.OrderBy(l => l), labels);
        var camera = setup.cam.transform.position;
        // This is the middle of a grid that spans x 1 to 5 and y -1 to -5.
        Assert.Equal((3f, -3f), (camera.x, camera.y));
        Assert.Equal(new[] { "Grid5" }, UnityEngine.Object.FindObjectsOfType<GridCode>().Select(g => g.gameObject.name));
    }

    [Fact]
    public void LeftButtonFillsAndErasesAndItsDragRepeatsTheFirstAction()
    {
        Drag(0, (1, 1));
        Assert.Equal("#..../...../...../...../.....", Board());
        Drag(0, (1, 1));
        Assert.Equal("...../...../...../...../.....", Board());
        Drag(0, (1, 1), (2, 1), (2, 2));
        Assert.Equal("##.../.#.../...../...../.....", Board());
        // The drag starts on a filled cell, so it erases every filled cell it passes.
        Drag(0, (2, 1), (1, 1), (1, 2), (2, 2));
        Assert.Equal("...../...../...../...../.....", Board());
    }

    [Fact]
    public void RightButtonCrossesAndUncrossesAndItsDragRepeatsTheFirstAction()
    {
        Drag(1, (5, 5));
        Assert.Equal("...../...../...../...../....x", Board());
        Drag(1, (5, 5));
        Assert.Equal("...../...../...../...../.....", Board());
        Drag(1, (5, 5), (4, 5), (4, 4));
        Assert.Equal("...../...../...../...x./...xx", Board());
        Drag(1, (4, 4), (4, 5), (5, 5));
        Assert.Equal("...../...../...../...../.....", Board());
    }

    [Fact]
    public void WinHoldsOnlyWhileTheFilledCellsMatchTheSolution()
    {
        // Crossed cells in row 2 do not count against the win, which compares filled cells only.
        Drag(1, (1, 2), (2, 2));
        Drag(0, (1, 3), (2, 3), (3, 3), (4, 3), (5, 3));
        Drag(0, (2, 4), (3, 4), (4, 4));
        foreach (var cell in new[] { (1, 1), (3, 1), (5, 1) })
            Drag(0, cell);
        Assert.False(runner.GetComponent<Filling>().win);
        Drag(0, (3, 5));
        Assert.Equal("#.#.#/xx.../#####/.###./..#..", Board());
        Assert.True(runner.GetComponent<Filling>().win);
        Drag(0, (1, 5));
        Assert.False(runner.GetComponent<Filling>().win);
    }

    [Fact]
    public void SpaceSolvesTheLinesThatTheCluesFixAndCrossesTheEmptyOnes()
    {
        Drag(0, (2, 1), (1, 4));
        Drag(1, (2, 5));
        Assert.Equal(".#.../...../...../#..../.x...", Board());
        Scene.KeyDown("space");
        Scene.Frame();
        // The clues of rows 1 to 3 fix every cell in those rows, so the fill at (2,1) becomes a
        // cross. The fill at (1,4), which is not in the solution, stays as the player left it.
        Assert.Equal("#x#x#/xxxxx/#####/#.#../.x#..", Board());
    }

    [Fact]
    public void ClicksAndDragsLeaveCellsAloneThatTheirActionDoesNotApplyTo()
    {
        Drag(1, (1, 1));
        Drag(0, (1, 1));
        Drag(0, (2, 1));
        Drag(1, (2, 1));
        Assert.Equal("x#.../...../...../...../.....", Board());
        // The drag starts on a blank cell and so fills. The filled (2,1) and the crossed (1,1) are
        // left as they are.
        Drag(0, (3, 1), (2, 1), (1, 1));
        Assert.Equal("x##../...../...../...../.....", Board());
        // Erasing from (2,1) clears (3,1) as well. The blank (4,1) and the crossed (1,1) do not
        // change.
        Drag(0, (2, 1), (3, 1), (4, 1), (1, 1));
        Assert.Equal("x..../...../...../...../.....", Board());
    }

    [Fact]
    public void EachPuzzleFileLoadsForItsSize()
    {
        foreach (var size in new[] { 5, 10, 15 })
            foreach (var puzzle in new[] { 1, 2 })
            {
                var setup = Game.Build(size, puzzle).GetComponent<Setup>();
                Scene.Frame();
                var lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "puzzles", $"x{size}Solutions.txt"));
                // Each puzzle takes size + 4 lines, with its name on the line just before its
                // rows. For size 5, puzzle 2, first is 9 + 4 = 13, so the name is at index 12 and
                // the rows are at 13 to 17.
                var first = (size + 4) * (puzzle - 1) + 4;
                Assert.Equal(lines[first - 1], setup.puzzlename);
                for (int row = 0; row < size; row++)
                    for (int column = 0; column < size; column++)
                        Assert.Equal(lines[first + row][column] == '1', setup.SolutionBinarray[row, column]);
            }
    }
}
