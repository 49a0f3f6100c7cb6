/*
 * Lets other threads hand work to the Unity main thread. RunOnGameThread queues an action under a
 * lock, and the next Update drains the queue and runs the actions in the order they were queued.
 */
using System;
using System.Collections.Generic;
using Assets.Sources.Core.Infrastructure;

namespace Assets.uMVVM.Sources.Core.Thread
{
    /// <summary>
    /// 把其他线程交来的动作放到游戏线程上执行: 入队是线程安全的, 下一帧的 Update 里按顺序执行.
    /// 实例要先在游戏线程上建好 (第一次取 Instance 会创建物体).
    /// </summary>
    public class ThreadHelperObject : SingletonGetMono<ThreadHelperObject>
    {
        private readonly Queue<Action> _actions = new Queue<Action>();

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }

        public void RunOnGameThread(Action action)
        {
            lock (_actions)
            {
                _actions.Enqueue(action);
            }
        }

        private void Update()
        {
            Action[] actions;
            lock (_actions)
            {
                if (_actions.Count == 0) return;
                // The queue is copied and cleared inside the lock and the actions run outside it,
                // so an action can queue more work without blocking; that new work runs on a later
                // frame.
                actions = _actions.ToArray();
                _actions.Clear();
            }
            foreach (var action in actions)
            {
                action();
            }
        }
    }
}
