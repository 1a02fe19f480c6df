/*
 * Easing curves that map t from 0 to 1 onto a start b and a change c. Tween turns a from and to
 * pair into that b and c. The Vector3 variants run a float curve on x, y and z separately, using
 * the same t.
 */
using System;

namespace Commons.Geom
{
	/// <summary>
	/// Penner's easing equations over a unit duration: t runs 0..1, b is the start value and c the
	/// change, so f(0) = b and f(1) = b + c.
	/// </summary>
	public static class Easing
	{
		public static float Tween(float from, float to, float t, Float.EaseFunction fn)
		{
			// For example, Tween(10, 20, 0.5f, EaseInQuad) passes c = 10 and returns 10 * 0.25 +
			// 10 = 12.5.
			return fn(t, from, to - from);
		}

		public static class Float
		{
			public delegate float EaseFunction(float t, float b, float c);

			public static float EaseNone(float t, float b, float c)
			{
				return c * t + b;
			}

			public static float EaseInQuad(float t, float b, float c)
			{
				return c * t * t + b;
			}

			public static float EaseOutQuint(float t, float b, float c)
			{
				// Shifting t to t - 1 runs the quintic from -1 to 0: t = 0 gives c * (-1 + 1) + b
				// = b, and t = 1 gives b + c.
				t -= 1;
				return c * (t * t * t * t * t + 1) + b;
			}

			public static float EaseOutExpo(float t, float b, float c)
			{
				// 2^(-10 * t) is still about 0.001 at t = 1, so without the guard the curve would
				// stop just short of b + c.
				return t >= 1 ? b + c : c * (1 - (float) Math.Pow(2, -10 * t)) + b;
			}

			public static float EaseOutBounce(float t, float b, float c)
			{
				// Four parabolas break at t ≈ 0.364, 0.727 and 0.909, and the later bounces peak
				// at 0.75, 0.9375 and 0.984375 of c. At t = 1 the last one gives 0.015625 +
				// 0.984375 = 1, so the result is b + c.
				if (t < 1 / 2.75f) return c * (7.5625f * t * t) + b;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return c * (7.5625f * t * t + 0.75f) + b; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return c * (7.5625f * t * t + 0.9375f) + b; }
				t -= 2.625f / 2.75f;
				return c * (7.5625f * t * t + 0.984375f) + b;
			}

			public static float EaseInBounce(float t, float b, float c)
			{
				// Mirrors EaseOutBounce in both time and value: t = 0 gives c - c + b = b, and t =
				// 1 gives c - 0 + b = b + c.
				return c - EaseOutBounce(1 - t, 0, c) + b;
			}
		}

		/// <summary>
		/// The same equations applied to each coordinate.
		/// </summary>
		public static class Vector3
		{
			public delegate UnityEngine.Vector3 EaseFunction(float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c);

			public static UnityEngine.Vector3 EaseNone(float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c)
			{
				return Each(Float.EaseNone, t, b, c);
			}

			public static UnityEngine.Vector3 EaseInQuad(float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c)
			{
				return Each(Float.EaseInQuad, t, b, c);
			}

			public static UnityEngine.Vector3 EaseOutExpo(float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c)
			{
				return Each(Float.EaseOutExpo, t, b, c);
			}

			public static UnityEngine.Vector3 EaseInBounce(float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c)
			{
				return Each(Float.EaseInBounce, t, b, c);
			}

			private static UnityEngine.Vector3 Each(Float.EaseFunction fn, float t, UnityEngine.Vector3 b, UnityEngine.Vector3 c)
			{
				return new UnityEngine.Vector3(fn(t, b.x, c.x), fn(t, b.y, c.y), fn(t, b.z, c.z));
			}
		}
	}
}
