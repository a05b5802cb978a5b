// Stand-in for the engine's animation components: they keep the parameters set on them and animate nothing; an
// animator's state, with no clip loaded, runs one second from its start or its last Play.
using System.Collections.Generic;

namespace UnityEngine {
	public class Animator : Behaviour {
		internal readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		public static int StringToHash(string name) { return name.GetHashCode(); }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }

		int state;
		float start = Time.time;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { fullPathHash = state, normalizedTime = Time.time - start }; }
		public void Play(int stateNameHash, int layer, float normalizedTime) {
			state = stateNameHash;
			start = Time.time - normalizedTime;
		}
	}

	public struct AnimatorStateInfo {
		public int fullPathHash;
		public float normalizedTime;
	}

	public class Animation : Behaviour {
	}
}

namespace UnityEngine {
	// Stand-in for the engine's particle system: it remembers being played and shows nothing.
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}
