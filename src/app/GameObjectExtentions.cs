/*
 * Helpers on GameObject for reading, filtering, finding and destroying child objects. getChild
 * searches depth-first by name, and isAlive defers to AsyncHelper.isExecutable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace app {
public static class GameObjectExtentions {
	public static GameObject[] getChildren(this GameObject g){
		GameObject[] ret = new GameObject[g.transform.childCount];
		for (int i = 0; i < ret.Length; i++) {
			ret [i] = g.transform.GetChild(i).gameObject;
		}
		return ret;
	}
	public static void destroyChildren(this GameObject g){
		// Destroy takes effect at the end of the frame, so childCount and the indices stay fixed
		// during the loop and every child gets scheduled.
		for (int i = 0; i < g.transform.childCount; i++) {
			GameObject.Destroy (g.transform.GetChild(i).gameObject);
		}
	}
	public static List<GameObject> getChildrenList<T>(this GameObject g,bool sameComponent=false) where T: Component {
		List<GameObject> ret = new List<GameObject> ();
		for (int i = 0; i < g.transform.childCount; i++) {
			GameObject _g= g.transform.GetChild (i).gameObject;
			// With sameComponent, only children whose T component is exactly of type T count;
			// subclasses of T are skipped.
			if (sameComponent) {
				T _c = _g.GetComponent<T> ();
				if (_c != null) {
					if(_c.GetType()==typeof(T)){
						ret.Add (_g);
					}
				}
			} else {
				if (_g.GetComponent<T> ()) {
					ret.Add (_g);
				}
			}
		}
		return ret;
	}
	public static GameObject[] getChildren<T>(this GameObject g) where T: Component {
		return g.getChildrenList<T> ()?.ToArray();
	}
	public static GameObject getChild(this GameObject g,string name){
		if (g == null) {
			return null;
		}
		GameObject[] c = g.getChildren ();
		if (c == null) {
			return null;
		}
		// Each child's name is checked before descending into it, so the first match in
		// depth-first order wins.
		foreach (var i in c) {
			if (i.name == name) {
				return i;
			}
			GameObject _g = i.getChild (name);
			if (_g != null) {
				return _g;
			}
		}
		return null;
	}
	public static void setParent(this GameObject g,GameObject parent){
		// A null parent leaves the current parent unchanged.
		if (parent == null) {
			return;
		}
		g.transform.parent = parent.transform;
	}
	public static bool isAlive(this GameObject g){
		return AsyncHelper.isExecutable (g);
	}
}
}
