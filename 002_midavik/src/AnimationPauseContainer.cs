/*
 * Freezes whichever states of an Animation are playing by disabling them and remembering their
 * names, so restoreLastAnimation can re-enable those same states by name later, and clean drops
 * the record. Each cacheLastAnimation call starts a fresh list, even when the Animation is null,
 * so only the latest pause can be restored.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationPauseContainer {
	
	private List<AnimParams> _cachedAnimParams;

	public AnimationPauseContainer() {

	}

	public void cacheLastAnimation(Animation pAnim) {
		
		_cachedAnimParams = new List<AnimParams>();

		if (pAnim == null) { 
			Debug.Log("Can't pause this animation, because its null");
			return;
		}

		foreach (AnimationState pState in pAnim) {

			if (pAnim.IsPlaying(pState.name)) {

				AnimParams pParams;
				
				pParams.lAnimStateName = pState.name;
				pState.enabled = false;
				
				_cachedAnimParams.Add(pParams);
			}
		}

	}

	public void restoreLastAnimation(Animation pAnim) {
		
		if (_cachedAnimParams == null || pAnim == null) {
			return;
		}
		
		foreach (AnimParams pParams in _cachedAnimParams) {

			AnimationState animState = pAnim[pParams.lAnimStateName];

			if (animState) {
				animState.enabled = true;
			}
		}
	}

	public void clean() {
		if (_cachedAnimParams != null) {
			_cachedAnimParams.Clear();
		}

		_cachedAnimParams = null;
	}
	
	private struct AnimParams {
		public string lAnimStateName;
	}
}
