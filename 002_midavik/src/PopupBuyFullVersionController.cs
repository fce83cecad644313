/*
 * Declares the state of the full-version purchase popup, which PopupController builds as a
 * SimpleScreen. Only two string constants and private fields are defined.
 */
using UnityEngine;
using System.Collections;

public class PopupBuyFullVersionController : SimpleScreen
{

    private const string DOT_EMPTY = "Popup-Full-Version-Slider01";
    private const string DOT_FULL = "Popup-Full-Version-Slider02";
    private PopupBuyFullVersion _elm;
    private UICenterOnChild _centerOnChild;
    private Hashtable _productBtns;
    private int _count;
    private bool _isClosing;

}
