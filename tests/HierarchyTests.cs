/*
 * Checks hierarchy helpers: lookup by slash path, depth-first search by name, component lookup on
 * direct children, deferred destruction, reparenting, the first-instance singleton and waiting for
 * a tween to end. Each test builds its own objects in the active scene, and the base class
 * destroys them afterwards.
 */
using app;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HierarchyTests : SceneTest {
    /// <summary>
    /// This subclass of Selectable lets the tests tell exact-type matches from derived ones.
    /// </summary>
    class Button : Selectable { }

    static GameObject child(GameObject parent, string name) {
        var g = new GameObject(name);
        g.setParent(parent);
        return g;
    }

    [Fact]
    public void objectsAreFoundByPathAndDepthFirst() {
        var root = new GameObject("Root");
        var a = child(root, "A");
        var deep = child(a, "Target");
        var b = child(root, "Target");
        Assert.Same(deep, SceneManager.GetActiveScene().findGameObject("Root/A/Target"));
        Assert.Same(b, SceneManager.GetActiveScene().findGameObject("Root/Target"));
        // The search is depth-first. A comes before the direct child that is also named Target, so
        // the deeper object is found.
        Assert.Same(deep, root.getChild("Target"));
        Assert.Null(root.getChild("Missing"));
        // Only direct children are listed, in order, so the nested Target is not included.
        Assert.Equal(new[] { a, b }, root.getChildren());
    }

    [Fact]
    public void componentsAreFoundOnDirectChildren() {
        var root = new GameObject("Root");
        var plain = child(root, "Plain").AddComponent<Selectable>();
        child(root, "Derived").AddComponent<Button>();
        child(root, "None");
        // Children whose component is a Selectable or derives from one are counted, and the child
        // without a component is left out. With true, only the exact type matches, so the Button
        // child drops out too.
        Assert.Equal(2, root.getChildrenList<Selectable>().Count);
        Assert.Equal(new[] { plain.gameObject }, root.getChildrenList<Selectable>(true));
        var owner = root.AddComponent<Selectable>();
        Assert.Same(plain, owner.findSpecificComponentInChildren<Selectable>("Plain"));
        Assert.Null(owner.findSpecificComponentInChildren<Selectable>("None"));
    }

    [Fact]
    public void destroyedChildrenStayUntilTheEndOfTheFrame() {
        var root = new GameObject("Root");
        var a = child(root, "A");
        child(root, "B");
        root.destroyChildren();
        // Destruction waits for the frame to end, so both children stay and remain alive until a
        // frame has run.
        Assert.Equal(2, root.transform.childCount);
        Assert.True(a.isAlive());
        Engine.RunFrame(Frame30);
        Assert.Equal(0, root.transform.childCount);
        Assert.False(a.isAlive());
    }

    [Fact]
    public void setParentKeepsTheWorldPositionAndAnInactiveParentStopsTheChild() {
        var root = new GameObject("Root");
        root.transform.position = new Vector3(2, 0, 0);
        var a = new GameObject("A");
        a.transform.position = new Vector3(5, 1, 0);
        a.setParent(root);
        // After the null call, a stays under root. Its local position is still (5, 1, 0) minus
        // root's (2, 0, 0), and deactivating root stops it from running.
        a.setParent(null);
        Assert.Equal(new Vector3(3, 1, 0), a.transform.localPosition);
        root.SetActive(false);
        Assert.False(AsyncHelper.isExecutable(a));
    }

    [Fact]
    public void aSingletonKeepsItsFirstInstance() {
        var first = new GameObject("First").AddComponent<TouchEventHandler>();
        var second = new GameObject("Second").AddComponent<TouchEventHandler>();
        Assert.Same(first, TouchEventHandler.Instance);
        // Destroying the rejected second instance must not clear the stored first one.
        Object.Destroy(second.gameObject);
        Engine.RunFrame(Frame30);
        Assert.Same(first, TouchEventHandler.Instance);
    }
}

public class TweenWaitTests : SceneTest {
    [Fact]
    public void waitingOnATweenFinishesOnTheFrameAfterOnComplete() {
        var tweener = new Tweener();
        var waiting = tweener.wait().GetAwaiter();
        Engine.RunFrame(Frame30);
        Assert.False(waiting.IsCompleted);
        tweener.Complete();
        // Complete alone does not finish the wait; the wait resolves only on the next frame.
        Assert.False(waiting.IsCompleted);
        Engine.RunFrame(Frame30);
        Assert.True(waiting.IsCompleted);
    }

    [Fact]
    public void waitingOnAKilledOrFinishedTweenEnds() {
        var killed = new Tweener();
        var waiting = killed.wait().GetAwaiter();
        // A killed tween also ends the wait after one frame. A tween that is already complete
        // gives an awaiter that is done at once.
        killed.Kill();
        Engine.RunFrame(Frame30);
        Assert.True(waiting.IsCompleted);
        var finished = new Tweener();
        finished.Complete();
        Assert.True(finished.wait().GetAwaiter().IsCompleted);
    }
}
