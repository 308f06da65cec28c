/*
 * Runs a path search on a 5 x 5 grid of blockable cells and checks the route, a failed search and
 * a start that is already on the goal. xUnit builds a new instance for each test, so each test
 * starts with a fresh grid and an empty path list.
 */
using System.Collections.Generic;
using System.Linq;
using app;
using UnityEngine;
using Xunit;

public class AStarTests {
    readonly AStar star = new AStar(5, 5);
    readonly List<Vector2Int> path = new List<Vector2Int>();

    [Fact]
    public void thePathGoesAroundAWallFromAfterTheStartToTheGoal() {
        // With x = 2 blocked for y 0 to 3, the only way across is the top row. Going up 4, across
        // 4 and down 4 gives the 12 cells counted below, and the start is not among them.
        for (int y = 0; y < 4; y++) star.setStatus(2, y, true);
        Assert.True(star.search(path, 0, 0, 4, 0));
        Assert.Equal(12, path.Count);
        Assert.Equal(new Vector2Int(4, 0), path.Last());
        Assert.Contains(new Vector2Int(2, 4), path);
        // The start is put in front so that every pair of neighbouring cells, the first move
        // included, is checked to be one orthogonal step.
        var steps = new[] { new Vector2Int(0, 0) }.Concat(path).ToArray();
        for (int i = 1; i < steps.Length; i++) {
            Assert.Equal(1, Mathf.Abs(steps[i].x - steps[i - 1].x) + Mathf.Abs(steps[i].y - steps[i - 1].y));
        }
    }

    [Fact]
    public void aWalledOffGoalIsNotFoundAndMarksSurviveClear() {
        foreach (var (x, y) in new[] { (3, 4), (3, 3), (4, 3) }) star.setStatus(x, y, true);
        // clear must keep the blocked cells, because (4, 4) is still walled off after it.
        star.clear();
        Assert.False(star.search(path, 0, 0, 4, 4));
        Assert.Empty(path);
    }

    [Fact]
    public void aStartOnTheGoalGivesOneCellAndFalse() {
        // The result is false here, yet the start cell is still written to the path.
        Assert.False(star.search(path, 2, 2, 2, 2));
        Assert.Equal(new[] { new Vector2Int(2, 2) }, path);
    }
}
