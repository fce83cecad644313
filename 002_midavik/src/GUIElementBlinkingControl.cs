/*
 * Makes an object and its child renderers pulse in grey and transparency. Start records each
 * renderer with its shared material. Starting a blink gives every renderer its own
 * Transparent/Diffuse copy, which Update recolours each frame. Stopping destroys the copies and
 * puts the shared materials back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIElementBlinkingControl
    : MonoBehaviour
{
	bool _blinkingEnabled;
	
	
	List<RenderStruct> _rendererMap;
	List<Material> _materialsCpy;
	
	public class RenderStruct{
		public Renderer sRenderer;
		public List<Material> sMaterials;
		public RenderStruct(Renderer pRenderer, List<Material> pMaterial){
			sRenderer = pRenderer;
			sMaterials = pMaterial;
		}
	}
	

    void Start(){
		if(_rendererMap!=null)
			return;
		
		_rendererMap = new List<RenderStruct>();
		_materialsCpy = new List<Material>();
		
		List<Material> lMaterials;
		
        foreach (Renderer r in transform.GetComponentsInChildren<Renderer>()){
			lMaterials = new List<Material>();
			if(r.sharedMaterial!=null)
				lMaterials.Add(r.sharedMaterial);
			_rendererMap.Add(new RenderStruct(r, lMaterials));
        }
    }
	
	void Update(){
		if(_blinkingEnabled){
            // Both values follow |sin(1.5t)|, which repeats every π/1.5 ≈ 2.1 s. Alpha swings from
            // 0 to 0.6 and grey from 0.4 to 0.65, so at the peak the colour is (0.65, 0.65, 0.65,
            // 0.6).
            float transparency = Mathf.Abs(.6f * Mathf.Sin(Time.time * 1.5f));
			float lighten = .4f + .5f * (Mathf.Abs(Mathf.Sin(Time.time * 1.5f)) / 2);
			foreach (Material lMat in _materialsCpy) {
				lMat.color = new Color(lighten, lighten, lighten, transparency);
			}
        }
    }
	
	
	public void startOrStopBlinking(bool isOn){
		
		_blinkingEnabled = isOn;
		
		if(!isOn){
			foreach (Material lMat in _materialsCpy) {
				Destroy(lMat);
			}
			_materialsCpy = new List<Material>();
			List<Material> lMaterials;
			Renderer lRenderer;
			foreach(RenderStruct lRS in _rendererMap){
				lRenderer = lRS.sRenderer;
				lMaterials = lRS.sMaterials;
				foreach(Material lMat in lMaterials){
					lRenderer.sharedMaterial = lMat;
				}
			}
		}else{
			// Earlier copies are destroyed first, so repeated start calls do not leave older
			// copies behind.
			foreach (Material lMat in _materialsCpy) {
				Destroy(lMat);
			}
			_materialsCpy = new List<Material>();
			List<Material> lMaterials;
			Renderer lRenderer;
			foreach(RenderStruct lRS in _rendererMap){
				lRenderer = lRS.sRenderer;
				lMaterials = lRS.sMaterials;
				foreach(Material lMat in lMaterials){
					lRenderer.material = (Material)GameObjectFactory.InstantiateWithDebug(lMat);
					lRenderer.material.shader = Shader.Find ("Transparent/Diffuse");
					_materialsCpy.Add(lRenderer.material);
				}
			}
		}
		
		
	}
}
