// Stand-in for Stan's Assets' AN_PlusButton, the native Google +1 button: it keeps what the game sets
// (where it sits, whether it shows) and draws nothing.
using UnityEngine;

public enum AN_PlusBtnSize
{
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}

public enum AN_PlusBtnAnnotation
{
	ANNOTATION_INLINE,
	ANNOTATION_BUBBLE,
	ANNOTATION_NONE
}

public class AN_PlusButton
{
	public AN_PlusButton(string url, AN_PlusBtnSize btnSize, AN_PlusBtnAnnotation annotation)
	{
		this.url = url;
		this.size = btnSize;
		this.annotation = annotation;
		this.IsShowed = true;
	}

	private readonly string url;
	private readonly AN_PlusBtnSize size;
	private readonly AN_PlusBtnAnnotation annotation;
	private TextAnchor gravity;
	private bool IsShowed;

	public void SetGravity(TextAnchor btnAnchor)
	{
		gravity = btnAnchor;
	}

	public void Show()
	{
		IsShowed = true;
	}

	public void Hide()
	{
		IsShowed = false;
	}
}
