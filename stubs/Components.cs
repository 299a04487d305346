// Stand-in for the Unity engine (UnityEngine), not the engine: the animator, which keeps its
// parameters and plays no clips, and plain components for what the engine would draw or play.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>The state that the last trigger went to.</summary>
		public string state = "Base Layer.Idle";

		public static int StringToHash(string name) {
			int hash = 0;
			foreach(char c in name) hash = hash * 31 + c;
			return hash;
		}

		public void SetFloat(string name, float value) {
			parameters[name] = value;
		}

		public float GetFloat(string name) {
			object value;
			return parameters.TryGetValue(name, out value) ? (float)value : 0;
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public bool GetBool(string name) {
			object value;
			return parameters.TryGetValue(name, out value) && (bool)value;
		}

		/// <summary>
		/// Unlike Unity, where a trigger moves the animator only through its controller's
		/// transitions, this stub at once sets the state to "Base Layer." plus the trigger's name,
		/// and the trigger stays set.
		/// </summary>
		public void SetTrigger(string name) {
			parameters[name] = true;
			state = "Base Layer." + name;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { nameHash = StringToHash(state) };
		}

		internal override Component Copy() {
			Animator a = (Animator)base.Copy();
			a.parameters = new Dictionary<string, object>(parameters);
			return a;
		}
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	public class Texture2D : Object {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		public void SetTexture(string propertyName, Texture2D texture) {
			textures[propertyName] = texture;
		}
	}

	public class Mesh : Object {
		public Vector2[] uv;
	}

	public class MeshRenderer : Component {
		public Material material = new Material(), sharedMaterial;
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component {
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}
