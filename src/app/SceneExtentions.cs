/*
 * Looks up a GameObject in a scene by a slash-separated name path, starting from the root objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace app {
	public static class SceneExtentions {
		/// <summary>
		/// A segment that matches nothing leaves the search level unchanged, so the result is the
		/// match for the last segment, or null.
		/// </summary>
		public static GameObject findGameObject(this Scene scene, string path) {
			string[] paths = path.Split('/');
			var objects = scene.GetRootGameObjects();
			GameObject obj = null;
			foreach(var p in paths) {
				obj = SceneExtentions.findGameObject(objects, p);
				if(obj != null) {
					objects = obj.getChildren();
				}
			}
			return obj;
		}

		private static GameObject findGameObject(GameObject[] objects, string name) {
			if(objects == null) {
				return null;
			}

			foreach(var o in objects) {
				if(o.name == name) {
					return o;
				}
			}
			return null;
		}
	}
}
