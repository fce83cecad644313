/*
 * Asset path strings for shared menu elements: an image loader placeholder, a popup container and
 * a preloader.
 */
using UnityEngine;

public class IndependendComponentList 
{
    public const string IMAGE_LOADER_PLACEHOLDER                    = "Mobile/MenuScreens/Elements/ImageLoaderPlaceholder";
    public const string POPUP_CONTAINER                             = "Mobile/MenuScreens/Elements/PopupContainer";
    public const string POPUP_PRELOADER                             = "Mobile/MenuScreens/Elements/Preloader";
}
