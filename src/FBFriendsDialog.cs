/*
 * Lists Facebook friends with their best stage and score. ShowDialog activates and animates the
 * dialog and, given a list, AddFriends clones one row per friend into scrollViewContent, or a
 * not-found row when the list is empty, then appends an invite row last. Each row is bound to the
 * friend's name, id and the two statistics, and binding starts its avatar download. Hiding plays a
 * click, then deactivates at once or after DialogHide.
 */
using System.Collections;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class FBFriendsDialog : MonoBehaviour
{

    public GameObject scrollViewContent;
    public FBFriendItem cell;
    public GameObject FriendsNotFoundItem;
    public GameObject InviteFriendsItem;

    [Space(10)]
    public UIFXController uifxController;

    private Animator animator;

    public void ShowDialog()
    {
        // The parameterless form shows the dialog without adding any rows.
        ShowDialog(null);
    }

    public void ShowDialog(List<FriendInfo> friends)
    {
        gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        animator.speed = 2;
        animator.Play("DialogShow");

        if (friends != null){
            AddFriends(friends);
        }
    }

    /// <summary>
    /// Nothing here removes earlier rows, so every call appends to what scrollViewContent already
    /// holds.
    /// </summary>
    private void AddFriends(List<FriendInfo> friends){
        if (friends.Count > 0)
        {
            foreach (var item in friends)
            {
                // A friend lacking a statistic shows 0; if a name appears twice, the later value
                // wins.
                var _bestscore = 0;
                var _bestStage = 0;
                foreach (var statistic in item.Profile.Statistics)
                {
                    if (statistic.Name == "Best Score")
                    {
                        _bestscore = statistic.Value;
                    }

                    if (statistic.Name == "Best Stage")
                    {
                        _bestStage = statistic.Value;
                    }
                }

                var go = Instantiate(cell);
                // Instantiate copies the template's active state, so the clone is switched on
                // here; SetParent with false keeps its local layout values rather than its world
                // position.
                go.gameObject.SetActive(true);
                go.transform.SetParent(scrollViewContent.GetComponent<RectTransform>(), false);
                go.Bind(item.FacebookInfo.FullName, item.FacebookInfo.FacebookId, _bestStage.ToString(), _bestscore.ToString());
            }
        }
        else
        {
            var go = Instantiate(FriendsNotFoundItem);
            go.SetActive(true);
            go.transform.SetParent(scrollViewContent.GetComponent<RectTransform>(), false);
        }
        
		// The invite row is added on both branches, after the friend or not-found rows.
		var goInviteFriends = Instantiate(InviteFriendsItem);
		goInviteFriends.SetActive(true);
        goInviteFriends.transform.SetParent(scrollViewContent.GetComponent<RectTransform>(), false);
    }

    public void HideDialog()
    {
        // HideDialog(bool) plays the click.
        HideDialog(false);
    }

    public void HideDialog(bool animated)
    {
        uifxController.ButtonClick();
        if (animated)
        {
            animator.Play("DialogHide");
            StartCoroutine(OnAnimationCloseCompleted());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private IEnumerator OnAnimationCloseCompleted()
    {
        yield return null;  // spacer frame
        var animName = animator.GetCurrentAnimatorClipInfo(0)[0].clip.name;
        while (animName == "DialogHide")
        {
            var animInfo = animator.GetCurrentAnimatorClipInfo(0);
            if(animInfo.Length == 0)
                break;                
            animName = animInfo[0].clip.name;
            yield return null;  // spacer frame
        }

        gameObject.SetActive(false);
    }
}
