// Replacement for the maker's framework com.dornetro.unityLibraries.LS.Sound: the music track and numbered effect channels; clips come from Resources, and nothing is heard.
using System.Collections.Generic;
using UnityEngine;

namespace com.dornetro.unityLibraries {
	public static partial class LS {
		public static class Sound {
			const int AutoChannelFirst = 10;
			const int AutoChannelCount = 10;
			static AudioClip bgm;
			static Dictionary<int, float> channelEnds = new Dictionary<int, float> ();
			static int nextAutoChannel;

			public static void Initialize () {
				StopBGM ();
				channelEnds.Clear ();
			}

			public static void PlayBGM (string path, bool loop, float volume) {
				bgm = Resources.Load (path) as AudioClip;
			}

			public static void StopBGM () { bgm = null; }

			/// <summary>A clip plays on its channel for its length, replacing what played there.</summary>
			public static void PlaySE (string path, int channel, float volume) {
				AudioClip clip = Resources.Load (path) as AudioClip;
				if (clip == null) { StopSE (channel); return; }
				channelEnds [channel] = Time.time + clip.length;
			}

			/// <summary>Takes the automatic channels in turn.</summary>
			public static void PlaySEAutoChannel (string path, float volume) {
				PlaySE (path, AutoChannelFirst + nextAutoChannel, volume);
				nextAutoChannel = (nextAutoChannel + 1) % AutoChannelCount;
			}

			public static void StopSE (int channel) {
				channelEnds.Remove (channel);
			}

			public static bool IsPlayingSE (int channel) {
				float end;
				return channelEnds.TryGetValue (channel, out end) && Time.time < end;
			}
		}
	}
}
