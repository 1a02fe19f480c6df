/*
 * Turns string callbacks into static C# events for Google Plus login, token refresh and friend
 * lists. Each public lowercase method takes either a message or a JSON string. Success payloads
 * are parsed into credentials, a token or SocialUser lists, and failure messages are forwarded
 * unchanged. The matching event is raised only when it has subscribers. The events are static, so
 * every subscriber anywhere in the program receives each callback, while the parsing runs on
 * whichever component instance receives the call.
 */
using UnityEngine;
using System.Collections;
using System;
using SocialNetworking;
using Commons.Utils;
using System.Collections.Generic;
using Commons.Models.Users;
using System.Linq;

/// <summary>
/// A MonoBehaviour so it can sit on a scene object; it holds no instance state, only the static
/// delegate fields behind the events.
/// </summary>
public class GooglePlusEventManager : MonoBehaviour {

    /// <summary>
    /// Each event is backed by a private static delegate field with explicit add and remove
    /// accessors, so outside code can only subscribe or unsubscribe, while the raise methods below
    /// invoke the field directly.
    /// </summary>
    static private System.Action<GooglePlusCredentials> _loginSucceded;
    static public event System.Action<GooglePlusCredentials> LoginSucceded
    {
        add { _loginSucceded += value; }
        remove { _loginSucceded -= value; }
    }

    static private System.Action<string> _loginFailed;
    static public event System.Action<string> LoginFailed
    {
        add { _loginFailed += value; }
        remove { _loginFailed -= value; }
    }

    static private System.Action<string> _loginFailedTemporarily;
    static public event System.Action<string> LoginFailedTemporarily
    {
        add { _loginFailedTemporarily += value; }
        remove { _loginFailedTemporarily -= value; }
    }

    static private System.Action<string> _refreshSucceded;
    static public event System.Action<string> RefreshSucceded
    {
        add { _refreshSucceded += value; }
        remove { _refreshSucceded -= value; }
    }

    static private System.Action<string> _refreshFailed;
    static public event System.Action<string> RefreshFailed
    {
        add { _refreshFailed += value; }
        remove { _refreshFailed -= value; }
    }

    static private System.Action<IList<SocialUser>> _friendsLoaded;
    static public event System.Action<IList<SocialUser>> FriendsLoaded
    {
        add { _friendsLoaded += value; }
        remove { _friendsLoaded -= value; }
    }

    static private System.Action<string> _friendsFailed;
    static public event System.Action<string> FriendsFailed
    {
        add { _friendsFailed += value; }
        remove { _friendsFailed -= value; }
    }

    static private System.Action<IList<SocialUser>> _invitableFriendsLoaded;
    static public event System.Action<IList<SocialUser>> InvitableFriendsLoaded
    {
        add { _invitableFriendsLoaded += value; }
        remove { _invitableFriendsLoaded -= value; }
    }

    static private System.Action<string> _invitableFriendsFailed;
    static public event System.Action<string> InvitableFriendsFailed
    {
        add { _invitableFriendsFailed += value; }
        remove { _invitableFriendsFailed -= value; }
    }

    public void loginFailed(string message)
    {
        // A null field means nobody is subscribed; invoking it without this check would throw
        // NullReferenceException.
        if (_loginFailed != null)
        {
            _loginFailed(message);
        }
    }

    public void loginFailedTemporarily(string message)
    {
        if (_loginFailedTemporarily != null)
        {
            _loginFailedTemporarily(message);
        }
    }

    public void loginSuccess(string jsonStr)
    {
        // Turns each escaped slash \/ into a plain slash before parsing, so a\/b becomes a/b; the
        // same step precedes every JSON payload handled here.
        jsonStr = jsonStr.Replace("\\/","/");
        Debug.Log("GooglePlusEventManager.loginSuccess");
        JSONObject jResult = JSONObject.Parse(jsonStr);
        string accountName = jResult.GetString("accountName");
        string accessToken = jResult.GetString("accessToken");
        GooglePlusPerson properties = new GooglePlusPerson();
        properties.Id = jResult.GetString("id");
        properties.Birthday = jResult.GetString("birthday");
        properties.Name = jResult.GetString("displayName");
        // Gender codes map as 0 to Male, 1 to Female and any other value, such as 2 or -1, to
        // Other.
        int gender = jResult.GetInteger("gender");
        switch (gender) 
        {
        case 0:
            properties.Gender = SocialNetworking.Gender.Male;
            break;
        case 1:
            properties.Gender = SocialNetworking.Gender.Female;
            break;
        default:
            properties.Gender = SocialNetworking.Gender.Other;
            break;
        }
        // The account name and access token come from the top level of the payload; the person
        // record carries id, birthday, display name and gender, with PictureUrl left unset.
        GooglePlusCredentials data = new GooglePlusCredentials(accountName, properties, accessToken);

        if (_loginSucceded != null)
        {
            _loginSucceded(data);
        }
    }

    public void refreshSuccess(string jsonStr)
    {
        jsonStr = jsonStr.Replace("\\/","/");
        Debug.Log("GooglePlusEventManager.refreshSuccess");
        JSONObject jResult = JSONObject.Parse(jsonStr);
        string accountName = jResult.GetString("accountName");
        string accessToken = jResult.GetString("accessToken");

        if (_refreshSucceded != null)
        {
            // Subscribers receive only the access token string.
            _refreshSucceded(accessToken);
        }
    }

    public void refreshFailed(string message)
    {
        if (_refreshFailed != null)
        {
            _refreshFailed(message);
        }
    }

    /// <summary>
    /// Builds a SocialUser tagged as GooglePlus from one friend object's id, displayName and image
    /// fields. The fifth argument is true exactly when image is null or empty, and the sixth is
    /// always true.
    /// </summary>
    private SocialUser MapSocialUser(JSONObject friend)
    {
        string id = friend.GetString("id");
        string name = friend.GetString("displayName");
        string image = friend.GetString("image");
        
        SocialUser result = new SocialUser(Commons.Models.Social.SocialNetwork.GooglePlus,
                                           id,
                                           name,
                                           image,
                                           string.IsNullOrEmpty(image),
                                           true);
        Debug.Log("google plus user: " + result);
        return result;
    }

    public void friendsLoaded(string jsonStr)
    {
        jsonStr = jsonStr.Replace("\\/", "/");
        Debug.LogFormat("GooglePlusEventManager.friendsLoaded-> json: {0}", jsonStr);

        // The payload must be a JSON array of friend objects and each element's Obj is mapped, so
        // an empty array yields an empty list that is still delivered to subscribers.
        JSONArray jsonData = JSONArray.Parse(jsonStr);
        IList<SocialUser> result = jsonData
            .Select(jFriend => MapSocialUser(jFriend.Obj))
            .ToList();

        if (_friendsLoaded != null)
        {
            _friendsLoaded(result);
        }
    }

    public void friendsFailed(string message)
    {
        Debug.LogFormat("friendsFailed. {0}", message);
        if (_friendsFailed != null)
        {
            _friendsFailed(message);
        }
    }

    /// <summary>
    /// Same parsing as friendsLoaded, but the list goes to InvitableFriendsLoaded subscribers.
    /// </summary>
    public void invitableFriendsLoaded(string jsonStr)
    {
        jsonStr = jsonStr.Replace("\\/", "/");
        Debug.LogFormat("GooglePlusEventManager.invitableFriendsLoaded-> json: {0}", jsonStr);

        JSONArray jsonData = JSONArray.Parse(jsonStr);
        IList<SocialUser> result = jsonData
            .Select(jFriend => MapSocialUser(jFriend.Obj))
            .ToList();

        if (_invitableFriendsLoaded != null)
        {
            _invitableFriendsLoaded(result);
        }
    }

    public void invitableFriendsFailed(string message)
    {
        Debug.LogFormat("friendsFailed. {0}", message);
        if (_invitableFriendsFailed != null)
        {
            _invitableFriendsFailed(message);
        }
    }
}
