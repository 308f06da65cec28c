/*
 * Keeps one WorkRate per Type, each scaling a frame delta measured in 60-FPS frames, and resets a
 * rate to 1 once its timer runs out.
 */
using UnityEngine;
using DG.Tweening;

namespace app.manager {
	public partial class DeltaTimeController:Singleton<DeltaTimeController> {
		public const float BaseFPS = 60.0f;
		private WorkRate[] workrate {get;set;}
		public enum Type {
			Default = 0,
			Player,
			Game,
			Max
		}

		protected override void Awake() {
			base.Awake();
			this.workrate = new WorkRate[(int)Type.Max];
			for(int i = 0;i<workrate.Length;i++) {
				workrate[i] = new WorkRate();
				workrate[i].rate = 1.0f;
			}
		}

		/// <summary>
		/// Update the specified delta time for this scene(60FPS)
		/// </summary>
		private void Update () {
			// base_delta counts elapsed 60-FPS frames: at 30 FPS, deltaTime ≈ 0.033 gives 2.0.
			var base_delta = (BaseFPS * Time.deltaTime);
			DOTween.timeScale = getDeltaRate(Type.Game)*BaseFPS;
			foreach(var w in this.workrate) {
				// timer falls by base_delta each frame, so a timer of 60 lasts about one second.
				if(w.timer>0.0f) {
					w.delta = w.rate * base_delta;
					w.timer -= base_delta;
				} else {
					w.rate = 1.0f;
					w.delta = base_delta;
				}
			}
		}

		private class WorkRate {
			public float delta {get;set;}
			public float rate {get;set;}
			public float timer {get;set;}
		}
	}
}
