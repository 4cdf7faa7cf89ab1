// Replacement for IndependentModules' Sequencer: one FIFO queue of tweens per name, driven by Update(now).
using System;
using System.Collections.Generic;

namespace net.talvira.cs.game.IndependentModules
{
	public static class Sequencer
	{
		class Task
		{
			public float at, delay, duration, from, to, begin = float.NaN;
			public bool started;
			public EasingFunction ease;
			public Action onStart, onComplete;
			public Action<float> onUpdate;
		}

		static readonly Dictionary<string, Queue<Task>> queues = new Dictionary<string, Queue<Task>>();

		// Queues a tween behind the name's earlier tasks. Its turn starts at the later of startTime
		// and the Update that finds it at the head; it then waits delay seconds, calls onStart, and
		// calls onUpdate each Update until it passes to (exactly) and calls onComplete.
		public static void Add(string name, float startTime, float delay, EasingFunction ease, float duration, float from, float to, Action onStart, Action<float> onUpdate, Action onComplete)
		{
			Queue<Task> q;
			if (!queues.TryGetValue(name, out q)) queues[name] = q = new Queue<Task>();
			q.Enqueue(new Task { at = startTime, delay = delay, ease = ease, duration = duration, from = from, to = to, onStart = onStart, onUpdate = onUpdate, onComplete = onComplete });
		}

		// Callbacks may add, reset or reset all while this runs; a dropped task gets no further calls.
		public static void Update(float now)
		{
			foreach (string name in new List<string>(queues.Keys))
			{
				Queue<Task> q;
				while (queues.TryGetValue(name, out q))
				{
					Task t = q.Peek();
					if (float.IsNaN(t.begin)) t.begin = Math.Max(t.at, now) + t.delay;
					if (now < t.begin) break;
					if (!t.started)
					{
						t.started = true;
						t.onStart?.Invoke();
						if (!Alive(name, q)) continue;
					}
					float p = t.duration > 0f ? (now - t.begin) / t.duration : 1f;
					t.onUpdate?.Invoke(p >= 1f ? t.to : t.from + (t.to - t.from) * t.ease(p));
					if (!Alive(name, q)) continue;
					if (p < 1f) break;
					q.Dequeue();
					if (q.Count == 0) queues.Remove(name);
					t.onComplete?.Invoke();
				}
			}
		}

		public static void Reset(string name) { queues.Remove(name); }
		public static void ResetAll() { queues.Clear(); }

		static bool Alive(string name, Queue<Task> q)
		{
			Queue<Task> cur;
			return queues.TryGetValue(name, out cur) && cur == q;
		}
	}
}
