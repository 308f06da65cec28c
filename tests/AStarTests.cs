using System.Collections.Generic;
using app;
using UnityEngine;
using Xunit;

public class AStarTests {
    [Fact]
    public void aWalledOffGoalIsNotFound() {
        var star = new AStar(5, 5);
        foreach (var (x, y) in new[] { (3, 4), (3, 3), (4, 3) }) star.setStatus(x, y, true);
        var path = new List<Vector2Int>();
        Assert.False(star.search(path, 0, 0, 4, 4));
        Assert.Empty(path);
    }
}
