/*
 * Declares an empty container type whose behaviour comes entirely from Garravel.LazySingleton,
 * keyed on itself.
 */
using UnityEngine;

public class GameplayePopupContainer : Garravel.LazySingleton<GameplayePopupContainer> {

}
