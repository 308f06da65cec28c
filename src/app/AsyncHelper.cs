/*
 * Reports if a GameObject is non-null and active in the hierarchy.
 */
using DG.Tweening;
using UniRx.Async;
using UnityEngine;

namespace app {
public static class AsyncHelper
{
	public static bool isExecutable(GameObject g) {
		if (g == null) {
			return false;
		}
		if (!g.activeInHierarchy) {
			return false;
		}
		return true;
	}
}
}
