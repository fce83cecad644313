/*
 * Static shortcuts that return sound controls held by the GridControl and BulletMaker singletons.
 */
using UnityEngine;

public class SoundObjectsSelection
{
	public static ISoundControl getPlayerUnisexSoundObject(){
		return GridControl.getInstance().playerUnisexSoundControl;
	}
	public static ISoundControl getPlayerExactSexObject(){
		return GridControl.getInstance().soundControl;
	}
	public static ISoundControl getPlayerWeaponSoundObject(){
		return(BulletMaker.getInstance().getSoundControl());
	}
}
