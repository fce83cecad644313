/*
 * Unity component holding two UI button references, a parent screen and a private lock flag; it
 * defines no methods.
 */
using UnityEngine;

public class AdDisplay : MonoBehaviour 
{
	public UIButton RemoveAdBtn;
	public UIButton RestoreAdBtn;
	
	public SimpleScreen parent;
	
	private bool _isLocked;
}
