// Stand-in for DOTween (DG.Tweening): the global time scale and tweens whose Complete() fires
// onComplete and then kills the tween, as DOTween's default auto-kill does, and whose Kill() stops
// them unfinished. Nothing is animated.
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
        private bool killed;

        /// <summary>Sends the tween to its end and fires onComplete, once, unless it was killed.</summary>
        public void Complete()
        {
            if (killed) return;
            completed = true;
            onComplete?.Invoke();
            killed = true;
        }

        public void Kill() => killed = true;

        public bool IsActive() => !killed;

        public bool IsComplete() => completed;
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }
}
