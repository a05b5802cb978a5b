// Stand-in for the MasterAudio sound library: it plays nothing.
namespace DarkTonic.MasterAudio {
	public class MasterAudio : UnityEngine.MonoBehaviour {
	}
}
