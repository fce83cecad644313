/*
 * Base health-bar component whose methods are empty virtual hooks for subclasses. Setting
 * facebookFriendTexture2D stores the texture and then runs _actionOnSetFbTexture, so a subclass
 * that sets this callback reacts to textures assigned after its own setup.
 */
using UnityEngine;

public class IHealthBar : MonoBehaviour
{
	[HideInInspector]
	public float additionalTextureX;
	[HideInInspector]
	public float additionalTextureY;
	[HideInInspector]
	public bool blue;
	[HideInInspector]
	public bool facebookFriend;
	private Texture2D _facebookFriendTexture2D;
	/// <summary>
	/// Null until a subclass assigns it; while it is null, the setter only stores the texture.
	/// </summary>
	protected System.Action _actionOnSetFbTexture;

	[HideInInspector]
	public Texture2D facebookFriendTexture2D
	{
		get { return _facebookFriendTexture2D; }
		set
		{
			_facebookFriendTexture2D = value;
			if (_actionOnSetFbTexture != null) _actionOnSetFbTexture();
		}
	}

	public virtual void showHealthBar()
	{
	}

	public virtual void switchVisibilityOfTextRemotely(bool pIsVisible)
	{
	}

	public virtual void reInitHealthBar(HybridType pType, int pStars)
	{
	}

	public virtual void changeHpProgress(int progressParam, int fullHpParam = 100, bool isDrained = false)
	{
	}

	public virtual void silentChangeHpProgress(int progressParam, int fullHpParam = 100)
	{
	}

	public virtual void setScore(float pScore)
	{
	}
}
