// The start of the game: it builds what the Unity scene would hold, runs a frame for each typed
// command (move C R, down B, up B, key space, or an empty line) and prints the screen as text.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

var runner = Game.Build(int.Parse(args[0]), int.Parse(args[1]));
Scene.Frame();
Console.WriteLine(Game.Screen(runner));
string line;
while ((line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (word.FirstOrDefault())
    {
        case "move": Scene.MovePointer(int.Parse(word[1]), -int.Parse(word[2])); break;
        case "down": Scene.MouseDown(int.Parse(word[1])); break;
        case "up": Scene.MouseUp(int.Parse(word[1])); break;
        case "key": Scene.KeyDown(word[1]); break;
    }
    Scene.Frame();
    Console.WriteLine(Game.Screen(runner));
}

public static class Game
{
    /// <summary>
    /// Builds the scene: the camera, the title, the runner with its inspector values, the two
    /// prefabs and the three grid graphics. Returns the runner.
    /// </summary>
    public static GameObject Build(int size, int puzzle)
    {
        Scene.Clear();
        var title = new GameObject("Title");
        title.AddComponent<TextMesh>();

        var block = new GameObject("Block");
        Scene.Prefab(block);
        var blank = new Sprite { name = "." };
        block.AddComponent<SpriteRenderer>().sprite = blank;
        block.AddComponent<BoxCollider2D>();
        var cell = block.AddComponent<BlockScript>();
        cell.blankSprite = blank;
        cell.filledSprite = new Sprite { name = "#" };
        cell.crossedSprite = new Sprite { name = "x" };

        var number = new GameObject("Number");
        Scene.Prefab(number);
        number.AddComponent<TextMesh>();

        var runner = new GameObject("Runner") { tag = "GameController" };
        var setup = runner.AddComponent<Setup>();
        runner.AddComponent<Filling>();
        runner.AddComponent<SolvingAlgorithm>();
        setup.gridSize = size;
        setup.puzzleNoToUse = puzzle;
        setup.cam = new GameObject("Main Camera").AddComponent<Camera>();
        setup.Title = title;
        setup.block = block;
        setup.numberObj = number;
        setup.x5Solutions = PuzzleFile("x5Solutions");
        setup.x10Solutions = PuzzleFile("x10Solutions");
        setup.x15Solutions = PuzzleFile("x15Solutions");

        foreach (var whichGrid in new[] { 5, 10, 15 })
        {
            var grid = new GameObject("Grid" + whichGrid).AddComponent<GridCode>();
            grid.whichGrid = whichGrid;
            grid.Runner = runner;
        }
        return runner;
    }

    static TextAsset PuzzleFile(string name) =>
        new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "puzzles", name + ".txt")));

    /// <summary>
    /// The title, then every label and sprite at its place, three characters a unit with y upward,
    /// then the grid graphics left in the scene and the win flag.
    /// </summary>
    public static string Screen(GameObject runner)
    {
        var title = runner.GetComponent<Setup>().Title.GetComponent<TextMesh>();
        var marks = UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t != title).Select(t => (t.transform, t.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Select(r => (r.transform, r.sprite.name)))
            .ToDictionary(m => ((int)Math.Round(m.transform.position.x), (int)Math.Round(m.transform.position.y)), m => m.Item2);
        int left = marks.Keys.Min(k => k.Item1), right = marks.Keys.Max(k => k.Item1);
        var lines = new[] { title.text }.ToList();
        for (int y = marks.Keys.Max(k => k.Item2); y >= marks.Keys.Min(k => k.Item2); y--)
            lines.Add(string.Concat(Enumerable.Range(left, right - left + 1)
                .Select(x => (marks.TryGetValue((x, y), out var text) ? text : "").PadLeft(3))).TrimEnd());
        lines.Add(string.Join(" ", UnityEngine.Object.FindObjectsOfType<GridCode>().Select(g => g.gameObject.name)) + "  win: " + runner.GetComponent<Filling>().win);
        return string.Join("\n", lines);
    }
}
