using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Plays the maze level as a player would: through the landing dialogue, then along a mine-free route.</summary>
static class Maze
{
    public static GameObject Pirate => GameObject.FindGameObjectWithTag("Player");
    public static GameObject[] Mines => Engine.Objects.Where(g => g.tag == "mines").ToArray();
    /// <summary>
    /// Cells are 0.8 wide and 0.9 high from (-5.2, -4.1), so x -4.4 gives cell 1 and x 6.0 gives
    /// cell 14.
    /// </summary>
    static (int x, int y) Cell(Vector3 p) => ((int)Math.Round((p.x + 5.2f) / 0.8f), (int)Math.Round((p.y + 4.1f) / 0.9f));

    /// <summary>From the credits to the pirate under the player's control.</summary>
    public static void Land()
    {
        Fresh.Profile();
        Game.Start();
        Game.Command("key space");
        Game.Command("click play");
        // Twenty-two story lines plus one click reach the maze, then three clicks clear the
        // landing dialogue.
        for (int i = 0; i < 23; i++) Game.Command("click next");
        for (int i = 0; i < 3; i++) Game.Command("click next");
    }

    /// <summary>The shortest mine-free route of cells between two cells, or null.</summary>
    public static List<(int x, int y)> Route((int x, int y) from, (int x, int y) to)
    {
        var mined = new HashSet<(int, int)>(Mines.Select(m => Cell(m.transform.position)));
        var back = new Dictionary<(int x, int y), (int, int)> { [from] = from };
        var queue = new Queue<(int x, int y)>(new[] { from });
        while (queue.Count > 0)
        {
            var c = queue.Dequeue();
            if (c == to) break;
            foreach (var n in new[] { (c.x + 1, c.y), (c.x - 1, c.y), (c.x, c.y + 1), (c.x, c.y - 1) })
                if ((n.Item1 >= 0 || n == to) && n.Item1 < 16 && n.Item2 >= 0 && n.Item2 < 10 && !mined.Contains(n) && back.TryAdd(n, c)) queue.Enqueue(n);
        }
        // If the target was never reached, mines wall it off.
        if (!back.ContainsKey(to)) return null;
        var route = new List<(int x, int y)> { to };
        while (route[0] != from) route.Insert(0, back[route[0]]);
        return route;
    }

    /// <summary>Walks the pirate from its cell to another along the route, one key command a straight stretch.</summary>
    public static string WalkTo((int x, int y) to)
    {
        var route = Route(Cell(Pirate.transform.position), to);
        string screen = null;
        for (int i = 1; i < route.Count; i++)
        {
            // Middle cells of a straight run are skipped, so one command covers the whole run.
            if (i + 1 < route.Count && route[i + 1].x - route[i].x == route[i].x - route[i - 1].x && route[i + 1].y - route[i].y == route[i].y - route[i - 1].y) continue;
            var p = Pirate.transform.position;
            float dx = -5.2f + 0.8f * route[i].x - p.x, dy = -4.1f + 0.9f * route[i].y - p.y;
            // More than half a cell sideways means a horizontal move, otherwise a vertical one.
            var key = dx > 0.4f ? "right" : dx < -0.4f ? "left" : dy > 0 ? "up" : "down";
            // Counts steps of 0.08 units, so a 1.6 stretch gives 20.
            screen = Game.Command($"key {key} {(int)Math.Round(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 0.08f)}");
        }
        return screen;
    }
}
