using UnityEngine;

namespace app {
	public abstract class Singleton<S>:MonoBehaviour where S:MonoBehaviour {
		public static S Instance {get;protected set;}
		protected virtual void Awake() {
			// The first instance to wake is kept; later ones leave Instance unchanged.
			if(Instance == null) {
				Instance = this as S;
			}
		}

		private void OnDestroy() {
			// Only the registered instance clears Instance; a destroyed duplicate leaves it.
			if(Instance == this) {
				Instance = null;
			}
		}
	}
}
