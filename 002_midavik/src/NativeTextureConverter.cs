/*
 * Shows a texture rebuilt from pixel data read through a native library. Start loads the "crate_1"
 * resource and passes its native texture ID and size to readPixels, which fills a pointer. It
 * copies width*height*4 ints from that pointer, rebuilds an RGB24 texture with one channel per
 * int, and stores it in _result. OnGUI then draws _result at the top-left corner.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class NativeTextureConverter : MonoBehaviour
{

	private Texture2D _result;

	[DllImport("dll_readTexturesFromUnity.dll")]
	public static extern bool readPixels (int pGl_voidPointer, int pWidth, int pHeight, ref System.IntPtr pPixels);
	
	void OnGUI ()
	{
		// _result stays null until Start has finished, so nothing is drawn before then.
		if (_result == null) {
			return;
		}
		GUI.DrawTexture (new Rect (0, 0, _result.width, _result.height), _result);
	}
	// Use this for initialization
	void Start ()
	{
		Texture2D __texture = (Texture2D)Resources.Load ("crate_1");

		System.IntPtr _pC = System.IntPtr.Zero;
		print ("Start id: " + __texture.GetNativeTextureID () + " : " + __texture.width + "x" + __texture.height);
		// The returned flag is only logged; the copy below uses _pC either way.
		bool result = readPixels (__texture.GetNativeTextureID (), __texture.width, __texture.height, ref _pC);
		print ("check null: " + !result);
        
		print ("End");
        
		// Four int entries per pixel, one per channel; a 64x64 texture gives 16384 entries.
		int[] __pixels = new int[((__texture.width * __texture.height) * 4)];
        
		print (_pC);
		Marshal.Copy (_pC, __pixels, 0, __texture.width * __texture.height * 4);
		Texture2D _tex = new Texture2D (__texture.width, __texture.height, TextureFormat.RGB24, false);
        
		int _w = _tex.width;
		int _pixelStart = -1;
		print ("TEX WIDTH: " + _w);
		for (int i = 0; i < _w; i++) {
			for (int j = 0; j < _tex.height; j++) {
				// Index uses the width as the row stride for j, with four channels per pixel;
				// alpha is dropped because the target is RGB24.
				_pixelStart = (j * _w + i) * 4;
				Color _c = new Color ((__pixels [_pixelStart] / 255f), (__pixels [_pixelStart + 1] / 255f), (__pixels [_pixelStart + 2] / 255f), 1); 
				_tex.SetPixel (i, j, _c);
			}
		}
        
		// Apply uploads the SetPixel changes so GUI.DrawTexture shows the new pixels.
		_tex.Apply ();
        
		_result = _tex;
        
	}

	bool checkIfValuesAreEqual (float pFirst, float pSecond)
	{
		bool _result = pFirst == pSecond;
		return _result;
	}

}
