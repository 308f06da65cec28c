/*
 * Circle and capsule shapes for 2D overlap tests, comparing squared distances with the squared sum
 * of radii so no square root is taken and touching counts as overlap. A capsule distance comes
 * from Math.getSqDistancePoint2Segment over its p0-p1 segment.
 */
using UnityEngine;
using System;
using UnityEngine.Serialization;

namespace app {
[Serializable]
public struct Sphere2D {
	[SerializeField]
	public Vector2 position;
	[SerializeField]
	public float radius;
	public bool intersect(Sphere2D s){
		return s.position.lengthSq (position) <= (s.radius + radius).sq ();
	}
}
[Serializable]
public struct Capsule2D {
	[SerializeField]
	public Vector2 p0;
	[SerializeField]
	public Vector2 p1;
	[SerializeField]
	public float radius;
	[SerializeField]
	public bool isSphere;
	public Capsule2D(Vector2 _p0,Vector2 _p1,float _radius,bool _isSphere){
		p0 = _p0;
		p1 = _p1;
		radius = _radius;
		isSphere = _isSphere;
	}
	public bool intersect(Sphere2D s){
		if (isSphere) {
			return s.position.lengthSq (p0) <= (s.radius + radius).sq ();
		} else {
			return Math.getSqDistancePoint2Segment (s.position, p0, p1) <= (s.radius + radius).sq ();
		}
	}
	public bool intersect(Vector3 p,float rad){
		if (isSphere) {
			return p.lengthSq (p0) <= (rad + radius).sq ();
		} else {
			return Math.getSqDistancePoint2Segment (p, p0, p1) <= (rad + radius).sq ();
		}
	}
	/// <summary>
	/// The other capsule is treated as a circle at its p0 with its radius, whatever its own p1.
	/// </summary>
	public bool intersectSphere(Capsule2D s){
		if (isSphere) {
			return s.p0.lengthSq (p0) <= (s.radius + radius).sq ();
		} else {
			return Math.getSqDistancePoint2Segment (s.p0, p0, p1) <= (s.radius + radius).sq ();
		}
	}
	/// <summary>
	/// Rotates both endpoints in place about the origin by angle radians, counter-clockwise.
	/// </summary>
	public void rotate(float angle){
		float cos = angle.cos ();
		float sin = angle.sin ();
		float tmp = p0.x;
		p0.x = tmp * cos - p0.y * sin;
		p0.y = tmp * sin + p0.y * cos;
		tmp = p1.x;
		p1.x = tmp * cos - p1.y * sin;
		p1.y = tmp * sin + p1.y * cos;
	}
}
}
