using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Calls the game server. A call is an HTTP POST to the set's address with the form fields "uuid"
/// and "params"; "params" is the parameter text encrypted with AES-256-CBC (key = SHA-256 of the
/// set's key string), the random IV put in front, in base64. The reply body is plain text.
/// </summary>
public class APIHelper {

	/// <summary>
	/// One API call: its full address and its key.
	/// </summary>
	public class EncQuerySet {
		public string url;
		public string key;

		public EncQuerySet(string url, string key) {
			this.url = url;
			this.key = key;
		}
	}

	static HttpClient client = new HttpClient();
	static ConcurrentQueue<Action> completions = new ConcurrentQueue<Action>();
	static List<Task> calls = new List<Task>();

	/// <summary>
	/// Runs the finished calls' callbacks on the game's frame thread, once per frame. The frame
	/// first waits for the calls sent so far, so each reply is handled on the next frame.
	/// </summary>
	class Dispatcher : MonoBehaviour {
		void Update() {
			Task.WaitAll(calls.ToArray());
			calls.Clear();
			Action completion;
			while (completions.TryDequeue(out completion)) {
				completion();
			}
		}
	}

	public static string GetSemiColonList(params object[] v) {
		return string.Join(";", v);
	}

	/// <summary>
	/// ok gets the reply body; error gets a message when the server cannot be reached or does not
	/// answer 200. Either runs later, on the frame thread.
	/// </summary>
	public static void CallEncryptionAPI(string uuid, EncQuerySet set, string parameters, Action<string> ok, Action<string> error) {
		// Scene loads drop every object, so the dispatcher is looked up (and made) on each call.
		GameObject.Find("APIHelper").GetComponent<Dispatcher>();
		calls.Add(Send(set.url, new FormUrlEncodedContent(new Dictionary<string, string> {
			{ "uuid", uuid },
			{ "params", Encrypt(set.key, parameters) }
		}), ok, error));
	}

	static async Task Send(string url, HttpContent content, Action<string> ok, Action<string> error) {
		try {
			HttpResponseMessage response = await client.PostAsync(url, content).ConfigureAwait(false);
			string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
			if (response.StatusCode != HttpStatusCode.OK) {
				completions.Enqueue(() => error("HTTP " + (int)response.StatusCode + ": " + body));
				return;
			}
			completions.Enqueue(() => ok(body));
		} catch (Exception e) {
			completions.Enqueue(() => error(e.Message));
		}
	}

	static string Encrypt(string key, string text) {
		using (Aes aes = Aes.Create()) {
			aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			aes.GenerateIV();
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
			byte[] data = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(data, 0);
			cipher.CopyTo(data, aes.IV.Length);
			return Convert.ToBase64String(data);
		}
	}
}
