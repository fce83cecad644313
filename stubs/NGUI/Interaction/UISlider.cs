// Stand-in for NGUI 3.x (Tasharen Entertainment): UISlider, a progress bar the player drags.
// Written from the game's calls; not the NGUI source.

public class UISlider : UIProgressBar
{
}
