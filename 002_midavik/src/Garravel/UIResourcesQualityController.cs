using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// Picks the quality level of the menu textures from the screen: the postfix names the folder
	/// ("MainWelririx/img" + postfix) holding the textures of that level.
	/// </summary>
	public class UIResourcesQualityController
	{
		private const int HIGH_QUALITY_MIN_HEIGHT = 1200;

		private static UIResourcesQualityController instance;

		public static UIResourcesQualityController Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new UIResourcesQualityController();
				}
				return instance;
			}
		}

		/// <summary>
		/// "_hd" on screens at least HIGH_QUALITY_MIN_HEIGHT pixels high, otherwise empty.
		/// </summary>
		public string CurrentLevelPostfix
		{
			get { return Screen.height >= HIGH_QUALITY_MIN_HEIGHT ? "_hd" : string.Empty; }
		}
	}
}
