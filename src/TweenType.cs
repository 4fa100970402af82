/*
 * Tween operations, with To setting absolute targets and By applying relative offsets.
 */
using UnityEngine;

public enum TweenType
{
    MoveTo,
    RotateTo,
    ScaleTo,
    MoveBy,
    RotateBy,
    ScaleBy,
}
