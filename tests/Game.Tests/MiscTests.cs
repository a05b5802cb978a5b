using UnityEngine;
using Xunit;

public class MiscTests : HostTest {
	static MeshFilter Part(string name, Material material) {
		var go = new GameObject(name);
		MeshFilter filter = go.AddComponent<MeshFilter>();
		filter.mesh = new Mesh {
			vertices = new[] { Vector3.zero, Vector3.up, Vector3.right },
			normals = new[] { Vector3.back, Vector3.back, Vector3.back },
			uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0) },
			triangles = new[] { 0, 1, 2 }
		};
		go.AddComponent<Renderer>().material = material;
		return filter;
	}

	[Fact]
	public void MeshMergerJoinsTwoMeshesIntoOneSkinnedMeshWithABoneEach() {
		var first = new Material();
		MeshFilter a = Part("a", first);
		MeshFilter b = Part("b", new Material());
		MeshMerger merger = Player.Create<MeshMerger>(m => m.meshFilters = new MeshFilter[0]);
		merger.Regist(new Component[] { a, b });
		SkinnedMeshRenderer skinned = merger.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, skinned.sharedMesh.triangles);
		Assert.Equal(6, skinned.sharedMesh.vertices.Length);
		Assert.Equal(1, skinned.sharedMesh.boneWeights[4].boneIndex0);
		Assert.Equal(new[] { a.transform, b.transform }, skinned.bones);
		Assert.Same(first, skinned.material);
	}

	[Fact]
	public void UIInputCheckIllegalStripsAmpersandsAndUnderscores() {
		UIInput.current = Player.Create<UIInput>(i => i.value = "a&b_c");
		Player.Create<UIInputCheckIllegal>().CheckIllegal();
		Assert.Equal("abc", UIInput.current.value);
		string none = null;
		Assert.Equal("", UIInputCheckIllegal.CheckIllegalReflect(ref none));
	}

	[Fact]
	public void AnimationTestShowsTheAnimatorOfTheHeldKey() {
		AnimationTest test = Player.Create<AnimationTest>();
		Input.Hold(KeyCode.W, true);
		Player.Frame();
		Assert.True(test.catdiagonal.gameObject.activeSelf);
		Assert.False(test.catStand.gameObject.activeSelf);
		Input.Hold(KeyCode.W, false);
		Input.Hold(KeyCode.I, true);
		Player.Frame();
		Assert.True(test.catStand.gameObject.activeSelf);
		Assert.False(test.catdiagonal.gameObject.activeSelf);
	}
}
