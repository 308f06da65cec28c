/*
 * Checks 2D overlap tests between circles, capsules, boxes and a moving circle, using distances
 * worked out from each case's coordinates. Touching counts as a hit throughout.
 */
using app;
using UnityEngine;
using Xunit;

public class HitTests {
    static Sphere2D circle(float x, float y, float radius) => new Sphere2D { position = new Vector2(x, y), radius = radius };

    [Fact]
    public void touchingCirclesIntersect() {
        // The centres are 3 apart and the radii sum to 1 + 2 = 3, so the circles just touch, which
        // counts as a hit. At 3.01 apart they do not hit.
        Assert.True(circle(0, 0, 1).intersect(circle(3, 0, 2)));
        Assert.False(circle(0, 0, 1).intersect(circle(3.01f, 0, 2)));
    }

    [Fact]
    public void aCapsuleReachesAlongItsSegmentAndRoundItsEnds() {
        var capsule = new Capsule2D(new Vector2(0, 0), new Vector2(10, 0), 1, false);
        // The capsule is the segment from (0, 0) to (10, 0) widened by 1. A radius-1 circle hits
        // while its centre is within 2 of the segment, so 1.9 hits and 2.1 misses.
        Assert.True(capsule.intersect(circle(5, 1.9f, 1)));
        Assert.False(capsule.intersect(circle(5, 2.1f, 1)));
        Assert.True(capsule.intersect(circle(11.9f, 0, 1)));
        // Beyond the start, distance is measured from (0, 0): √4.5 ≈ 2.12, which is over 2.
        Assert.False(capsule.intersect(circle(-1.5f, 1.5f, 1)));
        Assert.True(capsule.intersect(new Vector3(5, 1.5f, 9), 0.5f));
        // The other capsule starts at (10.5, 1.5), which is √2.5 ≈ 1.58 from (10, 0) and under the
        // radius sum of 2.
        Assert.True(capsule.intersectSphere(new Capsule2D(new Vector2(10.5f, 1.5f), new Vector2(50, 50), 1, false)));
        var sphere = new Capsule2D(new Vector2(0, 0), new Vector2(10, 0), 1, true);
        Assert.False(sphere.intersect(circle(5, 0, 1)));
        // The nearest segment point to (5, -2) is (5, 0), so the squared distance is 4.
        Assert.Equal(4f, app.Math.getSqDistancePoint2Segment(new Vector2(5, -2), new Vector2(0, 0), new Vector2(10, 0)), 4);
    }

    [Fact]
    public void rotateTurnsBothEndsAboutTheOrigin() {
        var capsule = new Capsule2D(new Vector2(1, 0), new Vector2(2, 1), 1, false);
        capsule.rotate(Mathf.PI / 2);
        Assert.Equal(0f, capsule.p0.x, 4);
        Assert.Equal(1f, capsule.p0.y, 4);
        Assert.Equal(-1f, capsule.p1.x, 4);
        Assert.Equal(2f, capsule.p1.y, 4);
    }

    [Fact]
    public void boxEdgesCountAsInside() {
        var box = new AABB2 { Min = new Vector2(0, 0), Max = new Vector2(1, 1) };
        Assert.True(box.Test(new Vector2(1, 1)));
        Assert.True(box.Test(new Vector3(0, 0, 5)));
        Assert.False(box.Test(new Vector2(1.01f, 0.5f)));
        // Min is above Max on x, which leaves the box empty, so even its middle point fails.
        Assert.False(new AABB2 { Min = new Vector2(1, 0), Max = new Vector2(0, 1) }.Test(new Vector2(0.5f, 0.5f)));
    }

    [Fact]
    public void passXYCatchesAMoveThatCrossesACircleButNotOneThatPassesBy() {
        var from = new Vector3(0, 0, 0);
        var to = new Vector3(10, 0, 0);
        // A mover of radius 0.5 travelling along y = 0 passes 1 from the circle at (5, 1), exactly
        // the radius sum. At (5, 1.5) it misses. Circles before the start or past the end are
        // judged by their distance to that endpoint.
        Assert.True(app.math.Utility.passXY(new Vector3(5, 1, 0), 0.5f, from, to, 0.5f));
        Assert.False(app.math.Utility.passXY(new Vector3(5, 1.5f, 0), 0.5f, from, to, 0.5f));
        Assert.False(app.math.Utility.passXY(new Vector3(-1.5f, 0, 0), 0.5f, from, to, 0.5f));
        Assert.True(app.math.Utility.passXY(new Vector3(10.5f, 0, 0), 0.5f, from, to, 0.5f));
    }
}
