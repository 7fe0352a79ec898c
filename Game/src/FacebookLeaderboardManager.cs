/*
 * Fetches the signed-in user's Facebook profile and friend list, turns them into leaderboard
 * entries with the user first, and then loads their profile pictures in small batches. CheckMe,
 * ParseCheckMe, CheckForFriends and ExecuteCheckForFriends form a chain of FB.API callbacks that
 * ends in Connect, which reports success only if EVTALIALogin.loggedIn is true. The gotFriends
 * field caches the result so later CheckMe calls make no request, and Clear resets that cache.
 * UpdateFriendsScores runs CheckMe first and then hands the friend ids and names to
 * ClientBigDBManager. UpdatePics is meant to be polled; it does work only while picsLoading is
 * set, which happens after a fetch or through ForceUpdatePics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class FacebookLeaderboardManager
{
    /// <summary>
    /// Cap on WWW downloads in flight at once; the start loop in UpdatePics breaks as soon as its
    /// loading count reaches this.
    /// </summary>
    public const int PICS_TO_LOAD_AT_ONCE = 3;
    /// <summary>
    /// Cap on http pictures held or downloading. For example, 18 loaded plus 2 loading makes 20, so
    /// UpdatePics evicts unused started pictures and starts nothing new in that pass, because the
    /// counts are not recomputed after eviction.
    /// </summary>
    public const int MAX_LOADED_PICS = 20;
    /// <summary>
    /// One leaderboard row: an id prefixed with "fb", a display name, a picture source, and the
    /// state UpdatePics keeps while loading that picture.
    /// </summary>
    public class FacebookLeaderboardFriend
    {
        public string id;
        public string name;
        /// <summary>
        /// Holds either an http URL, which is downloaded with WWW, or any other string, which is
        /// looked up with AssetManager; after a failed download it becomes facebookEmptyPic.
        /// </summary>
        public string pic;
        /// <summary>
        /// Set once UpdatePics has begun resolving this picture; eviction and download errors clear
        /// it so the picture can be loaded again.
        /// </summary>
        public bool startedLoad;
        public WWW picLoader;
        /// <summary>
        /// Typed as Object because it holds either a WWW texture or an MUITextureAsset.
        /// </summary>
        public UnityEngine.Object picTexture;
        /// <summary>
        /// Set when a texture arrives and cleared on eviction.
        /// </summary>
        public bool 	newPicture;
        /// <summary>
        /// Only read in this class: UpdatePics starts loads only for entries where this is true and
        /// evicts only entries where it is false.
        /// </summary>
        public bool 	picInUse;
        public FacebookLeaderboardFriend(string id, string name, string pic)
        {
            this.id = id;
            this.name = name;
            this.pic = pic;
            newPicture = false;
            startedLoad = false;
            picLoader = null;
            picTexture = null;
            picInUse = false;
        }
    }
    private string facebookId;
    private string facebookName;
    private string facebookPic;
    /// <summary>
    /// After a successful fetch, index 0 is the user. The list is replaced with a new one rather
    /// than cleared.
    /// </summary>
    public List<FacebookLeaderboardFriend> friends = new List<FacebookLeaderboardFriend>();
    /// <summary>
    /// Set only after the friend list has been parsed (or by SkipMe); while it is true, CheckMe
    /// answers without any network call.
    /// </summary>
    internal bool gotFriends;
    /// <summary>
    /// UpdatePics returns at once while this is false; it clears the flag itself when a pass ends
    /// with no download in flight.
    /// </summary>
    internal bool picsLoading;
    public FacebookLeaderboardManager()
    {
        
    }
    /// <summary>
    /// Forgets the cached profile so that the next CheckMe fetches it again.
    /// </summary>
    public void Clear()
    {
        facebookId = null;
        facebookName = null;
        facebookPic = null;
        friends = new List<FacebookLeaderboardFriend>();
        gotFriends = false;
        picsLoading = false;
    }
    /// <summary>
    /// Once friends are cached, no request is made and the outcome depends only on
    /// EVTALIALogin.loggedIn.
    /// </summary>
    public void CheckMe(System.Action successCallback, System.Action failureCallback)
    {
		GeneratedPlugin.DebugLog("FB: CheckMe");
        if (gotFriends)
        {
            if (EVTALIALogin.loggedIn)
            {
                successCallback();
            }
            else
            {
                failureCallback();
            }
            return;
        }
        
        // Checked before any request, so a user who is not logged in gets failure without a
        // network call.
        if (!DALVEROFacebookBinding.IsLoggedIn())
        {
            GeneratedPlugin.DebugLog("Could not check Facebook: Not logged in.");
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        // last_name is requested so that GetName can shorten the display name.
        string queryString = "id,name,last_name,picture";
        Dictionary<string, string> formData = new Dictionary<string, string>() { { "fields", queryString } };
        GeneratedPlugin.DebugLog("Facebook: Making me graph request!");
        FB.API("/me", Facebook.HttpMethod.GET, delegate(FBResult result)
        {
            string text = null;
            // The body is passed on only when there is no error; otherwise text is null and the
            // error string decides the outcome.
            if (string.IsNullOrEmpty(result.Error))
            {
                text = result.Text;
            }
			ParseCheckMe(text, result.Error, successCallback, failureCallback);
        }, formData);
    }
    /// <summary>
    /// Checks that the reply has an id and a name, picks a picture, restarts friends with the user
    /// as the only entry, then chains on to the friends request.
    /// </summary>
    private void ParseCheckMe(string text, string error, System.Action successCallback, System.Action failureCallback)
    {
        if (!object.ReferenceEquals(error, null))
        {
            GeneratedPlugin.DebugLogError("Could not fetch Facebook me: Facebook error: " + error + " " + text);
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        Debug.Log(text);
        object obj = MiniJSON.jsonDecode(text);
        Hashtable data = obj as Hashtable;
        if (object.ReferenceEquals(data, null) || !data.ContainsKey("id") || !data.ContainsKey("name"))
        {
			GeneratedPlugin.DebugLog("Could not fetch Facebook me: Bad result.");
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        // Without a "picture" key the empty picture stays. A silhouette, or picture data that is
        // not an object, also keeps it. Otherwise the returned URL is used.
        string pic = (string)ClientBigDBManager.instance.facebookEmptyPic;
        if (data.ContainsKey("picture"))
        {
            bool isBlank = false;
            Hashtable picData = data["picture"] as Hashtable;
            if (!object.ReferenceEquals(picData, null) && picData.ContainsKey("data"))
            {
                Hashtable innerData = picData["data"] as Hashtable;
                if (!object.ReferenceEquals(innerData, null))
                {
                    if (innerData.ContainsKey("is_silhouette") && innerData["is_silhouette"] is bool && (bool)innerData["is_silhouette"])
                    {
                        isBlank = true;
                    }
                    else
                    {
                        pic = innerData["url"] as string;
                    }
                }
                else
                {
                    isBlank = true;
                }
            }
            // Reached only when a picture entry exists but gave no URL, for example because it has
            // no "data". The pic string is cast to AssetManagerRef so it can be compared with
            // facebookEmptyPic, and it is then replaced by a Graph picture URL built from the id
            // at 64x64.
            if (!isBlank && (AssetManagerRef)pic == ClientBigDBManager.instance.facebookEmptyPic)
            {
                pic = "http://graph.facebook.com/" + data["id"].ToString() + "/picture?width=64&height=64";
            }
        }
        facebookId = data["id"].ToString();
        facebookName = GetName(data);
        facebookPic = pic;
        friends = new List<FacebookLeaderboardFriend>();
        // The user is stored with the same "fb" prefix as friends, so all ids share one format for
        // the leaderboard.
        friends.Add(new FacebookLeaderboardFriend("fb" + facebookId, facebookName, facebookPic));
        // Lets the next UpdatePics poll start loading pictures.
        picsLoading = true;
        CheckForFriends(successCallback, failureCallback);
    }
    private void CheckForFriends(System.Action successCallback, System.Action failureCallback)
    {
        string queryString = "id,name,last_name,picture";
        Dictionary<string, string> formData = new Dictionary<string, string>() { { "fields", queryString } };
        FB.API("/me/friends", Facebook.HttpMethod.GET, delegate(FBResult result)
        {
            string text = null;
            if (string.IsNullOrEmpty(result.Error))
            {
                text = result.Text;
            }
			ExecuteCheckForFriends(text, result.Error, successCallback, failureCallback);
        }, formData);
    }
    /// <summary>
    /// Appends to the list ParseCheckMe started, so the user stays at index 0. Entries without an
    /// id or a name are skipped.
    /// </summary>
    private void ExecuteCheckForFriends(string text, string error, System.Action successCallback, System.Action failureCallback)
    {
        if (!string.IsNullOrEmpty(error))
        {
            GeneratedPlugin.DebugLogError("Could not fetch Facebook friends: Facebook error: " + error + " " + text);
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        Debug.Log(text);
        object obj = MiniJSON.jsonDecode(text);
        Hashtable data = obj as Hashtable;
        if (object.ReferenceEquals(data, null) || !data.ContainsKey("data"))
        {
			GeneratedPlugin.DebugLog("Could not fetch Facebook friends: Bad result.");
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        ArrayList fbFriends = data["data"] as ArrayList;
        foreach (object friend in fbFriends)
        {
            Hashtable friendData = friend as Hashtable;
            if (!friendData.ContainsKey("id") || friendData["id"] == null || !friendData.ContainsKey("name") || friendData["name"] == null)
            {
                GeneratedPlugin.DebugLog("Facebook friend missing id or name.");
                continue;
            }
            string fullId = "fb" + friendData["id"].ToString();
            string pic = (string)ClientBigDBManager.instance.facebookEmptyPic;
            // Unlike the user's own picture, a returned URL is never used here. Any picture field
            // that is not a silhouette gives a Graph URL built from the id. For example, id 42
            // with is_silhouette false gets the 64x64 URL for 42. With no picture key, the entry
            // keeps facebookEmptyPic.
            if (friendData.ContainsKey("picture"))
            {
                bool isBlank = false;
                Hashtable picData = friendData["picture"] as Hashtable;
                if (!object.ReferenceEquals(picData, null) && picData.ContainsKey("data"))
                {
                    Hashtable innerData = picData["data"] as Hashtable;
                    if (!object.ReferenceEquals(innerData, null) && innerData.ContainsKey("is_silhouette") && innerData["is_silhouette"] is bool && (bool)innerData["is_silhouette"])
                    {
                        isBlank = true;
                    }
                }
                if (!isBlank)
                {
                    pic = "http://graph.facebook.com/" + friendData["id"].ToString() + "/picture?width=64&height=64";
                }
            }
            friends.Add(new FacebookLeaderboardFriend(fullId, GetName(friendData), pic));
        }
        // These flags are set only when the whole chain has parsed; any earlier failure leaves
        // gotFriends false, so the next CheckMe retries.
        gotFriends = true;
        picsLoading = true;
        Connect(successCallback, failureCallback);
    }
    /// <summary>
    /// Replaces the last name with its initial only when it appears exactly once in the name, as a
    /// whole word, and is not the whole name. For example, "Ana Maria Lopez" with "Lopez" becomes
    /// "Ana Maria L.". If the last name does not start with an ASCII letter, lastInitial equals the
    /// last name, so the text is unchanged. A missing name gives an empty string.
    /// </summary>
    private static string GetName(Hashtable json)
    {
        if (object.ReferenceEquals(json, null) || !json.ContainsKey("name") || json["name"] == null)
        {
            GeneratedPlugin.DebugLogWarning("No name found in json object.");
            return string.Empty;
        }
        string name = json["name"].ToString();
        if (json.ContainsKey("last_name") && json["last_name"] != null)
        {
            string lastName = json["last_name"].ToString();
            string lastInitial = lastName;
            if ((lastName[0] >= 'A' && lastName[0] <= 'Z') || (lastName[0] >= 'a' && lastName[0] <= 'z'))
            {
                lastInitial = char.ToUpperInvariant(lastName[0]) + ".";
            }
            int lastNameIndex = name.LastIndexOf(lastName);
            if (name != lastName && lastNameIndex >= 0 && name.IndexOf(lastName) == lastNameIndex && 
                    (lastNameIndex == 0 || char.IsWhiteSpace(name[lastNameIndex - 1])) &&
                    (lastNameIndex + lastName.Length == name.Length || char.IsWhiteSpace(name[lastNameIndex + lastName.Length])))
            {
                name = name.Substring(0, lastNameIndex) + lastInitial + name.Substring(lastNameIndex + lastName.Length);
            }
        }
        return name;
    }
    /// <summary>
    /// Builds an offline profile from DebugSettings.DebugFacebookId with the "fb" removed, adds 300
    /// generated entries fb1 to fb300, marks friends as cached, then goes through Connect like a
    /// real fetch.
    /// </summary>
    private void SkipMe(System.Action successCallback, System.Action failureCallback)
    {
        facebookId = DebugSettings.DebugFacebookId.Replace("fb", string.Empty);
        facebookName = "EditorTester";
        facebookPic = "http://graph.facebook.com/" + facebookId + "/picture?width=64&height=64";
        friends = new List<FacebookLeaderboardFriend>();
        friends.Add(new FacebookLeaderboardFriend("fb" + facebookId, facebookName, facebookPic));
        gotFriends = true;
        picsLoading = true;
        for (int i = 0; i < 300; i++)
        {
            int id = i + 1;
            friends.Add(new FacebookLeaderboardFriend("fb" + id, "Tester #" + id, "http://graph.facebook.com/" + id + "/picture?width=64&height=64"));
        }
        Connect(successCallback, failureCallback);
    }
    /// <summary>
    /// Success requires EVTALIALogin.loggedIn even when the profile fetch worked.
    /// </summary>
    private void Connect(System.Action successCallback, System.Action failureCallback)
    {
        if (!EVTALIALogin.loggedIn)
        {
            if (!object.ReferenceEquals(failureCallback, null))
            {
                failureCallback();
            }
            return;
        }
        if (!object.ReferenceEquals(successCallback, null))
        {
            successCallback();
        }
    }
    /// <summary>
    /// Stores facebookName in the player database object when the name is missing or different. The
    /// save reports only errors, and successCallback runs without waiting for the save, even when
    /// the object is null.
    /// </summary>
    private void CompleteConnect(System.Action successCallback, System.Action failureCallback)
    {
        PlayerIOClient.DatabaseObject playerDBObject = ClientBigDBManager.instance.GetPlayerDBObject();
        if (!object.ReferenceEquals(playerDBObject, null))
        {
            if (!playerDBObject.Contains("name") || playerDBObject.GetString("name") != facebookName)
            {
                playerDBObject.Set("name", facebookName);
                playerDBObject.Save(null, delegate(PlayerIOClient.PlayerIOError error)
                {
                    GeneratedPlugin.DebugLogError("Facebook connect: Could not save playerDB object: " + error);
                });
            }
        }
        else
        {
            GeneratedPlugin.DebugLog("Facebook connect: playerdb object is null!");
        }
        if (!object.ReferenceEquals(successCallback, null))
        {
            successCallback();
        }
    }
    public void UpdateFriendsScores(System.DateTime date, string level, int score, bool submitScore, Action<LeaderboardResult> successCallback, System.Action failureCallback)
    {
        // A negative score turns submission off; for example, score -1 with submitScore true
        // submits nothing.
        submitScore &= (score >= 0);
        CheckMe(delegate
        {
            List<string> friendsIds = new List<string>();
            List<string> friendsNames = new List<string>();
            // Sends at most the first 1000 entries, and the user's own entry is first among them.
            for (int i = 0; i < friends.Count && i < 1000; i++)
            {
                friendsIds.Add(friends[i].id);
                friendsNames.Add(friends[i].name);
            }
            ClientBigDBManager.instance.UpdateAllTimeLeaderboard(friendsIds, friendsNames, date, level, score, submitScore, successCallback, failureCallback);
        }, failureCallback);
    }
    public void UpdatePercentileScore(System.DateTime date, TournamentEntry tournament, int score, bool submitScore, Action<LeaderboardResult> successCallback, System.Action failureCallback)
    {
        // Applies the same negative-score rule, but needs no Facebook state.
        submitScore &= (score >= 0);
        ClientBigDBManager.instance.UpdatePercentileLeaderboard(date, tournament, score, submitScore, successCallback, failureCallback);
    }
    /// <summary>
    /// Restarts polling, for example after picInUse flags change while UpdatePics had stopped.
    /// </summary>
    public void ForceUpdatePics()
    {
        picsLoading = true;
    }
    /// <summary>
    /// Returns true when at least one picture became available in this pass. A pass has three
    /// phases: collect finished downloads, evict pictures if over the cap, then start new loads for
    /// entries in use.
    /// </summary>
    public bool UpdatePics()
    {
        if (!picsLoading)
        {
            return false;
        }
        int loading = 0;
        int loaded = 0;
        bool hasNewText = false;
        for (int i = 0; i < friends.Count; i++)
        {
            if (!object.ReferenceEquals(friends[i].picLoader, null))
            {
				WWW loader = friends[i].picLoader;
                // After an error the entry points at the empty picture with startedLoad cleared,
                // so a later start pass resolves it again from that value.
                if (!object.ReferenceEquals(loader.error, null))
                {
                    GeneratedPlugin.DebugLogError("Facebook picture load error: " + loader.error);
					friends[i].pic = (string)ClientBigDBManager.instance.facebookEmptyPic;
                    friends[i].picLoader = null;
                    friends[i].startedLoad = false;
                }
                else if (loader.isDone)
                {
                    // DontDestroyOnLoad keeps the texture across scene loads; the WWW is disposed
                    // once its texture has been taken.
                    friends[i].picTexture = loader.textureNonReadable;
                    friends[i].newPicture = true;
                    UnityEngine.Object.DontDestroyOnLoad(friends[i].picTexture);
                    friends[i].picLoader.Dispose();
                    friends[i].picLoader = null;
                    hasNewText = true;
                }
                else
                {
                    loading++;
                }
            }
            // Only textures from http sources count toward MAX_LOADED_PICS; asset-backed pictures
            // are never counted or evicted.
            if (friends[i].picTexture != null && friends[i].pic.StartsWith("http"))
            {
                loaded++;
            }
        }
        if (loaded + loading >= MAX_LOADED_PICS)
        {
            for (int i = 0; i < friends.Count; i++)
            {
                // Frees every started http picture that is not in use, whether it is still
                // downloading or already loaded. Clearing startedLoad lets it load again if it
                // comes back into use.
                if (friends[i].startedLoad && !friends[i].picInUse && friends[i].pic.StartsWith("http"))
                {
                    friends[i].startedLoad = false;
                    if (!object.ReferenceEquals(friends[i].picLoader, null))
                    {
                        friends[i].picLoader.Dispose();
                        friends[i].picLoader = null;
                    }
                    if (friends[i].picTexture != null)
                    {
                        friends[i].newPicture = false;
                        UnityEngine.Object.Destroy(friends[i].picTexture);
                        friends[i].picTexture = null;
                    }
                }
            }
        }
        // Non-http sources resolve at once from AssetManager and do not raise loading, so a single
        // pass can resolve any number of them.
        if (loading < PICS_TO_LOAD_AT_ONCE && (loaded + loading) < MAX_LOADED_PICS)
        {
            for (int i = 0; i < friends.Count; i++)
            {
                if (!friends[i].startedLoad && friends[i].picInUse)
                {
                    friends[i].startedLoad = true;
                    if (friends[i].pic.StartsWith("http"))
                    {
                        GeneratedPlugin.DebugLog("Facebook pic loading: " + friends[i].pic);
                        friends[i].picLoader = new WWW(friends[i].pic);
                        loading++;
                        if (loading >= PICS_TO_LOAD_AT_ONCE || (loaded + loading) >= MAX_LOADED_PICS)
                        {
                            break;
                        }
                    }
                    else
                    {
                        friends[i].picTexture = AssetManager.GetAsset<MUITextureAsset>(friends[i].pic);
                        friends[i].newPicture = true;
                        hasNewText = true;
                    }
                }
            }
        }
        // With nothing in flight, polling stops until a new fetch or ForceUpdatePics sets the flag
        // again.
        if (loading == 0)
        {
            picsLoading = false;
        }
        return hasNewText;
    }
}
