// Stand-in for DOTween (DG.Tweening): the global time scale and tweens whose Complete() fires
// onComplete. Nothing is animated.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        public static float timeScale { get; set; } = 1;
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        private bool completed;

        /// <summary>Sends the tween to its end and fires onComplete, once.</summary>
        public void Complete()
        {
            if (completed) return;
            completed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }
}
