using UnityEngine;

namespace app.math {
	public static class Utility {
		/// <summary>
		/// Xを加算したVector3を返す
		/// </summary>
		/// <returns>Xを加算したVector3</returns>
		/// <param name="original">Original.</param>
		/// <param name="x">The x coordinate.</param>
		public static Vector3 addX(Vector3 original, float x) {
			original.x += x;
			return original;
		}

		public static Vector3 setX(Vector3 original, float x) {
			original.x = x;
			return original;
		}

		public static float cross(Vector2 v0, Vector2 v1) {
			return v0.x*v1.y - v0.y*v1.x;
		}

		/// <summary>
		/// True if a circle of radiusC moving from pos_old to pos_new touches a circle of radiusS
		/// at pos, using X and Y only.
		/// </summary>
		public static bool passXY(Vector3 pos, float radiusS, Vector3 pos_old, Vector3 pos_new, float radiusC) {
			var radiusSum = radiusS+radiusC;	
			var radiusSumSq = radiusSum.sq();	
			if(pos.lengthXYSq(pos_old) <= radiusSumSq)	{
				return true;
			}
			if(pos.lengthXYSq(pos_new) <= radiusSumSq)	{
				return true;
			}	

			var v0 = new Vector2(pos.x - pos_old.x, pos.y - pos_old.y);
			var v1 = new Vector2(pos_new.x - pos_old.x, pos_new.y - pos_old.y);
			// pos must lie within 90° of the move direction as seen from both ends, so that it faces
			// the move itself; otherwise the result is false.
			if(Vector2.Dot(v0.normalized, v1.normalized) < 0f) {
				return false;
			}

			var v3 = new Vector2(pos.x - pos_new.x, pos.y - pos_new.y);
			if(Vector2.Dot(v3.normalized,-v1.normalized) < 0f) {
				return false;
			}

			// |cross|/length is the distance from pos to the move line. For example, a move of
			// (4,0) with offset (2,1) gives 4/4 = 1.
			var c = cross(v1,v0).abs();
			var moveLength = v1.magnitude;
			// A zero-length move returns false here, since both endpoints were already tested.
			if(moveLength <= Mathf.Epsilon)	{
				return false;
			}
			if(c/moveLength <= radiusSum) {
				return true;
			}
			return false;
		}
	}
}
