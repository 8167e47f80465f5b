/*
 * Sends invites to the game: a Facebook app request when the player is logged in (otherwise a
 * Facebook login), and a native invite on Android or a friend request on iOS.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class MultiplayerInvitePanel : MonoBehaviour
{
    public void ButtonFacebookHandler()
    {
        // Logging in does not send the request; the player must press the button again after
        // logging in.
        if (NonMonoSingleton<ST_Facebook>.Instance.IsLoggedIn)
        {
            SA_Singleton<SPFacebook>.Instance.AppRequest(SA_Singleton<LocalizationController>.Instance.GetLocalizedString("stickman_fb_invite"));
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // The analytics event is sent with no parameters, right after the request starts.
            ST_AnalyticManager.SendEvent(EventName.MultiplayerInvite, parameters);
        }
        else
        {
			NonMonoSingleton<ST_Facebook>.Instance.LogIn();
        }
    }

    public void ButtonNativeHandler()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GP_AppInviteBuilder lBuilder = new GP_AppInviteBuilder("Stickman Trials");
            lBuilder.SetMessage("Join me for a game of Stickman Trials!");
            lBuilder.SetDeepLink(GameConfig.PLAY_SERVISE_HTTP_PAGE);
            lBuilder.SetCallToActionText("Accept");
            SA_Singleton<GP_AppInvitesController>.Instance.StartInvitationDialog(lBuilder);
        }
        // The two platform checks are separate, so on any other platform, such as the editor, the
        // button does nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GK_FriendRequest lFriendReq = new GK_FriendRequest();
            lFriendReq.Send();

        }
    }
}
