// Stand-in for SageLib's image decoding: the texture is a blank placeholder, as missing art is.
using UnityEngine;

namespace SageLib {
	public static class TextAssetExtensions {
		public static Texture2D ToTexture2D(this TextAsset asset, FilterMode filterMode) { return new Texture2D { name = asset.name }; }
	}
}
