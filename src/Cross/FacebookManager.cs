/*
 * Wraps the Facebook Unity SDK's FB calls in static methods for init, login, logout, app requests,
 * feed posts, friend and score queries and profile pictures. A scene singleton supplies inspector
 * settings, an optional filter object shown while a dialog is pending, and a host for coroutines.
 * Login always goes through Init, and app requests or feed posts made while logged out are queued
 * behind init and a login, so callers may start them before the SDK is ready. One static status
 * value records the pending login or dialog, makes a repeat call return a null result at once, and
 * is reset in each SDK callback. Static listener lists hear every login and logout, and
 * AppDailyUniqueValidRequestUser keeps a per-day list of invited ids in PlayerPrefs to cap
 * requests at appRequestLimit.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Cross
{
    /// <summary>
    /// Static state lives on the class, while inspector fields live on the scene instance; the
    /// private static properties below read those fields through
    /// Singleton&lt;FacebookManager&gt;.Instance and fall back to defaults when no instance exists.
    /// </summary>
    public class FacebookManager : Singleton<FacebookManager>
    {

        /// <summary>
        /// Member names are sent as text through ToString() in Graph query strings and form fields,
        /// so renaming a member changes the request; GetFriends turns only id, first_name and
        /// scores into query parts and ignores the rest.
        /// </summary>
        public enum Fields
        {
            me,
            id,
            first_name,
            application,
            score,
            picture,
            friends,
            scores,
        }

        /// <summary>
        /// Holder for parsed reply data returned by FacebookUtility.Deserialize;
        /// AppDailyUniqueValidRequestUser reads only its to array of recipient ids.
        /// </summary>
        public class Result
        {
            public class Data
            {
                public string id;
                public string first_name;
                public User user;
                public int score;
                public Application application;
            }

            public class Friend
            {
                public Data[] data;
            }

            public class Paging
            {
                public string next;
            }

            public class Scores
            {
                public Data[] data;
            }

            public class User
            {
                public string name;
                public string id;
                public bool installed;
                public Texture2D texture;
            }

            public class Application
            {
                public string name;
                /// <summary>
                /// The @ escapes the C# keyword so the field can still be named namespace.
                /// </summary>
                public string @namespace;
                public string id;
            }

            public bool is_logged_in;
            public string user_id;
            public string access_token;
            public string access_token_expires_at;
            public string request;
            public string[] to;
            public string id;
            public string first_name;
            public Friend friends;
            public Paging paging;
            public Scores scores;
            public Data[] data;
        }

        /// <summary>
        /// The member name is sent as the type parameter of the picture URL built by GetPictureUrl.
        /// </summary>
        public enum PictureType
        {
            square,
            small,
            normal,
            large,
        }

        /// <summary>
        /// Seconds, summed from Time.deltaTime, that LogoutThread keeps polling FB.IsLoggedIn
        /// before it gives up and runs the logout callbacks anyway.
        /// </summary>
        public const float LogoutTimeout = 10;

        /// <summary>
        /// Link used by the Feed overload that takes no link URL, read through AppUrl.
        /// </summary>
        public string appUrl;
        /// <summary>
        /// Daily cap on distinct request recipients in AppDailyUniqueValidRequestUser; with no
        /// instance the proxy yields 0, and that method then returns an empty list on the day's
        /// first call and null afterwards.
        /// </summary>
        public int appRequestLimit;

        /// <summary>
        /// When set, each finished login also reports the device id and Facebook user id through
        /// FacebookService.Login.
        /// </summary>
        public bool useServer;

        /// <summary>
        /// Optional object shown while a login, logout, request or feed dialog is pending and
        /// hidden in its callback; SetFilter does nothing when it is unset.
        /// </summary>
        public GameObject filter;

        /// <summary>
        /// Permission scope passed to FB.Login by the overloads that take none.
        /// </summary>
        readonly string permission = string.Empty;

        /// <summary>
        /// Set by OnInitComplete and never cleared; while false, actions given to
        /// InitCompleteExecuteAndRegister are queued instead of run.
        /// </summary>
        private static bool initialized = false;
        private static List<Action> initComplete;
        /// <summary>
        /// Called with the login result after every login callback, and with null when init finds a
        /// session already logged in.
        /// </summary>
        private static List<Action<FBResult>> loginComplete;
        /// <summary>
        /// Called only when LogoutThread finishes, not when Logout returns early because the user
        /// was already logged out.
        /// </summary>
        private static List<Action> logoutComplete;

        /// <summary>
        /// Device identity for the server login, falling back to Android.UserData.MacAddress when
        /// Android.UserData.DeviceId is null or empty.
        /// </summary>
        public static string DeviceId { get { return string.IsNullOrEmpty(Android.UserData.DeviceId) ? Android.UserData.MacAddress : Android.UserData.DeviceId; } }
        /// <summary>
        /// These proxies return empty, 0 or false when no instance exists, so static callers never
        /// dereference a missing instance.
        /// </summary>
        private static string Permission { get { return Singleton<FacebookManager>.Instance == null ? string.Empty : Singleton<FacebookManager>.Instance.permission; } }
        private static string AppUrl { get { return Singleton<FacebookManager>.Instance == null ? string.Empty : Singleton<FacebookManager>.Instance.appUrl; } }
        private static int AppRequestLimit { get { return Singleton<FacebookManager>.Instance == null ? 0 : Singleton<FacebookManager>.Instance.appRequestLimit; } }
        private static bool UseServer { get { return Singleton<FacebookManager>.Instance == null ? false : Singleton<FacebookManager>.Instance.useServer; } }
        public static bool Initialized { get { return initialized; } }
        public static Status CurrentStatus { get { return status; } }
        /// <summary>
        /// Only one operation is tracked at a time: a feed started while a request is pending
        /// overwrites Request with Feed, and whichever callback arrives first resets it to None.
        /// </summary>
        private static Status status;

        public enum Status
        {
            None,
            Initialize,
            Login,
            Logout,
            Feed,
            Request,
        }

        /// <summary>
        /// Brings the session to the state given by active; result gets the SDK result only when a
        /// real login runs, and null when the state already matches or after logout finishes.
        /// </summary>
        public static void SetActive(bool active, Action<FBResult> result)
        {
            if (active)
            {
                if (FB.IsLoggedIn)
                {
                    if (result != null)
                    {
                        result(null);
                    }
                }
                else
                {
                    Action<FBResult> r = delegate(FBResult fbr)
                    {
                        if (result != null)
                        {
                            result(fbr);
                        }
                    };
                    Login(r);
                }
            }
            else
            {
                if (FB.IsLoggedIn)
                {
                    Logout(delegate()
                    {
                        if (result != null)
                        {
                            result(null);
                        }
                    });
                }
                else
                {
                    if (result != null)
                    {
                        result(null);
                    }
                }
            }
        }

        void Awake()
        {
            // When base.Awake() returns true, Awake ends here and Init is not started.
            if (base.Awake())
            {
                return;
            }
            Init(null);
        }

        /// <summary>
        /// Starts SDK initialization once; later calls, including those made while it is still
        /// running, only hand result to InitCompleteExecuteAndRegister, which runs it now or queues
        /// it for OnInitComplete.
        /// </summary>
        static void Init(Action result)
        {
            if (initialized || status == Status.Initialize)
            {
                if (result != null)
                {
                    InitCompleteExecuteAndRegister(result);
                }
                return;
            }
            status = Status.Initialize;
            // Order in the SDK callback: OnInitComplete sets initialized and drains the queue
            // first, then result runs, then login listeners are replayed with null if the SDK
            // restored a session, then the optional server login.
            Facebook.InitDelegate init = delegate()
            {
                OnInitComplete();

                if (result != null)
                {
                    result();
                }

                if (FB.IsLoggedIn && loginComplete != null && loginComplete.Count > 0)
                {
                    for (int i = 0, iMax = loginComplete.Count; i < iMax; i++)
                    {
                        if (loginComplete[i] == null)
                        {
                            continue;
                        }
                        loginComplete[i](null);
                    }
                }

                if (UseServer && FB.IsLoggedIn)
                {
                    FacebookService.Login(DeviceId, FB.UserId);
                }
            };
            FB.Init(init, OnHideUnity, null);
        }

        /// <summary>
        /// Skips when there is no instance or filter, or when the filter is already in the wanted
        /// state, so repeated calls from several callbacks do not call SetActive again.
        /// </summary>
        static void SetFilter(bool active)
        {
            if (Singleton<FacebookManager>.Instance == null || Singleton<FacebookManager>.Instance.filter == null || Singleton<FacebookManager>.Instance.filter.activeSelf == active)
            {
                return;
            }
            Singleton<FacebookManager>.Instance.filter.SetActive(active);
        }

        /// <summary>
        /// If it has been initialized, call immediately.
        /// If it is called before initialization, call after initialization.
        /// </summary>
        /// <param name="init">Init.</param>
        public static void InitCompleteExecuteAndRegister(params Action[] init)
        {
            // Null or empty input returns before the queue is created. Before init, non-null
            // actions are appended and run later by OnInitComplete; after init, they run at once
            // in argument order and are not stored.
            if (init == null || init.Length <= 0)
            {
                return;
            }
            if (initComplete == null)
            {
                initComplete = new List<Action>();
            }
            if (initialized)
            {
                for (int i = 0, iMax = init.Length; i < iMax; i++)
                {
                    if (init[i] == null)
                    {
                        continue;
                    }
                    init[i]();
                }
            }
            else
            {
                for (int i = 0, iMax = init.Length; i < iMax; i++)
                {
                    if (init[i] == null)
                    {
                        continue;
                    }
                    initComplete.Add(init[i]);
                }
            }
        }

        /// <summary>
        /// Runs in the SDK init callback. Nulls are removed from the back so RemoveAt does not
        /// shift entries not yet checked, then the rest run in registration order.
        /// </summary>
        private static void OnInitComplete()
        {
            initialized = true;
            status = Status.None;

            if (initComplete != null && initComplete.Count > 0)
            {
                for (int i = initComplete.Count - 1; i >= 0; i--)
                {
                    if (initComplete[i] == null)
                    {
                        initComplete.RemoveAt(i);
                    }
                }
                for (int i = 0, iMax = initComplete.Count; i < iMax; i++)
                {
                    initComplete[i]();
                }
            }

            Debug.Log("FacebookManager.OnInitComplete");
        }

        /// <summary>
        /// Receives the SDK's hide notification and only logs it; nothing is paused or resumed
        /// here.
        /// </summary>
        private static void OnHideUnity(bool shown)
        {
            Debug.Log("OnHideUnity");
        }

        public static void Login()
        {
            Login(null);
        }

        /// <summary>
        /// Uses the inspector permission string through Permission, which is empty when no instance
        /// exists.
        /// </summary>
        public static void Login(Action<FBResult> result)
        {
            Login(Permission, result);
        }

        /// <summary>
        /// The body runs inside Init(r), so a login asked for before the SDK is ready waits in the
        /// init queue. The callback hides the filter, clears status, hands fbr to result, then to
        /// every login listener, then does the server login if enabled.
        /// </summary>
        public static void Login(string permission, Action<FBResult> result)
        {
            Action r = delegate()
            {
                Facebook.FacebookDelegate login = delegate(FBResult fbr)
                {
                    Debug.Log("FacebookManager.LoginCallback");
                    SetFilter(false);
                    status = Status.None;
                    if (fbr != null)
                    {
                        if (!string.IsNullOrEmpty(fbr.Text))
                        {
                            Debug.Log("FacebookManager.LoginCallback.Text received");
                        }
                        if (!string.IsNullOrEmpty(fbr.Error))
                        {
                            Debug.Log("FacebookManager.LoginCallback.Error : " + fbr.Error);
                        }
                    }
                    if (result != null)
                    {
                        result(fbr);
                    }
                    if (loginComplete != null && loginComplete.Count > 0)
                    {
                        for (int i = 0, iMax = loginComplete.Count; i < iMax; i++)
                        {
                            if (loginComplete[i] == null)
                            {
                                continue;
                            }
                            loginComplete[i](fbr);
                        }
                    }
                    if (UseServer && FB.IsLoggedIn)
                    {
                        FacebookService.Login(DeviceId, FB.UserId);
                    }
                };

                // If already logged in, or a login is already pending, the callback runs at once
                // with null: result and every listener get null and no second dialog opens.
                if (FB.IsLoggedIn || status == Status.Login)
                {
                    if (login != null)
                    {
                        login(null);
                    }
                    return;
                }

                SetFilter(true);
                FB.Login(permission, login);
                status = Status.Login;
            };
            Init(r);
        }

        /// <summary>
        /// Null entries already in the list are pruned back to front, then each non-null argument
        /// is appended; there is no duplicate check, so a delegate registered twice runs twice per
        /// login.
        /// </summary>
        public static void LoginCompleteRegister(params Action<FBResult>[] result)
        {
            if (result == null || result.Length <= 0)
            {
                return;
            }
            if (loginComplete == null)
            {
                loginComplete = new List<Action<FBResult>>();
            }
            for (int i = loginComplete.Count - 1; i >= 0; i--)
            {
                if (loginComplete[i] != null)
                {
                    continue;
                }
                loginComplete.RemoveAt(i);
            }
            for (int i = 0, iMax = result.Length; i < iMax; i++)
            {
                if (result[i] == null)
                {
                    continue;
                }
                loginComplete.Add(result[i]);
            }
        }

        public static void Logout()
        {
            Logout(null);
        }


        public static void Logout(Action result)
        {
            // The wait loop needs a MonoBehaviour to host its coroutine, so a logged-in user with
            // no instance gets an error and result is never called.
            if (FB.IsLoggedIn && Singleton<FacebookManager>.Instance == null)
            {
                Debug.LogError("Logout failured");
                return;
            }

            // Already logged out: result runs at once, while the logout listeners and the filter
            // are left untouched.
            if (!FB.IsLoggedIn)
            {
                if (result != null)
                {
                    result();
                    Debug.Log("FacebookManager.LogoutCallback");
                }
                return;
            }

            SetFilter(true);
            FB.Logout();
            status = Status.Logout;
            // LogoutThread waits for the SDK to report the logout before any callback runs.
            Singleton<FacebookManager>.Instance.StartCoroutine(LogoutThread(result));
        }

        /// <summary>
        /// Polls once per frame until FB.IsLoggedIn is false or LogoutTimeout is reached; at 60
        /// frames per second the 10-second cap is about 600 frames. Both ways end the same: filter
        /// hidden, callback, every logout listener, then status back to None.
        /// </summary>
        private static IEnumerator LogoutThread(Action callback)
        {
            float time = 0;

            while (FB.IsLoggedIn)
            {
                if (time >= LogoutTimeout)
                {
                    Debug.LogError("Logout failured");
                    break;
                }
                time += Time.deltaTime;
                yield return null;
            }

            SetFilter(false);

            if (callback != null)
            {
                Debug.Log("FacebookManager.LogoutCallback");
                callback();
            }

            if (logoutComplete != null && logoutComplete.Count > 0)
            {
                for (int i = 0, iMax = logoutComplete.Count; i < iMax; i++)
                {
                    if (logoutComplete[i] == null)
                    {
                        continue;
                    }
                    logoutComplete[i]();
                }
            }

            status = Status.None;
        }

        /// <summary>
        /// Null entries are pruned back to front, then non-null arguments are appended with no
        /// duplicate check.
        /// </summary>
        public static void LogoutCompleteRegister(params Action[] result)
        {
            if (result == null || result.Length <= 0)
            {
                return;
            }
            if (logoutComplete == null)
            {
                logoutComplete = new List<Action>();
            }
            for (int i = logoutComplete.Count - 1; i >= 0; i--)
            {
                if (logoutComplete[i] != null)
                {
                    continue;
                }
                logoutComplete.RemoveAt(i);
            }
            for (int i = 0, iMax = result.Length; i < iMax; i++)
            {
                if (result[i] == null)
                {
                    continue;
                }
                logoutComplete.Add(result[i]);
            }
        }

        public static void AppRequest(string title, string message, Action<FBResult> callback, params string[] friendId)
        {
            // exe opens the request dialog; when logged out it is queued behind init and passed to
            // Login as its callback, so it runs whatever the login outcome and ignores its
            // argument.
            Action<FBResult> exe = delegate(FBResult result)
            {
                Facebook.FacebookDelegate request = delegate(FBResult fbr)
                {
                    SetFilter(false);
                    status = Status.None;
                    Debug.Log("FacebookManager.AppRequestCallback");
                    if (fbr != null)
                    {
                        if (!string.IsNullOrEmpty(fbr.Text))
                        {
                            Debug.Log("FacebookManager.AppRequestCallback.Text : " + fbr.Text);
                        }
                        if (!string.IsNullOrEmpty(fbr.Error))
                        {
                            Debug.Log("FacebookManager.AppRequestCallback.Error : " + fbr.Error);
                        }
                    }

                    if (callback != null)
                    {
                        callback(fbr);
                    }
                };

                // An empty id array becomes null so the no-recipient form of FB.AppRequest below
                // is used.
                if (friendId != null && friendId.Length <= 0)
                {
                    friendId = null;
                }

                // A request already pending makes this call return null to callback without
                // opening a second dialog.
                if (status == Status.Request)
                {
                    if (callback != null)
                    {
                        callback(null);
                    }
                    return;
                }

                if (friendId == null || friendId.Length <= 0)
                {
                    FB.AppRequest(message, null, string.Empty, null, null, string.Empty, title, request);
                }
                else
                {
                    FB.AppRequest(message, friendId, string.Empty, null, null, string.Empty, title, request);
                }
                // Filter and status are set after FB.AppRequest returns; the request callback
                // clears both.
                SetFilter(true);
                status = Status.Request;
            };

            if (FB.IsLoggedIn)
            {
                exe(null);
            }
            else
            {
                Action login = delegate()
                {
                    Login(exe);
                };
                InitCompleteExecuteAndRegister(login);
            }
        }

        /// <summary>
        /// Daily unique valid request user.
        /// </summary>
        /// <returns>The unique valid request user.</returns>
        /// <param name="result">Result.</param>
        public static List<string> AppDailyUniqueValidRequestUser(FBResult result)
        {
            if (result == null)
            {
                return null;
            }
            // Parses the SDK reply through FacebookUtility.Deserialize and returns null when the
            // reply, the parsed object or its to list is missing or empty.
            Result r = FacebookUtility.Deserialize(result);
            if (r == null || r.to == null || r.to.Length <= 0)
            {
                return null;
            }
            return AppDailyUniqueValidRequestUser(r);
        }

        /// <summary>
        /// Returns which ids in r.to count as new for today and records them in PlayerPrefs under
        /// two fixed keys: a comma-joined id list and the date it belongs to.
        /// </summary>
        public static List<string> AppDailyUniqueValidRequestUser(Result r)
        {
            if (r == null || r.to == null || r.to.Length <= 0)
            {
                return null;
            }
            try
            {
                string userKey = "FacebookManager.AppRequestCount.userKey";
                string dateKey = "FacebookManager.AppRequestCount.dateKey";
                DateTime datePrefs = new DateTime();

                // A missing date key defaults to today, so nothing is cleared on first use; a
                // stored date earlier than today clears the id list, starting a new day's count.
                if (DateTime.TryParse(PlayerPrefs.GetString(dateKey, DateTime.Today.ToString("yyyy/MM/dd")), out datePrefs))
                {
                    if (DateTime.Today > datePrefs)
                    {
                        PlayerPrefs.SetString(userKey, string.Empty);
                    }
                }

                // Today's date is written back on every call, so the clear happens only on the
                // first call of a new day.
                PlayerPrefs.SetString(dateKey, DateTime.Today.ToString("yyyy/MM/dd"));

                string[] separator = new string[] { "," };
                string[] current = null;

                string userPrefs = PlayerPrefs.GetString(userKey, string.Empty);

                if (r.to == null || r.to.Length <= 0)
                {
                    return null;
                }

                // First list of the day: every non-empty id is stored and up to AppRequestLimit
                // are returned. Example with limit 3 and five ids: all five are stored and the
                // first three come back; the limit counts positions, so an empty id among the
                // first three leaves only two. With limit 5 or more the whole array is returned,
                // empty entries included.
                if (string.IsNullOrEmpty(userPrefs))
                {
                    for (int i = 0, iMax = r.to.Length; i < iMax; i++)
                    {
                        if (string.IsNullOrEmpty(r.to[i]))
                        {
                            continue;
                        }
                        if (string.IsNullOrEmpty(userPrefs))
                        {
                            userPrefs = r.to[i];
                        }
                        else
                        {
                            userPrefs = userPrefs + "," + r.to[i];
                        }
                    }
                    if (!string.IsNullOrEmpty(userPrefs))
                    {
                        PlayerPrefs.SetString(userKey, userPrefs);
                    }
                    if (r.to.Length > AppRequestLimit)
                    {
                        List<string> limitedUsers = new List<string>();
                        for (int i = 0, iMax = r.to.Length; i < iMax && i < AppRequestLimit; i++)
                        {
                            if (string.IsNullOrEmpty(r.to[i]))
                            {
                                continue;
                            }
                            limitedUsers.Add(r.to[i]);
                        }
                        return limitedUsers;
                    }
                    return new List<string>(r.to);
                }
                else
                {
                    // Split on commas; once the stored count reaches AppRequestLimit, no one else
                    // counts today and null is returned.
                    current = userPrefs.Split(separator, StringSplitOptions.None);
                    if (current != null && current.Length >= AppRequestLimit)
                    {
                        return null;
                    }
                    List<string> result = new List<string>();
                    // An id is added when the inner loop reaches the last stored entry without a
                    // match, so ids already stored today are left out; an id repeated inside to is
                    // added each time.
                    for (int i = 0, iMax = r.to.Length; i < iMax; i++)
                    {
                        if (string.IsNullOrEmpty(r.to[i]))
                        {
                            continue;
                        }
                        for (int j = 0, jMax = current.Length; j < jMax; j++)
                        {
                            if (string.IsNullOrEmpty(current[j]))
                            {
                                continue;
                            }
                            if (r.to[i] == current[j])
                            {
                                break;
                            }
                            if (j == jMax - 1)
                            {
                                result.Add(r.to[i]);
                            }
                        }
                    }
                    // Every new id is appended to the stored list, including ones the trim below
                    // drops.
                    if (result != null && result.Count > 0)
                    {
                        for (int i = 0, iMax = result.Count; i < iMax; i++)
                        {
                            if (string.IsNullOrEmpty(result[i]))
                            {
                                continue;
                            }
                            if (string.IsNullOrEmpty(userPrefs))
                            {
                                userPrefs = result[i];
                            }
                            else
                            {
                                userPrefs = userPrefs + "," + result[i];
                            }
                        }
                        if (!string.IsNullOrEmpty(userPrefs))
                        {
                            PlayerPrefs.SetString(userKey, userPrefs);
                        }
                    }
                    // The result is cut to the room left. Example: limit 5, three stored ids and
                    // four new ones: the stored list grows to seven and the first two new ids are
                    // returned.
                    if (result != null && result.Count > AppRequestLimit - current.Length)
                    {
                        result.RemoveRange(AppRequestLimit - current.Length, result.Count - (AppRequestLimit - current.Length));
                    }
                    return result;
                }
            }
            finally
            {
                // Sits in finally, so PlayerPrefs is saved on every exit, early returns included.
                Debug.Log("PlayerPrefs.Save();");
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Uses the inspector appUrl as the link, which is empty when no instance exists.
        /// </summary>
        public static void Feed(string linkName, string linkDescription, string imageUrl, Action<FBResult> callback)
        {
            Feed(linkName, linkDescription, AppUrl, imageUrl, callback);
        }

        /// <summary>
        /// Same flow as AppRequest: the dialog opens at once when logged in, otherwise after init
        /// and a login; a second call while a feed is pending returns null to callback.
        /// </summary>
        public static void Feed(string linkName, string linkDescription, string linkUrl, string imageUrl, Action<FBResult> callback)
        {
            Action<FBResult> exe = delegate(FBResult result)
            {
                Facebook.FacebookDelegate feed = delegate(FBResult fbr)
                {
                    SetFilter(false);
                    status = Status.None;
                    Debug.Log("FacebookManager.FeedCallback");
                    if (fbr != null)
                    {
                        if (!string.IsNullOrEmpty(fbr.Text))
                        {
                            Debug.Log("FacebookManager.FeedCallback.Text : " + fbr.Text);
                        }
                        if (!string.IsNullOrEmpty(fbr.Error))
                        {
                            Debug.Log("FacebookManager.FeedCallback.Error : " + fbr.Error);
                        }
                    }
                    if (callback != null)
                    {
                        callback(fbr);
                    }
                };

                if (status == Status.Feed)
                {
                    if (callback != null)
                    {
                        callback(null);
                    }
                    return;
                }

                // Only linkUrl, linkName, linkDescription and imageUrl are filled in; the other
                // string arguments are empty and the properties argument is null.
                FB.Feed(string.Empty, linkUrl, linkName, string.Empty, linkDescription, imageUrl, string.Empty, string.Empty, string.Empty, string.Empty, null, feed);
                status = Status.Feed;
                SetFilter(true);
            };

            if (FB.IsLoggedIn)
            {
                exe(null);
            }
            else
            {
                Action login = delegate()
                {
                    Login(exe);
                };
                InitCompleteExecuteAndRegister(login);
            }
        }

        /// <summary>
        /// Logs the URL, then post as key/value pairs only when its length is even and nonzero,
        /// then the result: null, else its error, else its text, so text is not logged when an
        /// error is present.
        /// </summary>
        static void FacebookDebug(string url, FBResult result, params string[] post)
        {
            Debug.Log("Url : " + url);
            if (post != null && post.Length > 0 && post.Length % 2 == 0)
            {
                for (int i = 0, iMax = post.Length - 1; i < iMax; i += 2)
                {
                    Debug.Log(post[i] + " : " + post[i + 1]);
                }
            }
            if (result == null)
            {
                Debug.Log("FBResult null");
            }
            else if (!string.IsNullOrEmpty(result.Error))
            {
                Debug.Log("FBResult error : " + result.Error);
            }
            else if (!string.IsNullOrEmpty(result.Text))
            {
                Debug.Log("FBResult text : " + result.Text);
            }
        }

        /// <summary>
        /// Builds a form from alternating name and value strings; an empty or odd-length list gives
        /// null. Example: score, 120 becomes one field score=120.
        /// </summary>
        static WWWForm GetForm(params string[] post)
        {
            WWWForm form = null;
            if (post != null && post.Length > 0 && post.Length % 2 == 0)
            {
                form = new WWWForm();
                for (int i = 0, iMax = post.Length - 1; i < iMax; i += 2)
                {
                    form.AddField(post[i], post[i + 1]);
                }
            }
            return form;
        }


        /// <summary>
        /// Returns without calling result when logged out. Fields are deduplicated keeping
        /// first-seen order, then only id and first_name become query fields; scores switches the
        /// call to GetScores and any other value is dropped. With no fields the query asks for id.
        /// </summary>
        public static void GetFriends(int limit, Action<FBResult> result, params Fields[] fields)
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }

            string field = string.Empty;
            bool isScores = false;

            if (fields == null || fields.Length <= 0)
            {
                field = Fields.id.ToString();
            }
            else
            {
                if (fields.Length >= 2)
                {
                    List<Fields> list = new List<Fields>();
                    for (int i = 0, iMax = fields.Length; i < iMax; i++)
                    {
                        bool check = true;
                        for (int j = 0, jMax = list.Count; j < jMax; j++)
                        {
                            if (list[j] == fields[i])
                            {
                                check = false;
                                break;
                            }
                        }
                        if (check)
                        {
                            list.Add(fields[i]);
                        }
                    }
                    fields = list.ToArray();
                }
                for (int i = 0, iMax = fields.Length; i < iMax; i++)
                {
                    if (fields[i] == Fields.scores)
                    {
                        isScores = true;
                    }
                    else if (fields[i] == Fields.id || fields[i] == Fields.first_name)
                    {
                        if (string.IsNullOrEmpty(field))
                        {
                            field = fields[i].ToString();
                        }
                        else
                        {
                            field = field + "," + fields[i].ToString();
                        }
                    }
                }
            }

            // Example: limit 10 with first_name, id, first_name gives
            // /me?fields=friends.limit(10).fields(first_name,id). If only dropped values such as
            // picture are passed, the fields part is empty.
            string url = "/me?fields=friends.limit(" + limit + ").fields(" + field + ")";

            // scores takes precedence over every other field, and the friends query is not sent.
            if (isScores)
            {
                GetScores(limit, result);

            }
            else
            {
                Facebook.FacebookDelegate callback = delegate(FBResult fbr)
                {
                    FacebookDebug(url, fbr);
                    if (result != null)
                    {
                        result(fbr);
                    }
                };
                FB.API(url, Facebook.HttpMethod.GET, callback);
            }
        }

        /// <summary>
        /// Returns without calling result when logged out or when limit is 0 or below. Example:
        /// limit 20 asks for /app/scores?fields=score,user.limit(20).fields(first_name,id).
        /// </summary>
        public static void GetScores(int limit, Action<FBResult> result)
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }

            string url = "/app/scores?fields=score,user.limit(" + limit + ").fields(first_name,id)";

            if (limit <= 0)
            {
                return;
            }

            Facebook.FacebookDelegate callback = delegate(FBResult fbr)
            {
                FacebookDebug(url, fbr);
                if (result != null)
                {
                    result(fbr);
                }
            };
            FB.API(url, Facebook.HttpMethod.GET, callback);
        }

        /// <summary>
        /// Posts score as the form field named by Fields.score to /me/scores; returns without
        /// calling result when logged out.
        /// </summary>
        public static void PostScore(int score, Action<FBResult> result)
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }

            string url = "/me/scores";
            string[] post = { Fields.score.ToString(), score.ToString() };

            Facebook.FacebookDelegate callback = delegate(FBResult fbr)
            {
                Debug.Log("PostScore callback");
                Debug.Log(fbr.Error);
                // The parsed value is discarded; result still receives the raw fbr.
                FacebookUtility.Deserialize(fbr);
                if (result != null)
                {
                    result(fbr);
                }
            };

            Debug.Log("Url : " + url);
            if (post != null && post.Length > 0 && post.Length % 2 == 0)
            {
                for (int i = 0, iMax = post.Length - 1; i < iMax; i += 2)
                {
                    Debug.Log(post[i] + " : " + post[i + 1]);
                }
            }
            WWWForm form = GetForm(post);
            FB.API(url, Facebook.HttpMethod.POST, callback, form);
        }

        /// <summary>
        /// Requests one picture at the size named by type, with no width or height, and passes
        /// facebookId back with the reply so callers running several can match replies to ids.
        /// </summary>
        public static void GetPicture(string facebookId, PictureType type, Action<string, FBResult> result)
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }
            string url = GetPictureUrl(facebookId, type);
            Facebook.FacebookDelegate callback = delegate(FBResult fbr)
            {
                FacebookDebug(url, fbr);
                if (result != null)
                {
                    result(facebookId, fbr);
                }
            };
            FB.API(url, Facebook.HttpMethod.GET, callback);
        }

        /// <summary>
        /// Needs the singleton to host the coroutine; with no instance or no ids, result is called
        /// once with an empty id and null. Returns without calling result when logged out.
        /// </summary>
        public static void GetPicture(PictureType type, Action<string, FBResult> result, params string[] facebookId)
        {
            if (!FB.IsLoggedIn)
            {
                return;
            }
            if (Singleton<FacebookManager>.Instance == null || facebookId == null || facebookId.Length <= 0)
            {
                if (result != null)
                {
                    result(string.Empty, null);
                }
                return;
            }
            Singleton<FacebookManager>.Instance.StartCoroutine(GetPictureThread(type, result, facebookId));
        }

        /// <summary>
        /// Fetches pictures one at a time in the given order; null or empty ids are reported at
        /// once with an empty id and null.
        /// </summary>
        private static IEnumerator GetPictureThread(PictureType type, Action<string, FBResult> result, params string[] facebookId)
        {
            for (int i = 0, iMax = facebookId.Length; i < iMax; i++)
            {
                if (string.IsNullOrEmpty(facebookId[i]))
                {
                    if (result != null)
                    {
                        result(string.Empty, null);
                    }
                    continue;
                }
                bool pending = true;
                Action<string, FBResult> r = delegate(string id, FBResult fbr)
                {
                    if (result != null)
                    {
                        result(id, fbr);
                    }
                    pending = false;
                };
                GetPicture(facebookId[i], type, r);
                // Each request waits a frame at a time until its callback clears pending or the
                // user logs out; after a logout the remaining ids get no callback, since
                // GetPicture checks FB.IsLoggedIn first.
                while (pending && FB.IsLoggedIn)
                {
                    yield return null;
                }
            }
        }

        public static string GetPictureUrl(string facebookId)
        {
            // Defaults to the normal size with no width or height.
            return GetPictureUrl(facebookId, null, null, PictureType.normal);
        }

        public static string GetPictureUrl(string facebookId, PictureType pictureType)
        {
            return GetPictureUrl(facebookId, null, null, pictureType);
        }

        public static string GetPictureUrl(string facebookId, int? width, int? height, PictureType type)
        {
            return GetPictureUrl(facebookId, width, height, type.ToString());
        }

        /// <summary>
        /// Builds a Graph path with optional width, height and type. Each parameter is prefixed
        /// with &amp;, and the query starts with ?g when at least one is set. Example: id 123,
        /// width 50, no height, type square gives /123/picture?g&amp;width=50&amp;type=square; all
        /// empty gives /123/picture.
        /// </summary>
        public static string GetPictureUrl(string facebookId, int? width, int? height, string type)
        {
            string url = "/" + facebookId + "/picture";

            string parameter = string.Empty;

            if (width.HasValue)
            {
                parameter += "&width=" + width;
            }

            if (height.HasValue)
            {
                parameter += "&height=" + height;
            }

            if (!string.IsNullOrEmpty(type))
            {
                parameter += "&type=" + type;
            }

            if (!string.IsNullOrEmpty(parameter))
            {
                url += "?g" + parameter;
            }

            return url;
        }
    }
}
