// Stand-in for Cysharp's UniTask (Cysharp.Threading.Tasks), which the NuGet registry here does not
// serve: awaitable tasks that resume on the stand-in frame loop (Engine.cs). async UniTask and
// UniTask<T> methods run on the loop's thread; Delay counts game time; Yield, WaitForFixedUpdate and
// WaitUntil resume on the chosen loop pass; an awaited IEnumerator is polled each frame. An exception
// that no one awaits is printed at the end of the frame.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Only two timings exist here; UniTask's PlayerLoopTiming also has Initialization,
    /// EarlyUpdate, PreUpdate, PreLateUpdate, PostLateUpdate and a Last variant of each.
    /// </summary>
    public enum PlayerLoopTiming
    {
        FixedUpdate,
        Update,
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly Promise promise;

        internal UniTask(Promise promise) => this.promise = promise;

        public static UniTask CompletedTask => default;

        public Awaiter GetAwaiter() => new Awaiter(promise);

        /// <summary>
        /// Unlike UniTask's Delay, this one has no ignoreTimeScale or cancellation token parameter.
        /// A second positional argument is therefore the timing, which in UniTask would be
        /// ignoreTimeScale.
        /// </summary>
        public static UniTask Delay(int millisecondsDelay, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
        {
            var end = Engine.now + millisecondsDelay / 1000.0 - 1e-6;
            return Wait(delayTiming, () => Engine.now >= end);
        }

        public static UniTask Yield(PlayerLoopTiming timing = PlayerLoopTiming.Update) => Wait(timing, null);

        public static UniTask WaitForFixedUpdate() => Yield(PlayerLoopTiming.FixedUpdate);

        /// <summary>
        /// As with Delay and Yield, no CancellationToken overload exists here, unlike in UniTask.
        /// </summary>
        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update) =>
            predicate() ? CompletedTask : Wait(timing, predicate);

        internal static UniTask Wait(PlayerLoopTiming timing, Func<bool> ready)
        {
            var p = new Promise();
            Engine.Wait(timing, ready, p.SetResult);
            return new UniTask(p);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly Promise promise;

            internal Awaiter(Promise promise) => this.promise = promise;

            public bool IsCompleted => promise == null || promise.IsCompleted;

            public void GetResult() => promise?.GetResult();

            public void OnCompleted(System.Action continuation) => promise.OnCompleted(continuation);

            public void UnsafeOnCompleted(System.Action continuation) => promise.OnCompleted(continuation);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        readonly Promise<T> promise;
        readonly T result;

        internal UniTask(Promise<T> promise, T result)
        {
            this.promise = promise;
            this.result = result;
        }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTask<T> task;

            internal Awaiter(UniTask<T> task) => this.task = task;

            public bool IsCompleted => task.promise == null || task.promise.IsCompleted;

            public T GetResult()
            {
                if (task.promise == null)
                {
                    return task.result;
                }
                task.promise.GetResult();
                return task.promise.result;
            }

            public void OnCompleted(System.Action continuation) => task.promise.OnCompleted(continuation);

            public void UnsafeOnCompleted(System.Action continuation) => task.promise.OnCompleted(continuation);
        }
    }

    /// <summary>Lets `await new WaitUntil(...)` work as in Unity: the enumerator is polled each frame.</summary>
    public static class EnumeratorAsyncExtensions
    {
        /// <summary>
        /// Current is never read: each frame only calls MoveNext until it returns false. A nested
        /// enumerator or other object the enumerator yields is therefore not waited on, unlike
        /// UniTask's coroutine awaiter. The first MoveNext runs at once when the await starts.
        /// </summary>
        public static UniTask.Awaiter GetAwaiter<T>(this T enumerator) where T : IEnumerator =>
            (enumerator.MoveNext() ? UniTask.Wait(PlayerLoopTiming.Update, () => !enumerator.MoveNext()) : UniTask.CompletedTask).GetAwaiter();
    }

    internal class Promise
    {
        System.Action continuation;
        ExceptionDispatchInfo error;
        bool observed;

        public bool IsCompleted { get; private set; }

        public void SetResult()
        {
            IsCompleted = true;
            var c = continuation;
            continuation = null;
            c?.Invoke();
        }

        /// <summary>An exception no one is waiting for is printed at the end of the frame unless it is
        /// awaited by then.</summary>
        public void SetException(Exception e)
        {
            error = ExceptionDispatchInfo.Capture(e);
            if (continuation == null)
            {
                Engine.Wait(PlayerLoopTiming.Update, null, () =>
                {
                    if (!observed)
                    {
                        Engine.unobserved.Add(e);
                    }
                });
            }
            SetResult();
        }

        public void OnCompleted(System.Action c)
        {
            observed = true;
            if (IsCompleted)
            {
                c();
            }
            else
            {
                continuation = c;
            }
        }

        public void GetResult()
        {
            observed = true;
            error?.Throw();
        }
    }

    internal sealed class Promise<T> : Promise
    {
        internal T result;
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    /// <summary>Boxes the state machine once, at its first await that does not complete at once.</summary>
    internal sealed class StateMachineBox<TStateMachine> where TStateMachine : IAsyncStateMachine
    {
        public TStateMachine StateMachine;
        public readonly System.Action MoveNext;

        StateMachineBox() => MoveNext = () => StateMachine.MoveNext();

        /// <summary>The box is stored in the builder before the state machine is copied into it, so
        /// the copy's builder holds it too.</summary>
        internal static System.Action Get(ref object box, ref TStateMachine stateMachine)
        {
            if (box == null)
            {
                var b = new StateMachineBox<TStateMachine>();
                box = b;
                b.StateMachine = stateMachine;
            }
            return ((StateMachineBox<TStateMachine>)box).MoveNext;
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        Promise promise;
        object box;

        public static AsyncUniTaskMethodBuilder Create() => default;

        public UniTask Task => promise == null ? UniTask.CompletedTask : new UniTask(promise);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult() => promise?.SetResult();

        public void SetException(Exception exception) => (promise ??= new Promise()).SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.OnCompleted(Box(ref stateMachine));

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.UnsafeOnCompleted(Box(ref stateMachine));

        System.Action Box<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            promise ??= new Promise();
            return StateMachineBox<TStateMachine>.Get(ref box, ref stateMachine);
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        Promise<T> promise;
        object box;
        T result;

        public static AsyncUniTaskMethodBuilder<T> Create() => default;

        public UniTask<T> Task => new UniTask<T>(promise, result);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult(T value)
        {
            if (promise == null)
            {
                result = value;
                return;
            }
            promise.result = value;
            promise.SetResult();
        }

        public void SetException(Exception exception) => (promise ??= new Promise<T>()).SetException(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.OnCompleted(Box(ref stateMachine));

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.UnsafeOnCompleted(Box(ref stateMachine));

        System.Action Box<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            promise ??= new Promise<T>();
            return StateMachineBox<TStateMachine>.Get(ref box, ref stateMachine);
        }
    }
}
