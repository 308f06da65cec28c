/*
 * Checks an object pool that makes copies of an inactive prefab under an owner, and a floating
 * number that comes from such a pool. count is the number of live objects. dispose deactivates an
 * object and hands it to the next request, and with every object live, requestLast takes back the
 * oldest one. The number tests build the prefab by hand with four digit renderers and ten sprites
 * named 0 to 9, then read the visible digits from the active children.
 */
using System.Linq;
using app;
using app.manager;
using UnityEngine;
using Xunit;

public class ObjectPoolTests : SceneTest {
    readonly GameObject owner = new GameObject("Owner");
    readonly ObjectPool pool;

    public ObjectPoolTests() {
        var prefab = new GameObject("Item");
        prefab.SetActive(false);
        pool = new ObjectPool(prefab.AddComponent<PooledObject>(), owner.transform);
    }

    PooledObject request() => pool.request<PooledObject>(owner.transform);

    [Fact]
    public void aDisposedObjectIsDeactivatedAndReusedByTheNextRequest() {
        var first = request();
        request();
        Assert.Equal(2, pool.count);
        Assert.True(first.gameObject.activeInHierarchy);
        // The first dispose returns true, deactivates the object and marks it as disposed.
        Assert.True(first.dispose());
        Assert.False(first.gameObject.activeSelf);
        Assert.True(first.isDisposed);
        first.dispose();
        // A second dispose on the same object leaves count at 1 instead of lowering it again.
        Assert.Equal(1, pool.count);
        // The freed object is reused; no new copy is made.
        Assert.Same(first, request());
        Assert.Equal(2, pool.count);
    }

    [Fact]
    public void requestLastFreesTheOldestLiveObjectFirst() {
        var first = request();
        var second = request();
        // Both objects are live, so requestLast takes back the oldest and then the next. No copy
        // is added, so count stays 2.
        Assert.Same(first, pool.requestLast<PooledObject>(owner.transform));
        Assert.Same(second, pool.requestLast<PooledObject>(owner.transform));
        Assert.Equal(2, pool.count);
    }

    [Fact]
    public void disposeAllFreesEveryLiveObject() {
        var items = new[] { request(), request(), request() };
        pool.disposeAll();
        Assert.Equal(0, pool.count);
        // Each item is both marked as disposed and deactivated.
        Assert.All(items, i => Assert.True(i.isDisposed && !i.gameObject.activeSelf));
    }
}

public class NumberControlTests : SceneTest {
    readonly GameObject owner = new GameObject("Manager");
    readonly ObjectPool pool;

    /// <summary>The prefab as an asset holds it: inactive, its serialized fields set by the loader.</summary>
    public NumberControlTests() {
        owner.AddComponent<DeltaTimeController>();
        var prefab = new GameObject("Number");
        prefab.SetActive(false);
        var number = prefab.AddComponent<NumberControl>();
        var images = new SpriteRenderer[4];
        for (int i = 0; i < images.Length; i++) {
            var digit = new GameObject("Digit" + i);
            digit.transform.SetParent(prefab.transform);
            images[i] = digit.AddComponent<SpriteRenderer>();
        }
        Engine.SetSerializedField(number, "Images", images);
        Engine.SetSerializedField(number, "Sprites", Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
        pool = new ObjectPool(number, owner.transform);
    }

    NumberControl show(int n) {
        var number = pool.request<NumberControl>(owner.transform);
        number.set(n, Color.red);
        return number;
    }

    /// <summary>The digits shown, thousands first.</summary>
    static SpriteRenderer[] shown(NumberControl number) =>
        number.gameObject.getChildren().Reverse().Where(d => d.activeSelf).Select(d => d.GetComponent<SpriteRenderer>()).ToArray();

    /// <summary>
    /// Joins the sprite names of the visible digits. For 305 this gives "305", because the
    /// thousands digit is hidden.
    /// </summary>
    static string digits(NumberControl number) => string.Concat(shown(number).Select(r => r.sprite.name));

    [Fact]
    public void aNumberRisesFlashesAndGoesBackToItsPoolAfterItsLife() {
        var number = show(305);
        Assert.Equal("305", digits(number));
        Assert.All(shown(number), r => Assert.Equal(Color.red, r.color));
        Assert.Equal(1.2f, number.transform.localScale.x);
        Engine.RunFrame(Frame30);
        Assert.True(number.transform.localPosition.y > 0);
        // After one frame the number has risen, shrunk below its starting scale of 1.2 and begun
        // to move away from pure red.
        Assert.InRange(number.transform.localScale.y, 0.01f, 1.19f);
        Assert.True(shown(number)[0].color.g > 0);
        for (int i = 0; i < 15; i++) Engine.RunFrame(Frame30);
        // It is still live after 16 frames. The 17th frame returns it to the pool, and the next
        // request hands back the same object.
        Assert.Equal(1, pool.count);
        Engine.RunFrame(Frame30);
        Assert.Equal(0, pool.count);
        Assert.False(number.gameObject.activeSelf);
        Assert.Same(number, pool.request<NumberControl>(owner.transform));
    }

    [Fact]
    public void zeroShowsOneBlueDigitAndLargeValuesShow9999() {
        var zero = show(0);
        Assert.Equal("0", digits(zero));
        Assert.Equal(new Color(0, .5f, 1), shown(zero)[0].color);
        // Zero starts smaller, at 0.75, and in blue (0, 0.5, 1) instead of the given red. 12345 is
        // capped at four nines.
        Assert.Equal(0.75f, zero.transform.localScale.x);
        Assert.Equal("9999", digits(show(12345)));
    }
}
