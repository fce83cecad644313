/*
 * Holds inspector-assigned references to the popup's buttons, label, scroll view, textures and
 * dots; the class itself has no behaviour.
 */
using Garravel;
using UnityEngine;

public class PopupBuyFullVersion : MonoBehaviour {
    public UIButton closeBtn;
    public UIButton buyBtn;
    public UIButton restoreBtn;
    public UILabel buyBtnLabel;
    public UIScrollView scrollView;
    public UIGrid grid;

    public UITexture background;
    public UITexture overlay;
    public UITexture[] slides;
    public UISprite[] dots;
}
