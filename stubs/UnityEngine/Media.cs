// Stand-in for Unity's sound, animation, particles, rendering and compute (UnityEngine,
// UnityEngine.UI): not Unity. They keep their state and draw and play nothing; AudioSource and
// MovieTexture run for their length of game time, Graphics records what it is asked to draw, a
// released ComputeBuffer refuses its data, and ComputeShader runs kernels written as C# static methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		double m_PlayedAt = double.NaN;
		double m_OneShotEnd = double.MinValue;

		public void Play()
		{
			m_PlayedAt = Time.s_Time;
			if (clip is not null) Engine.Played.Add(clip.name);
		}
		public void PlayOneShot(AudioClip clip)
		{
			m_OneShotEnd = Math.Max(m_OneShotEnd, Time.s_Time + clip.length);
			Engine.Played.Add(clip.name);
		}
		public bool isPlaying
		{
			get {
				if (!isActiveAndEnabled) return false;
				bool played = !double.IsNaN(m_PlayedAt) && clip is not null && (loop || Time.s_Time < m_PlayedAt + clip.length);
				return played || Time.s_Time < m_OneShotEnd;
			}
		}

		internal override void OnSwitch(bool on)
		{
			if (on && playOnAwake && clip is not null) Play();
			if (!on) {
				m_PlayedAt = double.NaN;
				m_OneShotEnd = double.MinValue;
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		/// <summary>
		/// This matches the bare state name, or "Base." followed by it. In Unity the default
		/// layer's path prefix is "Base Layer.".
		/// </summary>
		public bool IsName(string name) { return name == m_Name || name == "Base." + m_Name; }
	}

	/// <summary>Keeps its parameters; with no controller it stays in its "Idle" state.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) { m_Parameters[name] = true; }
		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out var v) && v is bool b && b; }
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Name = "Idle" }; }

		// A stable hash of the name (string.GetHashCode changes from run to run).
		public static int StringToHash(string name)
		{
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		[SerializeField] bool m_SubEmittersEnabled;
		bool m_Playing;

		public struct SubEmittersModule
		{
			internal ParticleSystem m_System;
			public bool enabled { get { return m_System.m_SubEmittersEnabled; } set { m_System.m_SubEmittersEnabled = value; } }
		}
		public SubEmittersModule subEmitters { get { return new SubEmittersModule { m_System = this }; } }

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class Light : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool m_OwnMaterial;

		/// <summary>Reading it makes this renderer's own copy of its material, as Unity does.</summary>
		public Material material
		{
			get {
				if (!m_OwnMaterial && sharedMaterial is not null) sharedMaterial = new Material(sharedMaterial);
				m_OwnMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; m_OwnMaterial = true; }
		}
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public bool loop;
		public float duration = 1f;
		double m_PlayedAt = double.NaN;

		public void Play() { m_PlayedAt = Time.s_Time; }
		public void Stop() { m_PlayedAt = double.NaN; }
		public bool isPlaying { get { return !double.IsNaN(m_PlayedAt) && (loop || Time.s_Time < m_PlayedAt + duration); } }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
		readonly HashSet<string> m_Keywords = new HashSet<string>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			m_Values = new Dictionary<string, object>(source.m_Values);
			m_Keywords = new HashSet<string>(source.m_Keywords);
		}

		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public void SetBuffer(string name, ComputeBuffer value) { m_Values[name] = value; }
		public void SetInt(string name, int value) { m_Values[name] = value; }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public Color GetColor(string name) { return m_Values.TryGetValue(name, out var v) && v is Color c ? c : default(Color); }
		public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
		/// <summary>
		/// This stub always returns true and renders nothing. Unity's SetPass returns false when
		/// the pass cannot be used.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public enum MeshTopology { Triangles = 0, Lines = 3, Points = 5 }

	public static class Graphics
	{
		internal static readonly List<int> s_Drawn = new List<int>();

		/// <summary>The vertex counts asked for this frame, in order.</summary>
		public static IReadOnlyList<int> Drawn { get { return s_Drawn; } }

		/// <summary>
		/// The topology is ignored and nothing is drawn. Only vertexCount times instanceCount is
		/// recorded, so 6 vertices with 4 instances add 24.
		/// </summary>
		public static void DrawProcedural(MeshTopology topology, int vertexCount, int instanceCount = 1) { s_Drawn.Add(vertexCount * instanceCount); }
	}

	public sealed class ComputeBuffer
	{
		internal Array m_Data;
		bool m_Released;

		public int count { get; }

		/// <summary>
		/// stride is ignored. No storage exists until the first SetData call, which creates count
		/// elements of that array's element type.
		/// </summary>
		public ComputeBuffer(int count, int stride) { this.count = count; }

		public void SetData(Array data)
		{
			if (m_Released) throw new InvalidOperationException("ComputeBuffer used after Release");
			if (m_Data == null) m_Data = Array.CreateInstance(data.GetType().GetElementType(), count);
			Array.Copy(data, m_Data, Math.Min(count, data.Length));
		}
		public void GetData(Array data)
		{
			if (m_Released) throw new InvalidOperationException("ComputeBuffer used after Release");
			// Before any SetData call, the destination array is left unchanged. Unity copies the
			// buffer's contents into it.
			if (m_Data != null) Array.Copy(m_Data, data, Math.Min(count, data.Length));
		}
		public void Release() { m_Released = true; }
	}

	/// <summary>
	/// Runs kernels written as public static methods of a C# type: Dispatch calls the kernel once,
	/// passing each parameter the array of the buffer set under its name, or the int set under it.
	/// </summary>
	public class ComputeShader : Object
	{
		readonly List<MethodInfo> m_Kernels = new List<MethodInfo>();
		readonly List<Dictionary<string, ComputeBuffer>> m_Buffers = new List<Dictionary<string, ComputeBuffer>>();
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		readonly Type m_Type;

		public ComputeShader(Type kernels) { m_Type = kernels; name = kernels.Name; }

		public int FindKernel(string name)
		{
			int found = m_Kernels.FindIndex(k => k.Name == name);
			if (found >= 0) return found;
			var m = m_Type.GetMethod(name, BindingFlags.Public | BindingFlags.Static);
			if (m == null) throw new ArgumentException("Kernel '" + name + "' not found.");
			m_Kernels.Add(m);
			m_Buffers.Add(new Dictionary<string, ComputeBuffer>());
			return m_Kernels.Count - 1;
		}
		public void SetInt(string name, int val) { m_Ints[name] = val; }
		public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer) { m_Buffers[kernelIndex][name] = buffer; }
		public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ)
		{
			var m = m_Kernels[kernelIndex];
			var args = m.GetParameters().Select(p => p.ParameterType == typeof(int)
				? (object)(m_Ints.TryGetValue(p.Name, out var i) ? i : 0)
				: m_Buffers[kernelIndex][p.Name].m_Data).ToArray();
			m.Invoke(null, args);
		}
	}

	public enum KeyCode { None = 0, Alpha1 = 49 }

	/// <summary>The host sets the axes, buttons and keys of each frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static readonly HashSet<string> s_Buttons = new HashSet<string>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_KeysOld = new HashSet<KeyCode>();

		/// <summary>
		/// An axis or button that was never set reads as 0 or false here. Unity throws an
		/// ArgumentException for a name that is not set up in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out var v) ? v : 0f; }
		public static bool GetButton(string buttonName) { return s_Buttons.Contains(buttonName); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key) && !s_KeysOld.Contains(key); }

		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }
		public static void SetButton(string buttonName, bool down) { if (down) s_Buttons.Add(buttonName); else s_Buttons.Remove(buttonName); }
		public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }

		internal static void EndFrame() { s_KeysOld.Clear(); s_KeysOld.UnionWith(s_Keys); }
		internal static void Clear() { s_Axes.Clear(); s_Buttons.Clear(); s_Keys.Clear(); s_KeysOld.Clear(); }
	}

	/// <summary>
	/// Kept in one plain file, prefs.txt, in the folder that the environment variable
	/// UNITY_PREFS_DIR names (else the user's local application data folder).
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_Values;

		static string FilePath
		{
			get {
				var dir = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-prefs");
				return System.IO.Path.Combine(dir, "prefs.txt");
			}
		}

		static Dictionary<string, string> Values
		{
			get {
				if (s_Values == null) {
					s_Values = new Dictionary<string, string>();
					if (System.IO.File.Exists(FilePath)) {
						foreach (var line in System.IO.File.ReadAllLines(FilePath)) {
							var kv = line.Split('\t');
							if (kv.Length == 2) s_Values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
						}
					}
				}
				return s_Values;
			}
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return Values.TryGetValue(key, out var v) ? v : ""; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
			System.IO.File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	/// <summary>AddComponent adds the required component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type m_Type;
		public RequireComponent(Type requiredComponent) { m_Type = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
		public Color color = Color.white;
		public Texture texture;
		public Material material;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
