using UnityEngine;

/// <summary>
/// A Loading Screen prefab. 
/// </summary>
public class LoaderScreen : MonoBehaviour
{
	/// <summary>
	/// Public references .....................................................
	/// </summary>
	public string BaseLabel = "Loading";

	private UILabel mText;
	private GUITexture mTexture;
	private UISprite bg;

	private string mCurrentLabel = string.Empty;

	void Awake ()
	{
        // The prefab must have children named "Label" and "BG". "Texture" is optional.
        mText       = gameObject.transform.Find("Label").GetComponent<UILabel>();
		bg			= gameObject.transform.Find ("BG").gameObject.GetComponent<UISprite> ();

		if( gameObject.transform.Find( "Texture" ) != null )
		{
			mTexture	= gameObject.transform.Find ("Texture").GetComponent<GUITexture> ();
		}

        // Showing the loader frees unused assets and drops cached prefab prototypes.
        Resources.UnloadUnusedAssets();
		Facade.prefabFactory.DestroyAllPrototypes ();
	}

	// Use this for initialization
	void Start ()
	{
		// The label is filled in before the first rendered frame.
		Update ();
	}

	void OnDestroy()
	{
		mTexture = null;
		mText = null;
		bg = null;
	}

	// Update is called once per frame
	void Update () 
	{
		mCurrentLabel = BaseLabel;
		// The label gains one dot every third of a second and cycles through 0 to 5 dots.
		int num = (int) ( Time.time * 3);
		num %= 6;

		while( num-- > 0 ) 
		{
			mCurrentLabel += "." ;
		}

		updateLabel ();

		if( mTexture != null )
		{
			mTexture.pixelInset = new Rect( (Screen.width/2), (Screen.height/2), 0, 0);
		}

		if( bg != null )
		{
		}
	}

	/// <summary>
	/// Private methods that are called internally when different variables change .... 
	/// </summary>
	///
	private void updateLabel()
	{
		if( mText != null )
		{
			mText.text = mCurrentLabel;
		}
	}
}
