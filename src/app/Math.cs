/*
 * Angle constants and curve helpers, chiefly the squared distance from a point to a segment used
 * by the capsule tests.
 */
using UnityEngine;
namespace app {
public static class Math {
	public const float PI2 = Mathf.PI*2;
	public const float PIDIV2 = Mathf.PI/2;
	public const float PIDIV4 = Mathf.PI/4;
	public const float PIDIV8 = Mathf.PI/8;
	//点と線分の距離
	public static float getSqDistancePoint2Segment(Vector2 pos,Vector2 seg0,Vector2 seg1){
		Vector2 vec1 = seg1 - seg0;
		Vector2 vec2 = pos - seg0;
		//vLine上に垂線の足がない時、seg0との距離
		if (FloatExtensions.dot(vec1,vec2) < Mathf.Epsilon) {
			return vec2.sqrMagnitude;
		}
		//vLine上に垂線の足がない時、seg1との距離
		vec2 = seg1 - pos;
		if (FloatExtensions.dot(vec1,vec2) < Mathf.Epsilon) {
			return vec2.sqrMagnitude;
		}
		//垂線距離
		float s = vec1.y * (seg0.x-pos.x) - vec1.x * (seg0.y-pos.y);
		return (s * s) / vec1.sqrMagnitude;
	}
	public static Vector3 lerpSin(Vector3 p0,Vector3 p1,float rate){
		return Vector3.Lerp (p0, p1, EasingLerps.EasingLerp (EasingLerps.EasingLerpsType.Sine, EasingLerps.EasingInOutType.EaseInOut, rate, 0, 1, 1));
	}
	public static float easeSin(float rate){
		return EasingLerps.EasingLerp (EasingLerps.EasingLerpsType.Sine, EasingLerps.EasingInOutType.EaseInOut, rate, 0, 1, 1);
	}
}
}
