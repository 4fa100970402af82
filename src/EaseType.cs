/*
 * Easing curves: Linear, then In, Out and InOut forms of each curve family.
 */
using UnityEngine;

public enum EaseType
{
    Linear,
    InQuad,
    OutQuad,
    InOutQuad,
    InCubic,
    OutCubic,
    InOutCubic,
    InQuart,
    OutQuart,
    InOutQuart,
    InQuint,
    OutQuint,
    InOutQuint,
    InSine,
    OutSine,
    InOutSine,
    InExpo,
    OutExpo,
    InOutExpo,
    InCirc,
    OutCirc,
    InOutCirc,
	/// <summary>
	/// Suu comes last, so its value equals the number of members before it.
	/// </summary>
	Suu
}
