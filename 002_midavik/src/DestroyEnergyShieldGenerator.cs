/*
 * Makes every material under this object transparent, then over two seconds lifts the object two
 * units and fades its alpha from 1 to 0, destroying it once that time has passed.
 */
using UnityEngine;

public class DestroyEnergyShieldGenerator : MonoBehaviour {
	Material[] _materials;
	float _initTime;
	
    void Awake () {
		
		_initTime = Time.time;
		
		_materials = GetAllMaterials.getAllMaterials(transform, new string[0]);
		for(int i = 0; i <_materials.Length; i++){
			_materials[i].shader = Shader.Find("Transparent/Diffuse");
		}
		
		iTween.MoveTo(gameObject, iTween.Hash("time", 2f, "easeType", iTween.EaseType.linear, "position", transform.position+Vector3.up*2f ));
	}
	
	void onCompleteTween(){
		Destroy(gameObject);
	}
	
	void Update(){
		for(int i = 0; i <_materials.Length; i++){
			Color col = _materials[i].color;
			// Mathf.Lerp clamps the elapsed fraction; for example, at 1.5 s the alpha is 0.25.
			col.a = Mathf.Lerp(1f,0f, (Time.time-_initTime)/2f);
			_materials[i].color = col;
		}
		
		if(Time.time-_initTime>2f){
			onCompleteTween();
		}
	}
}
