// Stand-in for the Unity engine's plain parts: renderers and materials, particles, cameras,
// animation, audio, the screen, the sign-in service (Social), Android's Java bridge (compile
// only) and the WWW download. Only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		internal bool seen;
		Material mMaterial;
		// Each renderer has its own material, made on first use as Unity does.
		public Material material
		{
			get { return mMaterial ?? (mMaterial = new Material()); }
			set { mMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public int cullingMask = -1;
	}

	public class Animation : Behaviour
	{
		// The host sets how long the animation runs; Play counts its plays.
		public float length = 1f;
		public int plays;
		float mEnd = -1f;

		public bool isPlaying { get { return Time.time < mEnd; } }

		public bool Play()
		{
			plays++;
			mEnd = Time.time + length;
			return true;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		// Every clip this source started, as "name at volume", with the volume the source has when
		// that frame ends (the host prints each one then).
		public readonly List<string> played = new List<string>();
		readonly List<KeyValuePair<string, float>> starting = new List<KeyValuePair<string, float>>();
		float mEnd = -1f;
		float mOneShotEnd = -1f;

		public bool isPlaying { get { return Time.time < mEnd || Time.time < mOneShotEnd; } }

		public void Play()
		{
			if (clip == null) return;
			starting.Add(new KeyValuePair<string, float>(clip.name, 1f));
			mEnd = Time.time + clip.length;
		}

		public void Pause() { mEnd = -1f; }

		public void Stop() { mEnd = -1f; mOneShotEnd = -1f; }

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot == null) return;
			starting.Add(new KeyValuePair<string, float>(oneShot.name, volumeScale));
			mOneShotEnd = Mathf.Max(mOneShotEnd, Time.time + oneShot.length);
		}

		internal void EndFrame()
		{
			foreach (var start in starting)
			{
				played.Add(start.Key + " at " + (volume * start.Value).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
				Host.Print("sound: " + played[played.Count - 1] + " (" + gameObject.name + ")");
			}
			starting.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
	}

	public class LocalUser
	{
		// Kept in statics so that a fresh start of the game begins signed out.
		static bool signedIn;
		static string signedInName = "";

		public bool authenticated { get { return signedIn; } }
		public string userName { get { return signedInName; } }

		// Succeeds only when the host names a signed-in user.
		public void Authenticate(Action<bool> callback)
		{
			signedIn = !string.IsNullOrEmpty(Host.SignedInUser);
			signedInName = signedIn ? Host.SignedInUser : "";
			Host.Print(signedIn ? "Social: signed in as " + signedInName : "Social: sign-in failed");
			if (callback != null) callback(signedIn);
		}
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Host.Print("Social: progress " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture));
			if (callback != null) callback(localUser.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			Host.Print("Social: leaderboard shown");
		}
	}

	// Only reached on Android, which this host never is.
	public class AndroidJavaObject
	{
		protected AndroidJavaObject() { throw new NotSupportedException("Android only"); }
		public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException("Android only"); }
		public T GetStatic<T>(string fieldName) { throw new NotSupportedException("Android only"); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new NotSupportedException("Android only"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}

	// Fetches at once in the constructor; the game's file host is mapped to Host.FileHostBase.
	public class WWW
	{
		public readonly string url;
		public string text = "";
		public string error;
		public bool isDone = true;

		public WWW(string url)
		{
			this.url = url.Replace("https://files.example", Host.FileHostBase);
			try
			{
				Uri uri = new Uri(this.url);
				if (uri.IsFile)
				{
					text = File.ReadAllText(uri.LocalPath);
				}
				else
				{
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					{
						HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
						if (response.IsSuccessStatusCode)
							text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
						else
							error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		// The answer is read whole in the constructor, so there is nothing left to release.
		public void Dispose() { }
	}
}
