/*
 * Signs the player in through the SPFacebook singleton. It fills the RemoteSettings provider
 * fields with the access token, a "fb-" prefixed user id, the user info and a filtered friends
 * list, then raises complete and removes itself. Execute starts Init. OnInit either opens a login
 * with the "user_friends" permission or, when already logged in, goes straight to OnAuth. OnAuth
 * skips loading if PROVIDER_FRIENDS is already set; otherwise the flow runs through updateUserId,
 * OnUserDataLoaded and the friends request to onFriendsResult. Each exit calls complete without a
 * null check, so a listener must be attached before Execute.
 */
using System.Collections.Generic;
using System.Collections;
using Facebook;
using JsonFx.Json;
using UnityEngine;

public class CheckFacebook : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;

    public bool isSettingsLocked;

    private bool _isConnecting;
    
    public void Execute()
    {
        isSettingsLocked = false;
        
        SA_Singleton<SPFacebook>.instance.OnInitCompleteAction += OnInit;
        SA_Singleton<SPFacebook>.instance.OnFocusChangedAction += OnFocusChanged;
             
        SA_Singleton<SPFacebook>.instance.Init();                
    
    }

    private void OnInit()
    {
        // Detached at once so later init callbacks from the shared singleton do not restart this
        // flow.
        SA_Singleton<SPFacebook>.instance.OnInitCompleteAction -= OnInit;
        
        _isConnecting = true;

        if (!SA_Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction += OnAuth;
            SA_Singleton<SPFacebook>.instance.Login("user_friends");
        }
        else
        {
            // Already logged in: OnAuth is called directly with a null result, which it never
            // reads.
            OnAuth (null);
        }
    }

    private void OnAuth(FBResult result)
    {
        // OnAuth is subscribed again for every login attempt, including the retry in
        // OnUserDataLoaded, so it detaches itself each time it runs.
        SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction -= OnAuth;
        if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            // A non-null friends list counts as data already loaded, so only the deferred
            // completion runs. This includes the empty list stored after a failed friends request.
            if (RemoteSettings.PROVIDER_FRIENDS == null)
            {
                loginSuccess();
            }
            else
            {
                // Started by name, so the string must match the coroutine method. Waiting for end
                // of frame keeps complete out of the auth callback's call.
                StartCoroutine("cleanUpTask");
            }
            
        }
        else
        {
            loginFail();
        }
   
    }

    /// <summary>
    /// Game time is frozen at timeScale 0 while the app is out of focus and set back to 1 when
    /// focus returns.
    /// </summary>
    private void OnFocusChanged (bool focus)
    {
        
        if(!focus)  {
            Time.timeScale = 0f;
        } else {
            Time.timeScale = 1f;
        } 
    }

    private IEnumerator cleanUpTask()
    {
        
        yield return new WaitForEndOfFrame();
        complete(this);
        GameObject.Destroy(this);
    }

    private void updateUserId()
    {
        SA_Singleton<SPFacebook>.instance.OnUserDataRequestCompleteAction += OnUserDataLoaded;
        SA_Singleton<SPFacebook>.instance.LoadUserData();
    }

    private void OnUserDataLoaded (FBResult result)
    {
        SA_Singleton<SPFacebook>.instance.OnUserDataRequestCompleteAction -= OnUserDataLoaded;

        // On a user-data error the provider fields are cleared and a fresh login starts. That
        // leads back into OnAuth and, on success, into another user-data request.
        if (result.Error != null)
        {
            RemoteSettings.PROVIDER_TOKEN    = null;
            RemoteSettings.PROVIDER_ID       = null;
            RemoteSettings.PROVIDER_DATA     = null;

            SA_Singleton<SPFacebook>.instance.Logout();
            
            SA_Singleton<SPFacebook>.instance.OnAuthCompleteAction += OnAuth;
            _isConnecting = true;
            SA_Singleton<SPFacebook>.instance.Login("user_friends");
        }
        else
        {
            RemoteSettings.PROVIDER_TOKEN    = SA_Singleton<SPFacebook>.instance.AccessToken;
            RemoteSettings.PROVIDER_ID       = "fb-"+SA_Singleton<SPFacebook>.instance.userInfo.id;
            RemoteSettings.PROVIDER_DATA     = SA_Singleton<SPFacebook>.instance.userInfo;

            // Links the game user's record to the Facebook id before the friends list is
            // requested.
            Facade.InstanceFacade.data.dataProvider.Users.setFacebookId(Facade.InstanceFacade.data.User._id, SA_Singleton<SPFacebook>.instance.userInfo.id);

            // Requests the friends edge with the URL-encoded field list installed, name and
            // picture.
            FB.API(SA_Singleton<SPFacebook>.instance.userInfo.id +"/friends?fields=installed%2C%20name%2C%20picture", Facebook.HttpMethod.GET, onFriendsResult, null);
            
        }
        
    }

    private void onFriendsResult(FBResult response)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string,object>>();
        
        if (response.Error != null)
        {
            // A failed request still stores an empty list, so PROVIDER_FRIENDS becomes non-null
            // and later runs take the early-completion path in OnAuth.
            RemoteSettings.PROVIDER_FRIENDS = list;
            complete(this);
            GameObject.Destroy(this);
            return;
        }
        else
        {
            var dict = JsonReader.Deserialize<Dictionary<string, object>>(response.Text);

            if (dict.ContainsKey("data"))
            {
                object[] arr = dict["data"] as object[];

                Debug.Log(arr + " " + dict["data"].GetType());

                for (int i = 0; i < arr.Length; i++)
                {
                    Dictionary<string, object> dictionary = arr[i] as Dictionary<string, object>;

                    // Only entries carrying an "installed" key are kept. A response without "data"
                    // leaves the list empty.
                    if (dictionary.ContainsKey("installed"))
                    {
                        list.Add(dictionary);
                    }
                }
            }

            RemoteSettings.PROVIDER_FRIENDS = list;
            complete(this);
            GameObject.Destroy(this);
        }

        
    }

    private void checkConnectStatus()
    {
        if (_isConnecting)
        {
            connectionCleanUp();
        }
    }

    private void connectionCleanUp()
    {
        _isConnecting = false;
    }

    private void loginSuccess()
    {
        connectionCleanUp();
        updateUserId();
    }

    private void loginFail()
    {
        connectionCleanUp();

        // On failure the session is logged out and the provider fields are cleared, and the task
        // still reports through complete.
        SA_Singleton<SPFacebook>.instance.Logout();
        
        RemoteSettings.PROVIDER_TOKEN    = null;
        RemoteSettings.PROVIDER_ID       = null;
        RemoteSettings.PROVIDER_DATA     = null;

        complete(this);
        GameObject.Destroy(this);
    }
}
