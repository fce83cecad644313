/// <summary>
/// What a scroll bar scrolls: the share of the data the screen shows (0..1), and showing the data
/// from a position given as a ratio (0 = start, 1 = end).
/// </summary>
public interface IScrollBarTarget
{
	float GetScreenToDataRatio();
	void DisplayFrom(float ratio);
}
