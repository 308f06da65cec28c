namespace app.manager {
	public partial class DeltaTimeController {
		/// <summary>
		/// The last frame's delta for the type in 60 FPS frames, scaled by its rate.
		/// </summary>
		public static float getDeltaTime(Type type) {
			return Instance.workrate[(int)type].delta;
		}

		public static float getDeltaRate(Type type) {
			return Instance.workrate[(int)type].rate;
		}

		/// <summary>
		/// Scales the type's delta by rate for timer frames (60 FPS); then Update puts the rate
		/// back to 1.
		/// </summary>
		public static void setDeltaRate(Type type, float rate, float timer) {
			var w = Instance.workrate[(int)type];
			w.rate = rate;
			w.timer = timer;
		}
	}
}
