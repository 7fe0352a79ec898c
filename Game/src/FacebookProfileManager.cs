/*
 * Fetches the logged-in user's Facebook profile and friends through the Facebook SDK's Graph API
 * calls, and downloads their profile pictures through a queue that is polled every frame.
 * GetProfile hands out one shared FacebookProfile per equal key, so a picture loaded once is seen
 * by every holder of that profile. LoadImage only queues a profile; Update then requests picture
 * metadata, starts the download from the returned url, and raises ImageLoadSuccess or
 * ImageLoadFailure when it ends. All state lives on the singleton instance, and without an
 * instance the static members fall back to null, defaults or unshared profiles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Facebook;

public class FacebookProfileManager : MonoBehaviour
{
	/// <summary>
	/// Caps how many times LoadImage will queue the same profile; with the default of 3, a fourth
	/// call after three failed loads is ignored, and zero or a negative value removes the cap.
	/// </summary>
	public static int MaxImageLoadAttemptsPerProfile = 3;
	
	/// <summary>
	/// Profiles waiting for a request slot or with a metadata or image request in flight; Update
	/// removes entries by index while scanning backward.
	/// </summary>
	List<FacebookProfile> loadingImageList = new List<FacebookProfile>();
	/// <summary>
	/// Profiles whose image finished loading; entries are only ever added, so LoadedImagesCount
	/// counts successful loads.
	/// </summary>
	List<FacebookProfile> loadedList = new List<FacebookProfile>();
	
	//intended to keep track of different Facebook objects that point to same id so image is shared.
	Dictionary<FacebookProfile, FacebookProfile> profiles = new Dictionary<FacebookProfile, FacebookProfile>();
	
	/// <summary>
	/// Both are set only by a successful /me or /me/friends parse and reset to null by Clear.
	/// </summary>
	FacebookProfile localProfile;
	List<FacebookProfile> friends;
	
	/// <summary>
	/// Both are raised from Update, so handlers run during the frame loop; ImageLoadFailure also
	/// fires for silhouette pictures and for metadata that could not be used.
	/// </summary>
	public static event Action<FacebookProfile> ImageLoadSuccess;
	public static event Action<FacebookProfile> ImageLoadFailure;
	
	public static FacebookProfileManager instance
	{
		get { return Singleton<FacebookProfileManager>.instance; }
	}
	
	public static FacebookProfile MyProfile
	{
		get
		{
			if(instance != null)
			{
				return instance.localProfile;
			}
			return null;
		}
	}
		
	public static List<FacebookProfile> Friends
	{
		get
		{
			if(instance != null)
			{
				return instance.friends;
			}
			return null;
		}
	}
	
	/// <summary>
	/// A value of zero or less leaves that dimension out of the picture request.
	/// </summary>
	public static int ImageWidth { get; set; }
	public static int ImageHeight { get; set; }
	public static Texture2D AlphaTexture { get; set; }
	
	/// <summary>
	/// Returns the stored profile equal to a freshly built one, or stores and returns the new one;
	/// with no instance the profile is returned unshared.
	/// </summary>
	public static FacebookProfile GetProfile(string id, string name)
	{
		FacebookProfile newProfile = new FacebookProfile(id, name);
		if(instance != null)
		{
			if(instance.profiles.ContainsKey(newProfile))
			{
				newProfile = instance.profiles[newProfile];
			}
			else
			{
				instance.profiles.Add(newProfile, newProfile);
			}
		}
		
		return newProfile;
	}
	
	/// <summary>
	/// Fails at once when not logged in; otherwise the response text is forwarded only when the
	/// result has no error.
	/// </summary>
	public static void GetMe(Action<FacebookProfile> successCallback, Action failureCallback)
	{
		if(!DALVEROFacebookBinding.IsLoggedIn())
		{
			if(failureCallback != null)
			{
				failureCallback();
			}
			return;
		}
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("fields", "id,name,last_name");
		
		FB.API("/me", HttpMethod.GET, delegate(FBResult results) {
			string text = null;
			if(string.IsNullOrEmpty(results.Error))
			{
				text = results.Text;
			}
			ParseMeResults(text, results.Error, successCallback, failureCallback);
		}, dict);
	}
	
	/// <summary>
	/// Any error, empty text, non-object JSON or missing id or name ends in failureCallback; on
	/// success the profile becomes MyProfile before successCallback runs.
	/// </summary>
	static void ParseMeResults(string text, string error, Action<FacebookProfile> successCallback, Action failureCallback)
	{
		if(!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(text))
		{
			if(!string.IsNullOrEmpty(error))
			{
				GeneratedPlugin.DebugLogError("Could not fetch Facebook /me: " + error + " " + text);
			}else{
				GeneratedPlugin.DebugLogError("Null result for Facebook /me callback.");
			}
			if(failureCallback != null)
			{
				failureCallback();
			}
			return;
		}
		
		Hashtable response = null;
		response = MiniJSON.jsonDecode(text) as Hashtable;


		if(response == null || !response.ContainsKey("id") || response["id"] == null || !response.ContainsKey("name") || response["name"] == null)
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me: Missing id or name.");
			if(failureCallback != null)
			{
				failureCallback();
			}			
			return;
		}
		
		FacebookProfile me = GetProfile(response["id"].ToString(), GetName(response));
		
		if(instance != null)
		{
			instance.localProfile = me;
		}
		
		if(successCallback != null)
		{
			successCallback(me);
		}
	}
	
	/// <summary>
	/// Shortens the last name inside the full name to an initial: name "Jane Smith" with last_name
	/// "Smith" gives lastInitial "S.", index 5, and the result "Jane S.".
	/// </summary>
	static string GetName(Hashtable json)
	{

		if(json == null || !json.ContainsKey("name") || json["name"] == null)
		{
			GeneratedPlugin.DebugLogWarning("No name found in json object.");
			return string.Empty;
		}
		string name = json["name"].ToString();
		if(json.ContainsKey("last_name") && json["last_name"] != null)
		{
			string lastName = json["last_name"].ToString();
			string lastInitial = lastName;
			// Only an ASCII letter becomes an initial; otherwise lastInitial stays the whole last
			// name, so the replacement below leaves the name as it was.
			if((lastName[0] >= 'A' && lastName[0] <= 'Z') || (lastName[0] >= 'a' && lastName[0] <= 'z'))
			{
				lastInitial = char.ToUpperInvariant(lastName[0]) + ".";
			}
			int index = name.LastIndexOf(lastName);
			// Replaces only when the last name occurs exactly once, as a whole word bounded by
			// whitespace or the string ends, and is not the entire name; "Smith Smith" or "Jo
			// Smithers" stay unchanged.
			if(name != lastName && index >= 0 && name.IndexOf(lastName) == index && (index == 0 || char.IsWhiteSpace(name[index - 1])) && (index + lastName.Length == name.Length || char.IsWhiteSpace(name[index + lastName.Length])))
			{
				name = name.Substring(0, index) + lastInitial + name.Substring(index + lastName.Length);
			}
		}
		return name;
	}
	
	public static void GetFriends(Action<List<FacebookProfile>> successCallback, Action failureCallback)
	{
		if(!DALVEROFacebookBinding.IsLoggedIn())
		{
			if(failureCallback != null)
			{
				failureCallback();
			}
			return;
		}
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("fields", "id,name,last_name");
		
		FB.API("/me/friends", HttpMethod.GET, delegate(FBResult results) {
			string text = null;
			if(string.IsNullOrEmpty(results.Error))
			{
				text = results.Text;
			}
			ParseFriendsResults(text, results.Error, successCallback, failureCallback);
		}, dict);
	}
	
	/// <summary>
	/// Same error handling as ParseMeResults, but the payload must be an object whose data member
	/// is an array.
	/// </summary>
	static void ParseFriendsResults(string text, string error, Action<List<FacebookProfile>> successCallback, Action failureCallback)
	{
		if(!string.IsNullOrEmpty(error) || string.IsNullOrEmpty(text))
		{
			if(!string.IsNullOrEmpty(error))
			{
				GeneratedPlugin.DebugLogError("Could not fetch Facebook /me/friends: " + error + " " + text);
			}else{
				GeneratedPlugin.DebugLogError("Null result for Facebook /me/friends callback.");
			}
			if(failureCallback != null)
			{
				failureCallback();
			}
			return;
		}
		
		Hashtable response = null;
        response = MiniJSON.jsonDecode(text) as Hashtable;


		if(response == null || !response.ContainsKey("data") || !(response["data"] is ArrayList))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me/friends: Missing data array.");
			if(failureCallback != null)
			{
				failureCallback();
			}
			return;
		}
		
		List<FacebookProfile> returnVal = new List<FacebookProfile>();
		bool errorMissing = false;
		
		ArrayList friendDict = (ArrayList)response["data"];
		for(int i = 0; i < friendDict.Count; ++i)
		{
			Hashtable tempDict = friendDict[i] as Hashtable;
				
			// Bad entries are skipped rather than failing the whole list, and are logged once per
			// response.
			if(tempDict == null || !tempDict.ContainsKey("id") || tempDict["id"] == null || !tempDict.ContainsKey("name") || tempDict["name"] == null)
			{
				if(!errorMissing)
				{
					GeneratedPlugin.DebugLogError("At least 1 bad entry returned from /me/friends: Missing id or name.");
					errorMissing = true;
				}
			}else{
				returnVal.Add(GetProfile(tempDict["id"].ToString(), GetName(tempDict)));
			}
		}
		// The friends list is replaced outright, even by an empty list.
		if(instance != null)
		{
			instance.friends = returnVal;
		}
		
		if(successCallback != null)
		{
			successCallback(returnVal);
		}
	}
	
	/// <summary>
	/// Queues only a profile with no image, not known as a silhouette and not already loading; the
	/// attempt is counted when queued, not when it fails.
	/// </summary>
	public static void LoadImage(FacebookProfile profile)
	{
		if(profile.loadedImage == null && !profile.isSilhouette && !profile.isLoading)
		{
			if(profile.loadAttempts < MaxImageLoadAttemptsPerProfile || MaxImageLoadAttemptsPerProfile <= 0)
			{
				if(instance != null)
				{
					profile.isLoading = true;
					profile.loadAttempts++;
					instance.loadingImageList.Add(profile);
				}
			}
		}
	}
	
	public static void Clear()
	{
		if(instance != null)
		{
			instance.localProfile = null;
			instance.friends = null;
		}
	}
		
	/// <summary>
	/// Runs each frame while logged in: first polls in-flight requests and counts those still
	/// running, then starts new metadata requests until four are active.
	/// </summary>
	void Update()
	{
		if(!DALVEROFacebookBinding.IsLoggedIn())
		{
			return;
		}
		const int maxConcurrent = 4; //How many active requests we want.
		int concurrentRequests = 0; //How many we already have.
		
		//Load more
		for(int i = loadingImageList.Count - 1; i >= 0; --i)
		{
			FacebookProfile profile = loadingImageList[i];
			if(profile.imageLoader != null)
			{
				WWW request = profile.imageLoader;
				
				// A finished download with an error or no texture drops the profile from the queue
				// so LoadImage may retry it within the attempt limit.
				if(request.isDone && (!string.IsNullOrEmpty(request.error) || request.texture == null))
				{
					GeneratedPlugin.DebugLogError("Error loading image for fb" + profile.id + ": " + request.error);
					profile.imageLoader = null;
					profile.isLoading = false;
					loadingImageList.RemoveAt(i);
					if(ImageLoadFailure != null)
					{
						ImageLoadFailure(profile);
					}
					continue;
				}
				
				// The texture is wrapped in a new MUITextureAsset, which marks the profile loaded
				// and keeps LoadImage from queueing it again.
				if(request.isDone)
				{
					profile.loadedImage = ScriptableObject.CreateInstance<MUITextureAsset>();
					profile.loadedImage.texture = request.texture;
					profile.imageLoader = null;
					profile.isLoading = false;
					loadedList.Add(profile);
					loadingImageList.RemoveAt(i);
					if(ImageLoadSuccess != null)
					{
						ImageLoadSuccess(profile);
					}
				}else{
					// Only requests still running count toward the limit of four.
					concurrentRequests++;
				}
			}else if(profile.pictureMetadataRequest != null)
			{
				WWW request = profile.pictureMetadataRequest;
				
				// The metadata request is cleared whatever its outcome, so a profile left without
				// an image loader is finished here.
				if(request.isDone)
				{
					profile.pictureMetadataRequest = null;
					if(!string.IsNullOrEmpty(request.error) || string.IsNullOrEmpty(request.text))
					{
						if(!string.IsNullOrEmpty(request.error))
						{
							GeneratedPlugin.DebugLogError("Could not fetch Facebook /" + profile.id + "/picture: " + request.error);
						}else{
							GeneratedPlugin.DebugLogError("Null result for Facebook /" + profile.id + "/picture callback.");
						}
					}else{
						ParseImageResults(request.text, profile);
					}
					// No loader means the picture is a silhouette or the metadata was unusable;
					// the profile leaves the queue and is reported as a failure.
					if(profile.imageLoader == null)
					{
						profile.isLoading = false;
						loadingImageList.RemoveAt(i);
						if(ImageLoadFailure != null)
						{
							ImageLoadFailure(profile);
						}
					}
				}else{
					concurrentRequests++;
				}
			}
		}
		
		//Find items in queue that are ready to load and load them up.
		for(int i = loadingImageList.Count - 1; i >= 0 && concurrentRequests < maxConcurrent; --i)
		{
			if(loadingImageList[i].pictureMetadataRequest == null && loadingImageList[i].imageLoader == null)
			{
				concurrentRequests++;
				FacebookProfile profile = loadingImageList[i];
				string widthClause = string.Empty;
				string heightClause = string.Empty;
				if(ImageWidth > 0)
				{
					widthClause = "&width=" + ImageWidth;
				}
				if(ImageHeight > 0)
				{
					heightClause = "&height=" + ImageHeight;
				}
				
				// With ImageWidth 100 and ImageHeight 0 this asks for
				// "/{id}/picture?redirect=false&width=100", which returns JSON metadata instead of
				// the image itself.
				profile.pictureMetadataRequest = new WWW("https://graph.facebook.com/" + profile.id + "/picture?redirect=false" + widthClause + heightClause);
			}
		}
	}
	
	/// <summary>
	/// Expects a data object holding a boolean is_silhouette and, for real pictures, a url; any
	/// early return leaves imageLoader null, which Update treats as failure.
	/// </summary>
	void ParseImageResults(string text, FacebookProfile profile)
	{
		Hashtable response = null;
        response = MiniJSON.jsonDecode(text) as Hashtable;


		if(response == null || !response.ContainsKey("data") || !(response["data"] is Hashtable))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /me/friends: Missing data array.");
			return;
		}
		
		Hashtable dataTable = (Hashtable)response["data"];
		if(!dataTable.ContainsKey("is_silhouette") || !(dataTable["is_silhouette"] is bool))
		{
			GeneratedPlugin.DebugLog("Could not fetch Facebook /" + profile.id + "/picture: Missing is_silhouette.");
			return;
		}
		
		// Once set true this flag makes LoadImage ignore the profile from then on.
		profile.isSilhouette = (bool)dataTable["is_silhouette"];
				
		if(!profile.isSilhouette)
		{
			if(!dataTable.ContainsKey("url") || dataTable["url"] == null)
			{
				GeneratedPlugin.DebugLog("Could not fetch Facebook /" + profile.id + "/picture: Missing url.");
				return;
			}
			profile.imageLoader = new WWW(dataTable["url"].ToString());
		}
	}
	
	/// <summary>
	/// True when nothing is queued or in flight, and also when no instance exists.
	/// </summary>
	public static bool AllImagesLoaded
	{
		get
		{			
			if(instance != null)
			{
				return (instance.loadingImageList.Count == 0);
			}
			return true;
		}
	}
	
	public static int LoadedImagesCount
	{
		get
		{
			int result = 0;
			if(instance != null)
			{
				result = instance.loadedList.Count;
			}
			return result;
		}
	}
}
