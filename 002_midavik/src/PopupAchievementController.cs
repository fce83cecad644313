/*
 * Shows an achievement popup. Init takes the Achievement from the screen data, picks gold or
 * silver art, fills in the name and description, marks the achievement seen for the current user
 * and plays one of two sounds. A click on the view closes the popup, and Clean detaches that
 * handler.
 */
using UnityEngine;
using midavik;
using System;

public class PopupAchievementController : SimpleScreen {
    private UIEventTrigger _btn;

    void Awake() {

    }

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);

        Achievement achievement = data.data["achievement"] as Achievement;
        User user = Facade.InstanceFacade.data.User;

        // Gold only for the final step of its group, where group_order equals group_count.
        bool isGold = achievement.group_order == achievement.group_count;

        view.transform.Find("Icon_Silver").gameObject.SetActive(!isGold);
        view.transform.Find("Icon_Gold").gameObject.SetActive(isGold);

        view.transform.Find("Name").GetComponent<UILabel>().text = achievement.title.ToUpper();
        view.transform.Find("Description").GetComponent<UILabel>().text = achievement.description.ToUpper();

        _btn = view.GetComponent<UIEventTrigger>();
        EventDelegate.Add(_btn.onClick, onClickClose);

        Facade.InstanceFacade.data.dataProvider.Achievements.markAsSeen(achievement._id, user._id);

        // Even ids play the first sound, and odd ids play the second.
        if ((achievement.id % 2) == 0) {
            Facade.PlaySound(new PlaySoundDescription("new-achievement", new FPlaySoundDescription("main.sfx", 1)));
        } else {
            Facade.PlaySound(new PlaySoundDescription("new-achievement2", new FPlaySoundDescription("main.sfx", 1)));
        }
    }

    public void onClickClose() {
        closePopup();
    }

    public override void Clean() {
        EventDelegate.Remove(_btn.onClick, onClickClose);
        _btn = null;

        base.Clean();
    }

}
