/*
 * Vector helpers that mostly work on the XY plane: squared and plain XY distances that ignore z,
 * per-component rounding or mapping, and rotation about the z axis. Mixed Vector2 and Vector3
 * overloads of lengthSq let callers compare positions without converting.
 */
using UnityEngine;
using System;
namespace app {
public static class Vector3Extensions {
	public static float lengthXY(this Vector3 v0,Vector3 v1){
		return Mathf.Sqrt (v0.lengthXYSq (v1));
	}
	public static float lengthX(this Vector3 v0,Vector3 v1){
		return (v0.x - v1.x).abs ();
	}
	public static float lengthXYSq(this Vector3 v0,Vector3 v1){
		return (v0.x - v1.x).sq () + (v0.y - v1.y).sq ();
	}
	public static Vector2 getVector2XY(this Vector3 v){
		return new Vector2 (v.x, v.y);
	}
	public static float lengthSq(this Vector2 v0,Vector2 v1){
		float x = v0.x - v1.x;
		float y = v0.y - v1.y;
		return x * x + y * y;
	}
	public static float lengthSq(this Vector3 v0,Vector2 v1){
		float x = v0.x - v1.x;
		float y = v0.y - v1.y;
		return x * x + y * y;
	}
	public static float lengthSq(this Vector2 v0,Vector3 v1){
		float x = v0.x - v1.x;
		float y = v0.y - v1.y;
		return x * x + y * y;
	}
	public static float length(this Vector2 v0,Vector2 v1){
		return v0.lengthSq (v1).sqrt ();
	}
	public static Vector3 xyz(this Vector4 v){
		return new Vector3 (v.x,v.y,v.z);
	}
	public static Vector3 round(this Vector3 v){
		// Mathf.Round per component; roundH instead snaps each component to whole or half steps
		// via roundHalf.
		return new Vector3 (v.x.round (), v.y.round (), v.z.round ());
	}
	public static Vector3 roundH(this Vector3 v){
		return new Vector3 (v.x.roundHalf (), v.y.roundHalf (), v.z.roundHalf ());
	}
	public static Vector3 convert(this Vector3 v,Func<float,float> f){
		return new Vector3 (f(v.x),f(v.y),f(v.z));
	}
	public static float radZ(this Vector3 v){
		// Angle in radians of the XY part, from -PI to PI.
		return Mathf.Atan2 (v.y, v.x);
	}
	public static Vector3 rotateZ(this Vector3 v, float rad){
		float sin = rad.sin ();
		float cos = rad.cos ();
		// Rotates counter-clockwise in the XY plane; z in the result is always 0, whatever the
		// input.
		return new Vector3 (v.x * cos - v.y * sin, v.x * sin + v.y * cos,0f);
	}
}
}
