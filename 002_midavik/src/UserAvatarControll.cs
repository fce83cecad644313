using UnityEngine;

public class UserAvatarControll : MonoBehaviour {
	string[] mAnimationNames;
	int mCurrentIndex = - 1;

	void Awake () {
		if(!gameObject.animation) return;
		int n = gameObject.animation.GetClipCount();
		mAnimationNames = new string[n];
		int i = 0;
		// Each clip gets an end-of-clip event calling Eve, so finishing any clip queues another
		// one.
		foreach (AnimationState state in animation) {
			mAnimationNames[i++] = state.name;
			AnimationEvent animationEvent = new AnimationEvent();
			animationEvent.objectReferenceParameter = this;
			animationEvent.functionName = "Eve";
			animationEvent.time= state.clip.length;
			state.clip.AddEvent	( animationEvent );
			state.wrapMode = WrapMode.Once;
		}
		PlayNextAnimation();
	}
	void PlayNextAnimation()
	{
		// mCurrentIndex wraps with the clip count, but the clip actually queued is chosen at
		// random below.
		mCurrentIndex = ( mCurrentIndex+1 ) % mAnimationNames.Length;
		try{
			// Random.Range with int bounds excludes the upper bound, so passing the length lets
			// any clip be picked; an empty clip list throws here and the exception is swallowed.
			animation.PlayQueued(mAnimationNames[Random.Range(0,mAnimationNames.Length)]);
		}catch{
			
		}
	}
	public void Eve() {
		PlayNextAnimation();
	}
}
