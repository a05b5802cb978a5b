// Stand-in for the engine's meshes, renderers, textures, colliders and sound: they hold what is set on them, draw and play nothing.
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
		public int width = 1, height = 1;
	}

	public enum FilterMode {
		Bilinear
	}

	public class Renderer : Component {
		public Material sharedMaterial;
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
	}

	public class Camera : Behaviour {
	}

	public class BoxCollider : Collider {
	}

	// A curve of keys, evaluated by straight lines between them.
	[System.Serializable]
	public class AnimationCurve {
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}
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
