/*
 * Maps a progress value t, meant to run from 0 to 1, to an eased value, using the In, Out and
 * InOut shapes of the quad, cubic, quart, quint, sine, expo and circ families. Ease picks a
 * function by using the EaseType integer value as an index into the table.
 */
using UnityEngine;

// -----------------------------------------------------------------------
// Easing関数
public static class Easing
{
	// Easing関数
	private static System.Func<float, float>[] s_EaseFunc = new System.Func<float, float>[]
	{
		Linear,							// Linear,					

		InQuad,							// 以下、Quad系。
		OutQuad,
		InOutQuad,

		InCubic,						// 以下、Cubic系。
		OutCubic,
		InOutCubic,

		InQuart,						// 以下、Quart系。
		OutQuart,
		InOutQuart,

		InQuint,						// 以下、Quint系。
		OutQuint,
		InOutQuint,

		InSine,							// 以下、Sine系。
		OutSine,
		InOutSine,

		InExpo,							// 以下、Expo系。
		OutExpo,
		InOutExpo,

		InCirc,							// 以下、Circ系。
		OutCirc,
		InOutCirc,
	};

	// -----------------------------------------------------------------------
	public static float Ease(EaseType easeType, float t)
	{
		// The table order must match the EaseType order: Linear at 0, then In, Out and InOut for
		// each family, 22 entries in all.
		return s_EaseFunc[(int)easeType](t);
	}

	// -----------------------------------------------------------------------
	// Linear
	public static float Linear(float t)
	{
		return t;
	}

	// -----------------------------------------------------------------------
	// Quad
	public static float InQuad(float t)
	{
		return t * t;
	}

	public static float OutQuad(float t)
	{
		// This equals 2t - t*t, so t = 0.5 gives 0.75.
		return -t * (t - 2);
	}

	public static float InOutQuad(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return t * t / 2;
		}

		t--;

		// The second half mirrors the first: t = 0.75 becomes 1.5 and then 0.5, giving -(0.5 *
		// -1.5 - 1) / 2 = 0.875.
		return -(t * (t - 2) - 1) / 2;
	}

	// -----------------------------------------------------------------------
	// Cubic
	public static float InCubic(float t)
	{
		return t * t * t;
	}

	public static float OutCubic(float t)
	{
		t--;

		// Shifting t to t - 1 mirrors InCubic, so t = 0.5 gives -0.125 + 1 = 0.875.
		return t * t * t + 1;
	}

	public static float InOutCubic(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return t * t * t / 2;
		}

		t -= 2;

		// For t = 0.75, t becomes 1.5 and then -0.5, giving (-0.125 + 2) / 2 = 0.9375.
		return (t * t * t + 2) / 2;
	}

	// -----------------------------------------------------------------------
	// Quart
	public static float InQuart(float t)
	{
		return t * t * t * t;
	}

	public static float OutQuart(float t)
	{
		t--;

		return -(t * t * t * t - 1);
	}

	public static float InOutQuart(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return t * t * t * t / 2;
		}

		t -= 2;
		return -(t * t * t * t - 2) / 2;
	}

	// -----------------------------------------------------------------------
	// Quint
	public static float InQuint(float t)
	{
		return t * t * t * t * t;
	}

	public static float OutQuint(float t)
	{
		t--;

		return t * t * t * t * t + 1;
	}

	public static float InOutQuint(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return t * t * t * t * t / 2;
		}

		t -= 2;

		return (t * t * t * t * t + 2) / 2;
	}

	// -----------------------------------------------------------------------
	// Sine
	public static float InSine(float t)
	{
		return (-Mathf.Cos(t * Mathf.PI / 2) + 1);
	}

	public static float OutSine(float t)
	{
		return Mathf.Sin(t * Mathf.PI / 2);
	}

	public static float InOutSine(float t)
	{
		return -(Mathf.Cos(t * Mathf.PI) - 1) / 2;
	}

	// -----------------------------------------------------------------------
	// Expo
	public static float InExpo(float t)
	{
		// The result never reaches 0 exactly: t = 0 gives 2 to the power -10, about 0.001.
		return Mathf.Pow(2, 10 * (t - 1));
	}

	public static float OutExpo(float t)
	{
		// Likewise, t = 1 gives about 0.999 rather than 1.
		return -Mathf.Pow(2, -10 * t) + 1;
	}

	public static float InOutExpo(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return Mathf.Pow(2, 10 * (t - 1)) / 2;
		}

		t--;

		return (-Mathf.Pow(2, -10 * t) + 2) / 2;
	}

	// -----------------------------------------------------------------------
	// Circ
	public static float InCirc(float t)
	{
		// This is only defined for t from -1 to 1; beyond that range the square root argument is
		// negative.
		return -(Mathf.Sqrt(1 - t * t) - 1);
	}

	public static float OutCirc(float t)
	{
		t--;

		return Mathf.Sqrt(1 - t * t);
	}

	public static float InOutCirc(float t)
	{
		t *= 2;

		if (t < 1)
		{
			return -(Mathf.Sqrt(1 - t * t) - 1) / 2;
		}

		t -= 2;

		return (Mathf.Sqrt(1 - t * t) + 1) / 2;
	}
}
