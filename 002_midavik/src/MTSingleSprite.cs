/*
 * Loads a texture from Resources by a path built from root, optional device prefix, optional
 * subfolder and asset name, and sets it as the renderer's main texture.
 */
using UnityEngine;

public class MTSingleSprite : MonoBehaviour 
{
	public string assetRoot = "Graphics";
	public string assetPath = string.Empty;
	public string assetName = null;
	public bool isMultiResolutionSupport = false;
	public bool isAutoApply = true;
	
	protected Renderer _renderer = null;
	private string _cachedPath = null;
	
	
	void Awake () 
	{
		_renderer = gameObject.renderer;
		if(_renderer == null) throw new UnityException("Need renderer for object");
		if(isAutoApply == true)
		{
			Apply();
		}
	}
	
	public virtual void Apply()
	{
		string fullName = createPath(assetName);
		Texture2D image = Resources.Load(fullName, typeof(Texture2D)) as Texture2D;
		// A missing texture leaves the current one in place.
		if (image != null)
		{
			_renderer.material.mainTexture = image;
		}
	}
	
	void OnEnable()
	{
		// Runs on every enable, so with isAutoApply the first activation loads twice.
		Apply();
	}
	
	protected string createPath(string fileName)
	{
		string path = assetRoot;
		// With root Graphics, prefix hd and path ui, asset btn resolves to Graphics/hd/ui/btn.
		if(isMultiResolutionSupport == true && MTDeviceSupportInfo.GraphicPrefix != string.Empty)
		{
			path = path + "/" + MTDeviceSupportInfo.GraphicPrefix;
		}
		if(assetPath != string.Empty)
		{
			path = path + "/" + assetPath;
		}
		if(path == string.Empty)
		{
			return fileName;
		}
		return path + "/" + fileName;
	}
}
