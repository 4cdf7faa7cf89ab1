// Replacement for IndependentModules' Easing: curves mapping progress 0..1 to 0..1, passed as EasingFunction.
using System;

namespace net.talvira.cs.game.IndependentModules
{
	public delegate float EasingFunction(float t);

	public static class Easing
	{
		public static float Linear(float t) { return t; }
		public static float QuadraticIn(float t) { return t * t; }
		public static float QuadraticOut(float t) { return t * (2f - t); }
		public static float QuadraticInOut(float t) { return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t); }
		public static float QuinticIn(float t) { return t * t * t * t * t; }
		public static float ExponentialIn(float t) { return Exp(t, 10f); }
		public static float Exponential2In(float t) { return Exp(t, 5f); }
		public static float Exponential2Out(float t) { return 1f - Exp(1f - t, 5f); }

		public static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}

		// Exponential curve through (0,0) and (1,1); k sets its steepness.
		static float Exp(float t, float k) { return (MathF.Pow(2f, k * t) - 1f) / (MathF.Pow(2f, k) - 1f); }
	}
}
