// Replacement for IndependentModules' AnimUtils: tweens queued per name on the Sequencer.
using System;

namespace net.talvira.cs.game.IndependentModules
{
	public static class AnimUtils
	{
		// group is always "default" in the game and has no effect.
		public static void AddTweenTask(string name, EasingFunction ease, float startTime, float duration, float from, float to, Action<float> onUpdate, Action onComplete, string group = "default")
		{
			Sequencer.Add(name, startTime, 0f, ease, duration, from, to, null, onUpdate, onComplete);
		}
	}
}
