// Stand-in for the engine's meshes, renderers, textures, cameras, physics bodies, colliders and sound: they hold what is set on them, draw and play nothing.
namespace UnityEngine {
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class Material : Object {
		public Texture2D mainTexture;
		public int renderQueue = 3000;
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D() {
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) {
		}
		// Takes the size from the PNG header; the pixels are not kept.
		public bool LoadImage(byte[] data) {
			// Unity's LoadImage also decodes JPG data, but here any array of 24 bytes or more is
			// accepted and its bytes are read as a PNG size.
			if(data.Length < 24) { return false; }
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public enum TextureFormat {
		RGB24
	}

	public enum FilterMode {
		Bilinear
	}

	public class Renderer : Component {
		public Material sharedMaterial;
		/// <summary>
		/// Unity's material getter gives the renderer its own copy of the shared material; this
		/// stub returns the shared one, so a change made through it reaches every renderer that
		/// shares it.
		/// </summary>
		public Material material {
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		bool paused;
		public void Pause() {
			paused = isPlaying;
			isPlaying = false;
		}
		public void UnPause() {
			isPlaying |= paused;
			paused = false;
		}
	}

	public class SkinnedMeshRenderer : Renderer {
		public Mesh sharedMesh;
		public Transform[] bones;
	}

	public struct BoneWeight {
		public float weight0;
		public int boneIndex0;
	}

	public struct Matrix4x4 {
		public float m00, m11, m22, m33;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	// Physics is not simulated: a collision reaches the code when the host sends OnCollisionEnter.
	public class Collision {
		public GameObject gameObject;
	}

	public enum ForceMode {
		VelocityChange
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
		public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += torque; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		// Nothing is projected: a screen point is the same point in the world.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	// A curve of keys, evaluated by straight lines between them.
	[System.Serializable]
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}
		/// <summary>
		/// Unity's curves follow each key's tangents between keys.
		/// </summary>
		public float Evaluate(float time) {
			if(keys.Length == 0) { return 0f; }
			if(time <= keys[0].time) { return keys[0].value; }
			for(int i = 1; i < keys.Length; i++) {
				if(time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}
}
