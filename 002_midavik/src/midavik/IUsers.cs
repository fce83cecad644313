using System.Collections.Generic;

namespace midavik
{
	/// <summary>
	/// The player profile table as the game reads and changes it (Users).
	/// </summary>
	public interface IUsers
	{
		bool hasUser();
		User getUser(string user_id = null);
		string createUser(Users.GENDER gender, string username = "", string facebook_id = "");
		void setFacebookId(string user_id, string facebookId);
		DataRow getUserAttributes(string user_id);
		void addItem(string user_id, object item_id, int active = 1, int looted = 0);
		void removeItem(string user_id, object item_id);
		DataTable getNewCategorys(string user_id);
		void unsetNewCategory(Items.CATEGORY category, string user_id);
		bool alterCrystals(string user_id, int nrOfCrystals);
	}
}
