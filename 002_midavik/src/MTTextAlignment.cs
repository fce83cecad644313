/*
 * Keeps a TextMesh's rendered width inside its BoxCollider's width by lowering the font size each
 * frame, down to a minimum of 1.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class MTTextAlignment : MonoBehaviour {
	static float COLLIDER_OFFSET_X = 0.5f;
	private float textBoundsX;
	private float colliderBoundsX;
	private int maxFontSize;
	
	private TextMesh textMesh;
	
	void Awake(){			
		if(renderer == null){
			throw new UnityException("Seriously, you need add rendere");
		}
		textMesh = gameObject.GetComponent<TextMesh>();
		maxFontSize = textMesh.fontSize;
	}
	
	void Update(){			
		textBoundsX = this.renderer.bounds.size.x;
		colliderBoundsX = this.collider.bounds.size.x;
		
		while(textBoundsX > colliderBoundsX && textMesh.fontSize > 1){			
			textMesh.fontSize--;
			textBoundsX = this.renderer.bounds.size.x;
			colliderBoundsX = this.collider.bounds.size.x;
		}
		// When the text is more than 0.5 narrower than the collider, the size goes back to the one
		// captured in Awake. The next frame shrinks it again if it no longer fits.
		if(textBoundsX < colliderBoundsX - COLLIDER_OFFSET_X){
			textMesh.fontSize = maxFontSize;	
		}
	}
}
