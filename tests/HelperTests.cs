/*
 * Checks small extension helpers on transforms, game objects, selectables, numbers, angles, bits,
 * lists, string builders and easing curves, each against results worked out by hand.
 */
using System.Collections.Generic;
using System.Linq;
using app;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : SceneTest {
    [Fact]
    public void objectHelpersMoveAndSwitchWhatTheyAreGiven() {
        var g = new GameObject("Mover");
        g.transform.position = new Vector3(1, 2, 3);
        // setX takes only the x of its argument, so (1, 2, 3) becomes (5, 2, 3). addXY then adds
        // twice (1, 2) and leaves z alone, which gives (7, 6, 3).
        g.transform.setX(new Vector3(5, 9, 9));
        g.transform.addXY(new Vector3(1, 2, 7), 2);
        Assert.Equal(new Vector3(7, 6, 3), g.transform.position);
        // This call runs before any Rigidbody2D exists, so the helper must not throw when the body
        // is missing.
        g.RandomMassXY(1, 1, 2, 2);
        var body = g.AddComponent<Rigidbody2D>();
        g.RandomMassXY(1, 1, 2, 2);
        Assert.True(body.velocity.x > 0 && body.velocity.y == 2 * body.velocity.x);
        var buttons = new List<Selectable> { g.AddComponent<Selectable>(), new GameObject("Other").AddComponent<Selectable>() };
        buttons.interactable(false);
        Assert.All(buttons, b => Assert.False(b.interactable));
        Assert.Equal(96f, 3.block());
        Assert.Equal(3, "3".toInt());
        Assert.Equal(2, new System.Random(1).range(2, 3));
        Assert.Equal(new Vector3(8, 2, 3), app.math.Utility.addX(new Vector3(1, 2, 3), 7));
    }

    [Fact]
    public void roundHalfSnapsToWholeOrHalfSteps() {
        // Each value goes to the nearer whole or half step: 1.3 goes to 1.5 but 1.2 goes to 1, and
        // the negative values mirror this.
        Assert.Equal(new[] { 1.5f, 1f, 2f, -1.5f, -2f }, new[] { 1.3f, 1.2f, 1.8f, -1.3f, -1.8f }.Select(f => f.roundHalf()));
    }

    [Fact]
    public void anglesTurnTheShortWayAndStayWithinPi() {
        Assert.Equal(-Mathf.PI / 2, (Mathf.PI * 1.5f).normalizeRad(), 4);
        Assert.Equal(0.25f, 0f.angleTowards(1, 0.25f), 4);
        // A 0.25 step would pass 1, so the result stops at the target.
        Assert.Equal(1f, 0.9f.angleTowards(1, 0.25f));
        // From 3 toward -3 the short way passes through pi. A 0.2 step therefore reaches 3.2,
        // which wraps to 3.2 - 2pi.
        Assert.Equal(3.2f - Mathf.PI * 2, 3f.angleTowards(-3, 0.2f), 4);
        var turned = new Vector3(1, 0, 5).rotateZ(Mathf.PI / 2);
        Assert.Equal(1f, turned.y, 4);
        // The rotation sets z to 0 instead of keeping the 5.
        Assert.Equal(0f, turned.z);
    }

    [Fact]
    public void bitsAreTestedSetAndShifted() {
        Assert.True(5.bit(2));
        Assert.False(5.bit(1));
        Assert.True(4.bitEq(2));
        Assert.False(5.bitEq(1));
        Assert.Equal(7, 5.bitOn(1));
        Assert.Equal(8, 3.shift());
    }

    [Fact]
    public void listHelpersSkipDuplicatesAndEmptyLists() {
        var list = new List<int> { 1, 2 };
        // Items already in the list are skipped, and so are repeats inside the added list.
        list.append(new List<int> { 2, 3, 3 });
        Assert.Equal(new[] { 1, 2, 3 }, list);
        // An empty list gives the default 0 instead of throwing.
        Assert.Equal(0, new List<int>().random(new System.Random(1)));
        var built = "first".build();
        // build returns one shared builder that is reset and refilled on each call, so the earlier
        // reference now reads "second".
        Assert.Same(built, "second".build());
        Assert.Equal("second", built.ToString());
    }

    [Fact]
    public void easingRunsFromZeroToOne() {
        Assert.Equal(0f, 0f.easing(EasingLerps.EasingInOutType.EaseIn), 4);
        Assert.Equal(1f, 1f.easing(EasingLerps.EasingInOutType.EaseOut), 4);
        Assert.Equal(0.5f, app.Math.easeSin(0.5f), 4);
        Assert.Equal(new Vector3(2, 4, 0), app.Math.lerpSin(Vector3.zero, new Vector3(2, 4, 0), 1));
    }
}
