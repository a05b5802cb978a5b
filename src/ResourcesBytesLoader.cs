/*
 * Loads a TextAsset from Resources, turns its bytes into a texture on a per-object copy of a
 * material, and shows the object only if the asset was found. Start calls Set once when init is
 * ticked, and Set can be called again later with another name. Each frame the renderer's render
 * queue is set one below the UIPanel's starting queue. OnDestroy frees the copied material and its
 * texture.
 */
using UnityEngine;
using SageLib;
using Cross;
using System;

public class ResourcesBytesLoader : MonoBehaviour
{
    public bool init;

    public string assetName;
    public Material material;

    //マテリアルのRenderQueueをSpriteの描画深度にあわせるためのUIPanelの情報取得先
    public UIPanel uiPanel;

    [SerializeField]
    private Renderer _renderer;

    private Material copy;

    private void Start()
    {
        //Inspector上でONでstart時に生成
        if (init)
        {
            init = false;
            Set(assetName);
        }
    }

	private void Update()
	{
		UpdateQueue ();
	}

    public void Set(string name)
    {
		assetName = name;
        // When the asset is missing or not a TextAsset, the object is only deactivated and any
        // earlier copy stays in place.
        var bytes = Resources.Load(name, typeof(TextAsset)) as TextAsset;

        if (bytes != null)
        {
            // A copy per object, so setting its texture leaves the shared material asset
            // untouched. The copy of the last Set goes first.
            OnDestroy();
            gameObject.GetComponent<Renderer>().sharedMaterial = copy = UnityEngine.Object.Instantiate(material);
            gameObject.GetComponent<Renderer>().sharedMaterial.mainTexture = bytes.ToTexture2D(FilterMode.Bilinear);
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        if (copy != null)
        {
            // The texture made by the last Set goes too, since it belongs only to this copy.
            Destroy(copy.mainTexture);
            Destroy(copy);
        }
    }

	void UpdateQueue()
	{
		if (_renderer == null)
		{
			_renderer = GetComponent<Renderer>();
		}
		// Nothing changes without a renderer or panel, or while the panel's starting queue is
		// 3000.
		if (_renderer == null ||
			_renderer.material == null ||
			uiPanel == null ||
			uiPanel.startingRenderQueue == 3000)
		{
			return;
		}
		// A panel starting at 3100 gives 3099, so this renderer is drawn just before the panel's
		// widgets.
		_renderer.material.renderQueue = uiPanel.startingRenderQueue -1;
	}
}
