/*
 * Shared tolerances; EpsilonSQ is roughly Epsilon squared, for squared-length comparisons.
 */
using UnityEngine;

namespace app.math {

	public class Math {
		public const float Epsilon = 0.001f;
		public const float EpsilonSQ = 0.0000010000001f;
	}
}
