// Stand-in for the swipe-detection script (SwipeManager, SwipeAction, SwipeDirection, TouchCreator): not its
// code. SwipeManager reads Input.touches and raises onSwipe with one of eight directions, or onLongPress.
using System;
using UnityEngine;

/// <summary>
/// Each touch's Began sets the start; an Ended move of 50 or more raises onSwipe with the nearest
/// 45-degree direction; holding half a second within 50 raises onLongPress once.
/// </summary>
public enum SwipeDirection { None, Up, UpRight, Right, DownRight, Down, DownLeft, Left, UpLeft }

public class SwipeAction
{
    public SwipeDirection direction;
}

public class TouchCreator { }

public class SwipeManager : MonoBehaviour
{
    const float MinSwipeLength = 50f;
    const float LongPressTime = 0.5f;
    static readonly SwipeDirection[] Sectors = { SwipeDirection.Right, SwipeDirection.UpRight, SwipeDirection.Up, SwipeDirection.UpLeft, SwipeDirection.Left, SwipeDirection.DownLeft, SwipeDirection.Down, SwipeDirection.DownRight };

    public event Action<SwipeAction> onSwipe;
    public event Action<SwipeAction> onLongPress;
    Vector2 start;
    float held;
    bool pressed;

    void Update()
    {
        foreach (var touch in Input.touches)
        {
            var moved = touch.position - start;
            if (touch.phase == TouchPhase.Began)
            {
                start = touch.position;
                held = 0f;
                pressed = false;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (moved.magnitude >= MinSwipeLength)
                {
                    double angle = Math.Atan2(moved.y, moved.x) * 180.0 / Math.PI;
                    int sector = ((int)Math.Round(angle / 45.0) + 8) % 8;
                    onSwipe?.Invoke(new SwipeAction { direction = Sectors[sector] });
                }
            }
            else if ((held += Time.deltaTime) >= LongPressTime && !pressed && moved.magnitude < MinSwipeLength)
            {
                pressed = true;
                onLongPress?.Invoke(new SwipeAction { direction = SwipeDirection.None });
            }
        }
    }
}
