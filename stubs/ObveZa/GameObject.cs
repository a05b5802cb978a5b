// Stand-in for the ObveZa library's GameObject helper: Destroy hands on to the engine's.
namespace ObveZa.Basic {
	public static class GameObject {
		public static void Destroy(UnityEngine.GameObject target) {
			UnityEngine.Object.Destroy(target);
		}
	}
}
