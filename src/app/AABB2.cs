/*
 * Axis-aligned 2D box whose Test checks if a point lies inside, edges included; Vector3 overload
 * ignores z.
 */
using UnityEngine;
namespace app {
public struct AABB2 {
	public Vector2 Min;
	public Vector2 Max;

	public bool Test(Vector2 position){
		return Min.x <= position.x && Max.x >= position.x &&  Min.y <= position.y && Max.y >= position.y;
	}
	public bool Test(Vector3 position){
		return Min.x <= position.x && Max.x >= position.x &&  Min.y <= position.y && Max.y >= position.y;
	}
}
}
