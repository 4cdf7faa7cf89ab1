// Replacement for the maker's framework com.dornetro.unityLibraries.LS.Globals: the install's id and saved values written through PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace com.dornetro.unityLibraries {
	public static partial class LS {
		public static class Globals {
			public static string dornetroAppId;

			/// <summary>Made on first use and kept in PlayerPrefs.</summary>
			public static string UUID {
				get {
					string uuid = PlayerPrefs.GetString ("UUID", string.Empty);
					if (uuid == string.Empty) {
						uuid = Guid.NewGuid ().ToString ("N");
						PlayerPrefs.SetString ("UUID", uuid);
					}
					return uuid;
				}
			}

			/// <summary>Named values kept in PlayerPrefs as one JSON object under "Savable.{name}"; every write is saved.</summary>
			public class Savable<T> {
				static Dictionary<string, Savable<T>> instances = new Dictionary<string, Savable<T>> ();
				readonly string key;
				Dictionary<string, T> values;

				protected Savable (string name) {
					key = "Savable." + name;
					values = JsonSerializer.Deserialize<Dictionary<string, T>> (PlayerPrefs.GetString (key, "{}"));
				}

				protected static S Instance<S> (string name, Func<string, S> create) where S : Savable<T> {
					Savable<T> instance;
					if (!instances.TryGetValue (name, out instance)) { instance = instances [name] = create (name); }
					return (S)instance;
				}

				protected virtual T Default { get { return default (T); } }

				public T this [string k] {
					get { T v; return values.TryGetValue (k, out v) ? v : Default; }
					set { values [k] = value; PlayerPrefs.SetString (key, JsonSerializer.Serialize (values)); }
				}

				public T this [int k] { get { return this [k.ToString ()]; } set { this [k.ToString ()] = value; } }

				public void DeleteAll () {
					values.Clear ();
					PlayerPrefs.SetString (key, "{}");
				}
			}

			public class SavableInt : Savable<int> {
				SavableInt (string name) : base (name) { }
				public static SavableInt GetInstance (string name) { return Instance (name, n => new SavableInt (n)); }
			}

			public class SavableBool : Savable<bool> {
				SavableBool (string name) : base (name) { }
				public static SavableBool GetInstance (string name) { return Instance (name, n => new SavableBool (n)); }
			}

			public class SavableString : Savable<string> {
				SavableString (string name) : base (name) { }
				public static SavableString GetInstance (string name) { return Instance (name, n => new SavableString (n)); }
				protected override string Default { get { return string.Empty; } }
			}
		}
	}
}
