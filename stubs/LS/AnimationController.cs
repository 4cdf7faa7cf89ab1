// Replacement for LS.AnimationController: delayed tweens queued per name on the IndependentModules Sequencer.
using System;

namespace com.dornetro.unityLibraries
{
	public static partial class LS
	{
		public static class AnimationController
		{
			public static void Add(string name, float delay, net.talvira.cs.game.IndependentModules.EasingFunction ease, float duration, float from, float to, Action onStart, Action<float> onUpdate, Action onComplete)
			{
				net.talvira.cs.game.IndependentModules.Sequencer.Add(name, float.NegativeInfinity, delay, ease, duration, from, to, onStart, onUpdate, onComplete);
			}
		}
	}
}
