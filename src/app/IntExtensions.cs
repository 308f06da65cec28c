/*
 * Integer helpers: min, max, clamp and abs through Mathf, plus bit tests and bit setting on single
 * bit positions.
 */
using UnityEngine;

namespace app {
/// <summary>
/// 第一アセンブリ
/// なんらかの依存関係があるモノを入れる
/// </summary>
public static class IntExtensions  {
	public static int sq(this int i){
		return i * i;
	}
	//最大.
	public static int max(this int i,int j){
		return Mathf.Max (i,j);
	}
	public static uint max(this uint i,uint j){
		return i > j ? i : j;
	}
	public static int min(this int i,int j){
		return Mathf.Min (i,j);
	}
	/// <summary>
	/// b桁目のビットが経っていたらTrue
	/// </summary>
	public static bool bit(this int i,int b){
		// bit and bitEq give the same result, since only one bit is masked.
		return (i & (1 << b)) != 0;
	}
	public static bool bitEq(this int i,int b){
		return (i & (1 << b)) == (1 << b);
	}
	//2^iを返す関数
	//0 -> 1, 1 -> 2, 2 -> 4 と増える
	public static int shift(this int i){
		return 1 << i;
	}
	/// <summary>
	/// b桁目のビットを経たせる
	/// 本来のiは変化しない
	/// </summary>
	public static int bitOn(this int i,int b){
		// Returns a new value; e.g. 5.bitOn(1) is 7.
		return i | (0x01 << b);
	}
	public static int clamp(this int i,int min,int max){
		return Mathf.Clamp (i, min, max);
	}
	public static int abs(this int i){
		return Mathf.Abs (i);
	}
}
}
