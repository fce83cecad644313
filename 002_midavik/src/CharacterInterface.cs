/*
 * Base for player character skins: subclasses supply the animation clip names and rig setup
 * through the abstract methods, and the base class handles clothing swaps. changeClothes collects
 * the renderers under the player once, hides them all, then shows and retextures only those whose
 * normalized name matches an item's model name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class CharacterInterface
{
	public const string THRUST = "thrust";

	/// <summary>
	/// Holds the last list given to changeClothes, even when that list is null.
	/// </summary>
	protected List<midavik.Item> _clothes;
	public enum CloathParts 
	{ 
		Boots,
		Gloves,
		Pants
	}
	#region public abstract methods
	public abstract void changeReferenceInScripts(GameObject rootPlayer);
	public abstract void addAnimations(GameObject rootPlayer);
	public abstract string getGetHitMeleeAnim(int pNr = -1);
	public abstract string getRunAnim();
	public abstract string getIdleAnim();
	public abstract string getShootAnim(bool isBeam, int pAnimNr = -1, AnimationInfo.Player.ShootAnimationType shootAnimType = 0);
	public abstract string getDiesAnim();
	public abstract string getTakeMineOutAnim();
	public abstract string getDropMineAnim(int pNr = -1);
	public abstract string getVictoryAnim(int pNr = -1);
	public abstract string getGetHitAnim(int pNr = -1);
	public abstract string getChangeWeaponAnim();
	public abstract string getLookRightAnim();
	public abstract string getLookLeftAnim();
	public abstract string getStepRightAnim();
	public abstract string getStepLeftAnim();
	public abstract string getBeingCaughtInWebAnim();
	public abstract string getThrowObjectOffAnim(AnimationInfo.Player.ThrowObjectOffType throwObjectOffType = 0);
	public abstract int determineGroupOfAnim(string animName);
	#endregion
	
	//changing for current player
	public virtual void changeClothes(List<midavik.Item> pClothes, GameObject pPlayer, bool pTriggerWarnings)
	{
		// A null list is stored but returns before anything is hidden, so the current visibility
		// stays as it is.
		_clothes = pClothes;
		
		if(pClothes == null)
		{
			return;
		}
		
		
		Transform cachedTransform = null;
		string cachedPath = null;
		Texture2D cachedTexture = null;
		
		// The renderer list is built from the first player passed and reused afterwards, so later
		// calls with another player object still act on the first one's renderers.
		if(_rendererTransformList == null)
		{
			_rendererTransformList = new List<Transform>();
			collectAllTransformWithRenderer(pPlayer, _rendererTransformList);
		}
		
		//hide all renderers
		foreach(Transform item in _rendererTransformList)
		{
			// Hiding everything first means any mesh not named by an item stays hidden.
			if(item.renderer != null)
			{
				item.renderer.enabled = false;
			}
		}
		
		foreach(midavik.Item item in pClothes)
		{
			// Items whose model matches no renderer are skipped without warning.
			cachedTransform = findMeshByName(item.model3d);
			cachedPath = "Mobile/shopTextures/" + item.texture;
			// If the texture is missing from Resources, the cast yields null and the matched mesh
			// is shown with a null main texture.
			cachedTexture = Resources.Load(cachedPath) as Texture2D;
			if(cachedTransform != null && cachedTransform.renderer != null)
			{
				//show renderer
				cachedTransform.renderer.enabled = true;
				//set texture
				cachedTransform.renderer.material.mainTexture = cachedTexture;
			}
		}
	}
	
	/// <summary>
	/// Filled by collectAllTransformWithRenderer on the first changeClothes call and used by
	/// findMeshByName.
	/// </summary>
	protected List<Transform> _rendererTransformList;
	
	
	/// <summary>
	/// Only the transform name is normalized, with hyphens turned into underscores and the text
	/// lowercased, so "Boots-Left" matches "boots_left". pMeshName is compared as given, and the
	/// first match in traversal order wins.
	/// </summary>
	protected virtual Transform findMeshByName (string pMeshName)
	{
		foreach (Transform var in _rendererTransformList)
		{
			if (var.name.Replace ("-", "_").ToLower () == pMeshName)
			{
				return var;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Definately not for general purposes. Method traverses player to find new mesh for changing equipment.
	/// </summary>
	/// <param name="pPlayer">P player.</param>
	/// <param name="pTransformList">P transform list.</param>
	protected virtual void collectAllTransformWithRenderer(GameObject pPlayer, List<Transform> pTransformList)
	{
		Transform rootTransform = pPlayer.transform;
		
		//добавляем себя
		if (rootTransform.renderer != null && !rootTransform.name.Contains("flamingShouldersEmmiter") && rootTransform.renderer != null)
		{
			// Objects whose name contains flamingShouldersEmmiter are left out themselves, but
			// their children are still visited below.
			pTransformList.Add(rootTransform);
		}
		
		//add all emmiter transforms
		foreach (Transform child in rootTransform)
		{
			// Children whose name contains Fx_FireLaser are skipped together with their whole
			// subtree.
			if(child.name.Contains("Fx_FireLaser"))
			{
				continue;
			}
			collectAllTransformWithRenderer(child.gameObject, pTransformList);
		}
	}
}
