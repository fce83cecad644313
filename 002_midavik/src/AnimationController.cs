using UnityEngine;
using System;

/// <summary>
/// Animated Mesh. This componenet should be attached to the UI object with any MeshFiller component.
/// It contain methods for basic play/pauuce and frame navigation for the NGUI/Custom Toolkit MeshFiller componenet.
/// </summary>
public class AnimationController : MonoBehaviour
{
	/// <summary>
	/// Frames are loaded from Resources as this base path plus a zero-padded number. For example,
	/// base "Anim/f", FirstFrameNumber 1 and padding 4 give "Anim/f0001", "Anim/f0002" and so on.
	/// </summary>
	public string ResourceMeshPathBase;
	public int FirstFrameNumber = 1;
	public int ZeroComplementTotalLength = 4;
	public bool IsPlaying = true;
	public float FPS = 60;
	public float progress = 0f;
	public Action<AnimationController> onPause;
	public Action<AnimationController> onPlay;
	public Action<AnimationController> onSelfDestroy;
	
	protected string mResourceMeshPathBase = null;
	protected int mCurrentFrame = 0;
	protected int mTargetFrame = -1;
	protected float mDirection = 1;
	protected float mProgress = 0f;
	protected int mTotalFrames = 0;
	protected System.Collections.Generic.List<Mesh> frames = null;
	protected MeshFilter mMeshFiller = null;
	protected float mCurretTime = 0;
	protected float mFrameTime = 0;
	protected Mesh mInitMesh = null;
	protected Mesh mFinishMesh = null;
	protected float DestroyDelay = 0;
	protected bool mTargetFrameAutoStop = false;
	protected float mTimeToPlay = 0;

	public int CurrentFrame
	{
		get
		{
			return mCurrentFrame;
		}

		set
		{
			// The frame wraps around, so with 10 frames a value of 12 becomes frame 2. Having no
			// frames causes a division by zero.
			mCurrentFrame = (value) % mTotalFrames;
		
			// The play clock is kept in step so that playback carries on from this frame.
			mCurretTime = mFrameTime * mCurrentFrame;
		
			mMeshFiller.mesh = frames[mCurrentFrame];
			CheckCurrentFrame();
		}
	}

	public float Progress
	{
		get
		{
			return mProgress;
		}
		set
		{
			mProgress = Mathf.Clamp(value,0.0f,1.0f);
			
			// For example, with 10 frames a Progress of 0.55 gives frame 5, and 1.0 gives 10,
			// which wraps to frame 0.
			CurrentFrame = (int)(mProgress * mTotalFrames);
		}
	}

	public int TotalFrames
	{
		get
		{
			return mTotalFrames;
		}
	}

	void Start ()
	{
		//Always one-ton controller
		AnimationController[] acontrollers = gameObject.GetComponents<AnimationController>();
		
		// Only this controller is kept on the object; any others are destroyed.
		for(int i = 0; i < acontrollers.Length; i++)
		{
			if(acontrollers[i] != this)
			{
				Destroy(acontrollers[i]);
			}
		}

		mCurretTime = 0;
	}
	
	void Awake()
	{
		mMeshFiller = gameObject.GetComponent<MeshFilter>();
		
		mInitMesh = mMeshFiller.mesh;

		RetriveFrames();
	}

	#region Custom methods

	/// <summary>
	/// Interface for setting target frame autostoping state
	/// </summary>
	/// <param name="TargetFrame"></param>
	/// <param name="AutoStop"></param>
	public void SetTargetFrame(int TargetFrame, bool AutoStop = false)
	{
		// The upper bound is mTotalFrames, which the current frame never reaches because of the
		// modulo.
		mTargetFrame = Mathf.Clamp(TargetFrame, 0, mTotalFrames);
		mTargetFrameAutoStop = AutoStop;
		if(mCurrentFrame == mTargetFrame)
		{
			CheckCurrentFrame();
		}
		else
		{
			// The direction is chosen so the animation plays toward the target. CheckCurrentFrame
			// resets it to forward once the target is reached.
			if(mCurrentFrame < mTargetFrame)
			{
				mDirection = 1f;
				IsPlaying = true;
			}
			else
			{
				mDirection = -1f;
				IsPlaying = true;
			}
		}
	}

	/// <summary>
	/// Seting distruction timer with ability to set swap mesh
	/// </summary>
	/// <param name="Delay"></param>
	public void DestroyAndSwapAfter(float Delay, Mesh FinishMesh = null)
	{
		// A delay of zero or less never destroys the component. With no mesh given, the mesh from
		// Awake is put back.
		DestroyDelay = Delay;
		if(FinishMesh != null)
		{
			mFinishMesh = FinishMesh;
		}
		else
		{
			mFinishMesh = mInitMesh;
		}
	}

	#endregion

	#region Service methods
	/// <summary>
	/// Method for finding and preloading all supplied frames numbering is serially
	/// </summary>
	protected void RetriveFrames()
	{
		//If was alerady loaded, we should clear meshes list
		if(frames != null)
		{
			frames.Clear();
		}
		
		frames = new System.Collections.Generic.List<Mesh>();
		
		string frameNumberString = string.Empty;
		
		//Set all zeros for complementing number string. 0000 for example
		for(int i = 0; i < ZeroComplementTotalLength; i++)
		{
			frameNumberString += "0";
		}
		
		int framenumber = FirstFrameNumber;
		//braking when the next iteration is failed
		while(true)
		{
			//preparing string for resource load call
			string number = framenumber.ToString();
			// The tail of the padding is replaced by the number, for example "0000" with 12 gives
			// "0012". A number longer than the padding throws an exception.
			frameNumberString = frameNumberString.Remove(frameNumberString.Length - number.Length);

			frameNumberString += number;
			
			string framePath = ResourceMeshPathBase + frameNumberString;
			
			// Loading stops at the first missing frame, so a gap in the numbering cuts off every
			// later frame.
			Mesh mesh = Resources.Load(framePath, typeof(Mesh)) as Mesh;
			if(mesh)
			{
				frames.Add(mesh);
			}
			else
			{
				mTotalFrames = frames.Count;
				break;
			}
			
			framenumber++;
		}
		
		mResourceMeshPathBase = ResourceMeshPathBase;
	}

	#endregion
	
	// Update is called once per frame
	void Update ()
	{
		// Changing ResourceMeshPathBase at runtime reloads the frames.
		if(mResourceMeshPathBase != ResourceMeshPathBase)
		{
		RetriveFrames();
		}
		
		// An outside edit to the progress field jumps to that frame and skips time-based playback
		// for this tick.
		if (mProgress != progress)
		{
			Progress = progress;
			progress = Progress;
		}
		else
		{
			updateAnimation();
		}
	}

	#region Interface
	/// <summary>
	/// Play animation if this animated mesh was paused
	/// </summary>
	
	public void Play(float DuringTime)
	{
		mTimeToPlay = DuringTime;
		Play();
	}

	public void Play()
	{
		IsPlaying = true;
		if(onPlay != null)
		{
			onPlay(this);
		}
	}
	
	/// <summary>
	/// Pause if this animated mesh was playing
	/// </summary>
	public void Pause()
	{
		IsPlaying = false;
		if(onPause != null)
		{
			onPause(this);
		}
	}
	
	/// <summary>
	/// This overload plays for AfterTime seconds and then pauses.
	/// </summary>
	public void Pause(float AfterTime)
	{
		Play(AfterTime);
	}
	#endregion

	#region Service
	/// <summary>
	/// Update mesh animation because of progress or Play/Pause, reverse, UpdateToState methods.
	/// </summary>
	private void updateAnimation()
	{
		if(IsPlaying)
		{
			// A negative direction runs the clock backward. A negative time wraps around to a frame
			// index from the end.
			mCurretTime += Time.deltaTime * mDirection;
			
			// FPS is given a floor to avoid dividing by zero, and the field itself is updated.
			if(FPS < 0.01f)
			{
				FPS = 0.01f;
			}
			
			mFrameTime = 1f / FPS;
			
			if(mTotalFrames > 0)
			{
				mCurrentFrame = ((int)(mCurretTime / mFrameTime) % mTotalFrames + mTotalFrames) % mTotalFrames;

				mMeshFiller.mesh = frames[mCurrentFrame];
				CheckCurrentFrame();
				
				mProgress = progress = (float)mCurrentFrame / (float)mTotalFrames;
			}
			
			if(mTimeToPlay > 0f)
			{
				mTimeToPlay -= Time.deltaTime;
				if(mTimeToPlay <= 0f)
				{
					Pause();
				}
			}
		}
		
		if(DestroyDelay > 0)
		{
			DestroyDelay -= Time.deltaTime;
			
			if(DestroyDelay <= 0f)
			{
				if(onSelfDestroy != null)
				{
					onSelfDestroy(this);
				}
				mMeshFiller.mesh = mFinishMesh;
				Destroy(this);
			}
		}
	}

	/// <summary>
	/// Service method.
	/// </summary>
	private void CheckCurrentFrame()
	{
		// Reaching the target removes it. The animation pauses only if autostop was requested.
		if(mCurrentFrame == mTargetFrame)
		{
			if(mTargetFrameAutoStop)
			{
				IsPlaying = false;
				
				if(onPause != null)
				{
					onPause(this);
				}
			}
			
			mDirection = 1f;
			mTargetFrame = -1;
		}
	}

	#endregion
	
	void Destroy()
	{
		mMeshFiller = null;
		frames.Clear();
		frames = null;
		mInitMesh = null;
	}
}
