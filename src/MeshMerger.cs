/*
 * Combines several meshes into one skinned mesh in which each source object's transform acts as
 * the bone that carries that object's vertices. Regist fills meshFilters from the given
 * components, sums the sizes of all source meshes, then copies vertices, normals, UVs and offset
 * triangle indices into merged arrays in filter order. The result goes to a SkinnedMeshRenderer
 * added to this object, using the first source's material when none is set.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour {
	public MeshFilter[] meshFilters;

	public Material material;

	public void Regist(Component[] comps) {
		// Components are cast to MeshFilter, so each must be one; an array already filled in the
		// inspector is kept and comps is ignored.
		if (this.meshFilters.Length == 0) {
			this.meshFilters = new MeshFilter[comps.Length];
			int filterIndex = 0;
			foreach (Component o in comps) {
				this.meshFilters[filterIndex++] = (MeshFilter)o;
			}
		}
		int vertexCount = 0;
		int normalCount = 0;
		int triangleCount = 0;
		int uvCount = 0;
		foreach (MeshFilter meshFilter in this.meshFilters) {
			vertexCount += meshFilter.mesh.vertices.Length;
			normalCount += meshFilter.mesh.normals.Length;
			triangleCount += meshFilter.mesh.triangles.Length;
			uvCount += meshFilter.mesh.uv.Length;
			if (this.material == null) {
				this.material = meshFilter.gameObject.GetComponent<Renderer>().material;
			}
		}
		Vector3[] mergedVertices = new Vector3[vertexCount];
		// Normals and UVs sit beside their vertices; a mesh without them leaves zeros there.
		Vector3[] mergedNormals = new Vector3[vertexCount];
		Transform[] bones = new Transform[this.meshFilters.Length];
		Matrix4x4[] bindposes = new Matrix4x4[this.meshFilters.Length];
		BoneWeight[] boneWeights = new BoneWeight[vertexCount];
		int[] mergedTriangles = new int[triangleCount];
		Vector2[] mergedUvs = new Vector2[vertexCount];
		int vertexIndex = 0;
		int normalIndex = 0;
		int triangleIndex = 0;
		int boneIndex = 0;
		int uvIndex = 0;
		foreach (MeshFilter meshFilter in this.meshFilters) {
			foreach (int triangle in meshFilter.mesh.triangles) {
				// Indices are shifted by the count of vertices already copied: if the first mesh
				// has 24 vertices, the second mesh's index 0 becomes 24.
				mergedTriangles[triangleIndex++] = triangle + vertexIndex;
			}
			bones[boneIndex] = meshFilter.transform;
			bindposes[boneIndex] = Matrix4x4.identity;
			Vector3[] vertices = meshFilter.mesh.vertices;
			foreach (Vector3 v in vertices) {
				// Each vertex is bound with full weight to the bone of its own source filter,
				// whose bindpose is identity.
				boneWeights[vertexIndex].weight0 = 1f;
				boneWeights[vertexIndex].boneIndex0 = boneIndex;
				mergedVertices[vertexIndex++] = v;
			}
			// vertexIndex now points past this mesh, so subtracting its vertex count rewinds to
			// its first slot and keeps normals and UVs aligned with their vertices.
			normalIndex = uvIndex = vertexIndex - vertices.Length;
			foreach (Vector3 normal in meshFilter.mesh.normals) {
				mergedNormals[normalIndex++] = normal;
			}
			foreach (Vector2 uv in meshFilter.mesh.uv) {
				mergedUvs[uvIndex++] = uv;
			}
			boneIndex++;
		}
		Mesh mesh = new Mesh();
		mesh.name = this.gameObject.name;
		mesh.vertices = mergedVertices;
		mesh.normals = mergedNormals;
		mesh.boneWeights = boneWeights;
		mesh.uv = mergedUvs;
		mesh.triangles = mergedTriangles;
		mesh.bindposes = bindposes;
		SkinnedMeshRenderer skinnedMeshRenderer = base.gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		skinnedMeshRenderer.sharedMesh = mesh;
		skinnedMeshRenderer.bones = bones;
		// Set after AddComponent so that GetComponent<Renderer> can find the new
		// SkinnedMeshRenderer.
		base.GetComponent<Renderer>().material = this.material;
	}
}
