/*
 * Tracks one drag gesture from the touch screen each frame and reports its start, movement and end
 * through three events. Update asks GetTapWorldPoint for a touch. While idle, it accepts only a
 * touch in the lower-left start zone. While dragging, it accepts only a touch near the last
 * accepted point, which is stored in screen pixels as tapWorldPoint2D.
 */
using System;
using UnityEngine;

public class TouchEventHandler : app.Singleton<TouchEventHandler>
{
    /// <summary>
    /// Each event starts with an empty handler, so it can be raised without a null check.
    /// </summary>
    public event Action onDrag = () => { };
    public event Action onBeginDrag = () => { };
    public event Action onEndDrag = () => { };

    private bool _isDragging = false;
    public bool IsDragging
    {
        get
        {
            return _isDragging;
        }
    }

    private Vector2 _beforeTapWorldPoint2D = new Vector2();
    public Vector2 tapWorldPoint2D
    {
        get
        {
            return _beforeTapWorldPoint2D;
        }
    }

    public bool isMask { get; set; }

    /// <summary>
    /// Raises onEndDrag even when no drag was in progress.
    /// </summary>
    public void clear()
    {
        _isDragging = false;
        onEndDrag();
    }
    private void Update()
    {
        if (GetTapWorldPoint(!_isDragging))
        {
            if (_isDragging)
            {
                onDrag();
            }
            else
            {
                _isDragging = true;
                onBeginDrag();
            }
        }
        else
        {
            if (_isDragging)
            {
                _isDragging = false;
                onEndDrag();
            }
        }
        // isMask is cleared at the end of every Update, so a true value lasts only until this
        // handler's next frame.
        isMask = false;
    }
    private bool GetTapWorldPoint(bool firstTouch)
    {
        if (Input.touchCount == 0) return false;

        var tapWorldPoint2D = (Vector2)Input.mousePosition;

        bool match = false;
        for (int k = 0; k < Input.touchCount; ++k)
        {
            var touch = Input.GetTouch(k);
            if (firstTouch)
            {
                // Start touches must lie left of half the screen width (integer division): width
                // 1080 gives x below 540, and below 60% of its height.
                if (touch.position.x >= Screen.width / 2 || touch.position.y >= Screen.height * 6 / 10) continue;
                {
                    tapWorldPoint2D = touch.position;
                    match = true;
                    break;
                }
            }
            else
            {
                // The touch must lie within a third of the width (360 at width 1080) of the last
                // point.
                var dist = (touch.position - _beforeTapWorldPoint2D).magnitude;
                if (dist > Screen.width / 3) continue;
                {
                    tapWorldPoint2D = touch.position;
                    match = true;
                    break;
                }
            }
        }
        if (!match) return false;
        _beforeTapWorldPoint2D = tapWorldPoint2D;
        return true;
    }
}
