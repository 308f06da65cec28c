/*
 * Extension helpers for floats and vectors: thin Mathf wrappers, squared XY lengths that ignore z,
 * and angle helpers working in radians. normalizeRad wraps into [-PI, PI], and angleDiff and
 * angleTowards build on it so turning always takes the shorter way around.
 */
using UnityEngine;

namespace app {
/// <summary>
/// 第一アセンブリ
/// なんらかの依存関係があるモノを入れる
/// </summary>
public static class FloatExtensions {
	public static float sq(this float f){
		return f * f;
	}
	public static float sqrt(this float f){
		return Mathf.Sqrt (f);
	}
	public static float magnitudeXY(this Vector3 v){
		return (v.x.sq () + v.y.sq ()).sqrt ();
	}
	public static float magnitudeXYSQ(this Vector3 v){
		return v.x.sq () + v.y.sq ();
	}
	public static float magnitudeXYSQ(this Vector3 v,Vector3 target){
		return (v.x-target.x).sq () + (v.y-target.y).sq ();
	}
	/// <summary>
	/// Calls EasingLerps.EasingLerp with the Sine curve and fixed arguments 0, 1, 1.
	/// </summary>
	public static float easing(this float x, EasingLerps.EasingInOutType type){
		return EasingLerps.EasingLerp(EasingLerps.EasingLerpsType.Sine, type,x,0.0f,1.0f,1.0f);
	}
	public static float sin(this float f){
		return Mathf.Sin (f);
	}
	public static float cos(this float f){
		return Mathf.Cos (f);
	}
	public static float tan(this float f){
		return Mathf.Tan (f);
	}
	public static float deg(this float f){
		return Mathf.Rad2Deg * f;
	}
	public static float rad(this float f){
		return Mathf.Deg2Rad * f;
	}
	public static float abs(this float f){
		return Mathf.Abs(f);
	}
	public static float pow(this float f,float x){
		return Mathf.Pow (f,x);
	}
	public static float pi(this float f){
		return Mathf.PI * f;
	}
	public static float pi2(this float f){
		return (Mathf.PI*2) * f;
	}
	public static float clamp(this float f,float min,float max){
		return Mathf.Clamp (f, min, max);
	}
	public static float max(this float f,float max){
		return Mathf.Max (f, max);
	}
	public static float min(this float f,float min){
		return Mathf.Min (f, min);
	}
	public static float round(this float f){
		return Mathf.Round (f);
	}
	/// <summary>
	/// 0,0.5,1.0だけに変換する関数
	/// </summary>
	public static float roundHalf(this float f){
		// The int cast truncates toward zero, so the fraction keeps the sign: 2.6 gives 2 + 0.5 =
		// 2.5, while -1.8 gives -1 + (-1) = -2.
		float ret = (int)f;
		float t = f - ret;
		if (t > 0.75f) {
			t = 1f;
		} else if (t < -0.75f) {
			t = -1f;
		} else if (t > 0.25f) {
			t = 0.5f;
		} else if (t < -0.25f) {
			t = -0.5f;
		} else {
			t = 0f;
		}
		return ret + t;
	}
	public static float atan2(this Vector3 v){
		return Mathf.Atan2 (v.y, v.x);
	}
	public static float atan2(this Vector2 v){
		return Mathf.Atan2 (v.y, v.x);
	}
	public static float dot(this Vector3 v,Vector3 v2){
		return Vector3.Dot (v, v2);
	}
	public static float dot(this Vector2 v,Vector2 v2){
		return Vector2.Dot (v, v2);
	}
	//角度を変える
	public static float angleTowards(this float x,float y,float speed){
		// Steps x by at most speed toward y: x = 3.0, y = -3.0 gives a diff of about 0.28, so x
		// grows and wraps past PI instead of turning through zero.
		float _diff = angleDiff (x, y);
		return (_diff.abs () <= speed) ? y :
		(_diff < 0) ?
			(x - speed).normalizeRad () :
		(x + speed).normalizeRad ();
	}
	//y-x
	public static float angleDiff(this float x,float y){
		// Wrapped into [-PI, PI], so the sign tells which way is shorter.
		return (y.normalizeRad() - x.normalizeRad ()).normalizeRad ();
	}
	public static float normalize(this float f){
		if (f == 0) {
			return 0;
		} else if (f > 0) {
			return 1;
		} else {
			return -1;
		}
	}
	/// <summary>
	/// -PI~PIの範囲で正規化する
	/// </summary>
	public static float normalizeRad(this float f){
		// Loops until in range, so a large value takes one pass per full turn.
		while (f > Mathf.PI) {
			f -= Mathf.PI * 2;
		}
		while (f < -Mathf.PI) {
			f += Mathf.PI * 2;
		}
		return f;
	}
	/// <summary>
	/// 2PI~0で正規化する
	/// </summary>
	public static float ciculerRad(this float f){
		while (f > Mathf.PI*2) {
			f -= Mathf.PI*2;
		}
		while (f < 0) {
			f +=  Mathf.PI*2;
		}
		return f;
	}
	//ただの比較演算子
	public static bool rangeRad(this float f,float min,float max){
		// Only f is normalized; min and max are compared as given, so a range with min above max
		// never matches.
		float v = f.normalizeRad ();
		return v >= min && v <= max;
	}
	public static void setXY(this Transform t,Vector3 v){
		Vector3 temp = t.position;
		temp.x = v.x;
		temp.y = v.y;
		t.position = temp;
	}
}
}
