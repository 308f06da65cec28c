// Stand-in for UniTask (UniRx.Async): an awaitable UniTask usable as an async return type, and
// DelayFrame, resumed by the engine stand-in's frame call. Continuations run on that call.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UniRx.Async
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        internal readonly Promise promise;
        internal UniTask(Promise promise) { this.promise = promise; }

        public Awaiter GetAwaiter() => new Awaiter(promise);

        /// <summary>Finishes on the frame call delayFrameCount frames from now.</summary>
        public static UniTask DelayFrame(int delayFrameCount)
        {
            var p = new Promise();
            UnityEngine.Engine.afterFrames(delayFrameCount, () => p.finish(null));
            return new UniTask(p);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Promise promise;
            internal Awaiter(Promise promise) { this.promise = promise; }
            public bool IsCompleted => promise == null || promise.done;
            public void GetResult() => promise?.error?.Throw();
            public void OnCompleted(Action continuation) => promise.then(continuation);
            public void UnsafeOnCompleted(Action continuation) => promise.then(continuation);
        }
    }

    internal sealed class Promise
    {
        internal bool done;
        internal ExceptionDispatchInfo error;
        Action continuation;
        internal Action runner;

        internal void then(Action next)
        {
            if (done) next();
            else continuation += next;
        }

        internal void finish(Exception e)
        {
            error = e == null ? null : ExceptionDispatchInfo.Capture(e);
            done = true;
            var next = continuation;
            continuation = null;
            next?.Invoke();
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        Promise promise;

        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { promise = new Promise() };
        public UniTask Task => new UniTask(promise);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => promise.finish(null);
        public void SetException(Exception exception) => promise.finish(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(resumer(ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(resumer(ref stateMachine));
        }

        /// <summary>Boxes the state machine on its first await; later awaits resume the same box.</summary>
        Action resumer<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            return promise.runner ??= ((IAsyncStateMachine)stateMachine).MoveNext;
        }
    }
}
