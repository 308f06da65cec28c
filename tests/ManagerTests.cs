/*
 * Drives the touch handler and the frame-time controller through simulated 1/30 s frames. The
 * touch tests record begin, drag and end events together with the handler's 2D world point. The
 * time tests read the frame delta for each type and the tween time scale.
 */
using System.Collections.Generic;
using app.manager;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class TouchTests : SceneTest {
    readonly TouchEventHandler handler = new GameObject("Manager").AddComponent<TouchEventHandler>();
    readonly List<string> events = new List<string>();

    public TouchTests() {
        handler.onBeginDrag += () => events.Add("begin " + handler.tapWorldPoint2D);
        handler.onDrag += () => events.Add("drag " + handler.tapWorldPoint2D);
        handler.onEndDrag += () => events.Add("end");
    }

    [Fact]
    public void aTouchInTheLowerLeftDragsUntilItLifts() {
        // The current and first landing positions are both (100, 300), which lies in the
        // lower-left start area.
        touch((100, 300, 100, 300));
        handler.isMask = true;
        Engine.RunFrame(Frame30);
        Assert.True(handler.IsDragging);
        // Setting isMask before the frame does not stop the drag, and after the frame isMask is
        // false again.
        Assert.False(handler.isMask);
        touch((300, 400, 100, 300));
        Engine.RunFrame(Frame30);
        touch();
        Engine.RunFrame(Frame30);
        Assert.Equal(new[] { "begin (100.0, 300.0)", "drag (300.0, 400.0)", "end" }, events);
        Assert.False(handler.IsDragging);
        handler.clear();
        // clear raises end even though no drag is in progress, which adds a fourth entry.
        Assert.Equal("end", events[3]);
    }

    [Fact]
    public void onlyATouchInTheLowerLeftBeginsADrag() {
        touch((540, 300, 540, 300));
        Engine.RunFrame(Frame30);
        touch((100, 1152, 100, 1152));
        Engine.RunFrame(Frame30);
        Assert.Empty(events);
        // A second finger in the lower left begins the drag even when the first finger is
        // elsewhere.
        touch((100, 1152, 100, 1152), (100, 300, 100, 300));
        Engine.RunFrame(Frame30);
        Assert.Equal(new[] { "begin (100.0, 300.0)" }, events);
    }

    [Fact]
    public void aDragFollowsItsFingerFarFromWhereItLandedAndEndsOnAJumpOfMoreThanAThirdOfTheWidth() {
        // Each step moves 200 while the landing point stays at (100, 300). The final jump of 361
        // is more than a third of the 1080 width (360), so it ends the drag.
        foreach (var x in new[] { 100, 300, 500, 700, 1061 }) {
            touch((x, 300, 100, 300));
            Engine.RunFrame(Frame30);
        }
        Assert.Equal(new[] { "begin (100.0, 300.0)", "drag (300.0, 300.0)", "drag (500.0, 300.0)", "drag (700.0, 300.0)", "end" }, events);
    }

    [Fact]
    public void clearingADragEndsItOnce() {
        touch((100, 300, 100, 300));
        Engine.RunFrame(Frame30);
        handler.clear();
        Assert.False(handler.IsDragging);
        touch();
        Engine.RunFrame(Frame30);
        // Lifting the finger after clear adds no second end.
        Assert.Equal(new[] { "begin (100.0, 300.0)", "end" }, events);
    }
}

public class DeltaTimeTests : SceneTest {
    public DeltaTimeTests() {
        new GameObject("Manager").AddComponent<DeltaTimeController>();
    }

    [Fact]
    public void aThirtiethOfASecondIsTwoFramesAtSixtyFps() {
        Engine.RunFrame(Frame30);
        // At a 60 fps base, a 1/30 s frame is 2 units, and the tween time scale is set to 60.
        Assert.Equal(2f, DeltaTimeController.getDeltaTime(DeltaTimeController.Type.Player), 4);
        Assert.Equal(60f, DOTween.timeScale);
    }

    [Fact]
    public void aRateScalesTheDeltaUntilItsTimerRunsOut() {
        DeltaTimeController.setDeltaRate(DeltaTimeController.Type.Game, 0.5f, 4);
        var deltas = new List<float>();
        var timeScales = new List<float>();
        for (int i = 0; i < 4; i++) {
            Engine.RunFrame(Frame30);
            deltas.Add(DeltaTimeController.getDeltaTime(DeltaTimeController.Type.Game));
            timeScales.Add(DOTween.timeScale);
        }
        // A rate of 0.5 halves two frames from 2 to 1, which is 4 units of 2-unit frames. The
        // tween time scale lags one frame behind and returns to 60 only on the fourth frame.
        Assert.Equal(new[] { 1f, 1f, 2f, 2f }, deltas.ConvertAll(d => (float)System.Math.Round(d, 4)));
        Assert.Equal(new[] { 30f, 30f, 30f, 60f }, timeScales);
        // Only the Game type was scaled: Default still reads 2, and Game's rate is back to 1.
        Assert.Equal(2f, DeltaTimeController.getDeltaTime(DeltaTimeController.Type.Default), 4);
        Assert.Equal(1f, DeltaTimeController.getDeltaRate(DeltaTimeController.Type.Game));
    }
}
