using UnityEngine;
using midavik;

/// <summary>
/// Puts the player's avatar, of the player's gender and wearing the items equipped, into a
/// screen's avatar place.
/// </summary>
public static class AvatarFactory
{
	private const string AVATAR_PATH = "MainWelririx/Avatars/Avatar-";

	public static AvatarMeshSelector GetAvatar(GameObject container)
	{
		User user = Facade.InstanceFacade.data.User;

		GameObject prototype = Facade.prefabFactory.GetPrototype(AVATAR_PATH + user.gender) as GameObject;
		GameObject avatar;
		if (prototype != null)
		{
			avatar = NGUITools.AddChild(container, prototype);
		}
		else
		{
			avatar = new GameObject("Avatar-" + user.gender);
			avatar.transform.parent = container.transform;
		}

		AvatarMeshSelector selector = avatar.GetComponent<AvatarMeshSelector>();
		if (selector == null)
		{
			selector = avatar.AddComponent<AvatarMeshSelector>();
		}
		selector.UpdateView(SQLite.Instance.Items.getForUser(user._id, true));
		return selector;
	}
}
