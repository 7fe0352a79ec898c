/*
 * Holds the game's save data as named, typed entries that are kept in a static list and dictionary
 * and backed by the logged-in player's remote object. Initialize builds the registries, registers
 * the timestamp and save-count entries, and lets each Saveable component add its own defaults,
 * then loads. Save stamps the time and count, lets the Saveables write, pushes only dirty entries
 * into the player object, and then starts one asynchronous remote save if anything was written.
 * Load pulls stored values into the entries, falling back to defaults, and then notifies the
 * Saveables. Static flags track whether a remote save is pending or in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using PlayerIOClient;


public class SaveDataInterface : MonoBehaviour {

	/// <summary>
	/// One named save value with a default; a dirty flag records whether it changed since it was
	/// last written.
	/// </summary>
	public class DataEntry 
  {
		
		private object defaultData;
		private object data;
		private string name;
        private bool dirty;
		
		/// <summary>
		/// The static registries must already exist, so entries can only be created after
		/// _Initialize has run. A duplicate name still joins SaveEntries but leaves the first entry
		/// in the dictionary.
		/// </summary>
		public DataEntry(object dataIn, string nameIn)
		{    
			defaultData = dataIn;
			name = nameIn;

		    SetDefault();
        
			SaveEntries.Add(this);
			if (SaveEntriesDictionary.ContainsKey(nameIn))
			{
				Debug.LogError("Save Data Dictionary already contains " + nameIn);
			}
			else
			{
				SaveEntriesDictionary[nameIn] = this;
			}

		}
		
		/// <summary>
		/// Restores the default without marking the entry dirty, so defaults alone are never
		/// written out.
		/// </summary>
		public void SetDefault()
		{
			Set(defaultData, false);
		}
		
		/// <summary>
		/// The incoming value must be non-null because Equals is called on it. An unchanged value
		/// is skipped so it doesn't dirty the entry.
		/// </summary>
		public void Set(object o)
		{
            if (o.Equals(data))
            {
                return;
            }
			Set(o, true);
		}

		public void Set(object t, bool setDirty)
		{
			data = t;
			SaveEncryption(t);
            if(setDirty)
            {
                dirty = true;
            }
		}
		/// <summary>
		/// When the check fails, the entry falls back to its default and is forced dirty so the
		/// default is written at the next save.
		/// </summary>
		public object Get()
		{
			if (!CheckEncryption(data))
            {
                AnalyticsManager.GlobalEvent("Memory Address Hack", name);
                Debug.LogWarning("going to default data " + name);
                Set(defaultData);
                dirty = true;
            }
			return data;
		}

		/// <summary>
		/// Floats become their value times 1000, floored, so 1.2345f gives "1234". Hashtables
		/// become JSON.
		/// </summary>
		string GetValueFromObject(object value)
		{
			if (value.GetType() == typeof(float))
			{
				return Mathf.Floor((float)value*1000).ToString();
			}
            else if (value.GetType() == typeof(Hashtable))
            {
                return MiniJSON.jsonEncode(value);
            }
			return value.ToString();
		}

		/// <summary>
		/// Returns the current tick count modulo valueIn, so the result lies in [0, valueIn) for a
		/// positive valueIn, and a valueIn of zero throws.
		/// </summary>
		public static int random(int valueIn)
		{
			int returnValue = (int) (System.DateTime.Now.Ticks % valueIn);
			return returnValue;
		}

		public void SaveEncryption (object o)
        {
		}

		public bool CheckEncryption(object o)
        {
			return true;
		}

        /// <summary>
        /// Writes to the player object only through the four supported runtime types; numberOfSaved
        /// counts the successful writes.
        /// </summary>
        public void Save()
        {
            if (!dirty)
            {
                return;
            }

            // The flag is cleared before the write, so an unsupported type is still treated as
            // saved and is not retried.
            dirty = false;

            if (data.GetType() == typeof(int))
            {
                EVTALIALogin.MyPlayerObject.Set(name, (int)data);
                SaveDataInterface.numberOfSaved++;
            }
            else if (data.GetType() == typeof(float))
            {
                EVTALIALogin.MyPlayerObject.Set(name, (float)data);
                SaveDataInterface.numberOfSaved++;
            }
            else if (data.GetType() == typeof(string))
            {
                EVTALIALogin.MyPlayerObject.Set(name, (string)data);
                SaveDataInterface.numberOfSaved++;
            }
            else if (data.GetType() == typeof(bool))
            {
                EVTALIALogin.MyPlayerObject.Set(name, (bool)data);
                SaveDataInterface.numberOfSaved++;
            }
            else
            {
                Debug.LogError("Unsupported type for key " + name + " type " + data.GetType());
            }
            // Raised even after the unsupported-type error, so _Save still triggers a remote save.
            SaveDataInterface.playerNeedsToSave = true; 
        }

        /// <summary>
        /// The stored value is read with the type of the current value, which is the default or the
        /// last loaded value. Loaded values are assigned directly and aren't marked dirty.
        /// </summary>
        public void Load()
        {

            if ((EVTALIALogin.MyPlayerObject == null) || (!EVTALIALogin.MyPlayerObject.Contains(name)))
            {
                SetDefault();
                return;
            }
            else
            {
                if (data.GetType() == typeof(int))
                {
                    data = EVTALIALogin.MyPlayerObject.GetInt(name);
                }
                else if (data.GetType() == typeof(float))
                {
                    data = EVTALIALogin.MyPlayerObject.GetFloat(name);
                }
                else if (data.GetType() == typeof(string))
                {
                    data = EVTALIALogin.MyPlayerObject.GetString(name);
                }
                else if (data.GetType() == typeof(bool))
                {
                    data = EVTALIALogin.MyPlayerObject.GetBool(name);
                }
                else
                {
                    Debug.LogError("Unsupported type for key " + name + " type " + data.GetType());
                }
            } 
        }

    }

    public const string RALRATIA_CS_CODE = "Ralratia_CS_Code";

    public const string TIMESTAMP_IDENTIFIER = "SaveDataInterface_timestamp";
    public const string SAVECOUNT_IDENTIFIER = "SaveDataInterface_savecount";

    /// <summary>
    /// Both are null until _Initialize creates them, and the static Set, Get and DataEntry all rely
    /// on them.
    /// </summary>
    public static Dictionary<string, DataEntry> SaveEntriesDictionary = null;
    public static List<DataEntry> SaveEntries = null; 
    private static List<Saveable> SaveableList;
	
	public static SaveDataInterface instance {
		get {
			return Singleton<SaveDataInterface>.instance;		
		}
	}
	
	public static void Initialize(GameObject o, bool deleteSaveData)
  {
      instance._Initialize(o, deleteSaveData);
  }
  protected virtual void _Initialize(GameObject o, bool deleteSaveData)
  {
    SaveDataInterface.SaveEntries = new List<DataEntry>();
    SaveDataInterface.SaveEntriesDictionary = new Dictionary<string, DataEntry>();
    SaveableList = new List<Saveable>();
    // GetComponentsInChildren includes this GameObject itself, so Saveables here and below are all
    // collected.
    SaveableList.AddRange(GetComponentsInChildren<Saveable>());

    // A Saveable AnalyticsManager is always in the list, taken from the singleton if none is a
    // child.
    if (!GetComponentInChildren<AnalyticsManager>())
    {
        SaveableList.Add(AnalyticsManager.instance);
    }

    // Stored as an OLE Automation date, meaning days as a number, narrowed to float.
    Add(TIMESTAMP_IDENTIFIER, (float)DateTime.Now.ToOADate());
    Add(SAVECOUNT_IDENTIFIER, 0);

    // Each Saveable is initialized before it registers its defaults, in the order the components
    // were found.
    foreach (Saveable s in SaveableList)
    {
      s.Init();
      s.AddDefaults();
    }

    // Saving before Load means the values written come from the defaults just registered, not from
    // stored data.
    if (deleteSaveData)
    {
      Debug.LogWarning("Deleting save data");
      SaveDataInterface.Save();
    }

    // Forced, so the load also runs for anonymous users, whom _Load otherwise skips.
    Load(true);
  }

    /// <summary>
    /// Mirrors the SAVECOUNT entry: _Load reads it back and _Save increments it.
    /// </summary>
    protected int savecount;

    public static void Save()
    {
        instance._Save();
    }

	protected virtual void _Save()
	{
        if (!EVTALIALogin.loggedIn)
        {
            Debug.Log("not saving: not logged in");
            return;
        }

        if (EVTALIALogin.IsAnonymousUser)
        {
            Debug.Log("not saving: anonymous login");
            return;
        }

        SaveDataInterface.Set(TIMESTAMP_IDENTIFIER, (float)DateTime.Now.ToOADate());

        savecount += 1;
        // Keeps a completed save from recording 0, the value the entry starts with. For example, a
        // stored -1 becomes 0 here and is bumped to 1.
        if (savecount == 0)
        {
            savecount = 1;
        }
        SaveDataInterface.Set(SAVECOUNT_IDENTIFIER, savecount);

        // Reset so the count covers only the entry writes made during this save.
        SaveDataInterface.numberOfSaved = 0; 

        foreach (Saveable s in SaveableList)
        {
            s.Save();
        }

        // Save the entries last, since the child systems may add new entries
        for (int i = 0; i < SaveEntries.Count; ++i)
        {
            SaveEntries[i].Save();
        }

        // Only entries that were actually written flag this, so an unchanged save sends nothing
        // remotely.
        if (SaveDataInterface.playerNeedsToSave)
        {
            SaveDataInterface.SavePlayerObject();
        }

	}

    /// <summary>
    /// Writes one value straight to the player object using its runtime type and flags the remote
    /// save.
    /// </summary>
    static void SaveKVP(string s, object o)
    {
        if (o.GetType() == typeof(int))
        {
            EVTALIALogin.MyPlayerObject.Set(s, (int)o); 
        }
        else if (o.GetType() == typeof(float))
        {
            EVTALIALogin.MyPlayerObject.Set(s, (float)o); 
        }
        else if (o.GetType() == typeof(string))
        {
            EVTALIALogin.MyPlayerObject.Set(s, (string)o); 
        }
        else if (o.GetType() == typeof(bool))
        {
            EVTALIALogin.MyPlayerObject.Set(s, (bool)o); 
        }
        else
        {
            Debug.LogError("Unsupported type for key " + s + " type " + o.GetType());
        }
        playerNeedsToSave = true; 
    }

    /// <summary>
    /// playerNeedsToSave is raised by each write to the player object, and playerSaveInProgress is
    /// true from the request until either callback runs.
    /// </summary>
    public static int numberOfSaved = 0; 
    public static bool playerSaveInProgress = false;
    public static bool playerNeedsToSave = false; 

    /// <summary>
    /// The pending flag is cleared before the asynchronous call, so writes made while it is in
    /// flight request another save.
    /// </summary>
    public static void SavePlayerObject()
    {
        playerNeedsToSave = false; 
        playerSaveInProgress = true; 
        EVTALIALogin.MyPlayerObject.Save(false, true, new PlayerIOClient.Callback(SavePlayerSuccess), new PlayerIOClient.Callback<PlayerIOError>(SavePlayerFailure));
    }

    /// <summary>
    /// A failure only logs; the data stays in the player object and is sent only after another
    /// write raises playerNeedsToSave again.
    /// </summary>
    static void SavePlayerFailure(PlayerIOError value)
    {
        playerSaveInProgress = false; 
        Debug.LogWarning("Save error: " + value); 
    }

    static void SavePlayerSuccess()
    {
        playerSaveInProgress = false; 
    }


  public static void Load(bool force = false)
  {
    instance._Load(force);
  }

  /// <summary>
  /// Pulls each registered entry from the player object; it is overridable to change the load
  /// source.
  /// </summary>
  protected virtual void _LoadInternal()
  {
		for (int i = 0; i < SaveEntries.Count; ++i)
		{
			SaveEntries[i].Load();
		}	
  }

  /// <summary>
  /// Entries load before the Saveables are told to load, so their Load methods read fresh values.
  /// </summary>
  protected virtual void _Load(bool force)
	{
        if (EVTALIALogin.IsAnonymousUser && !force)
        {
            Debug.Log("not loading: anonymous login");
            return;
        }

		_LoadInternal();

        // The cast requires the entry to hold an int; it does, because it was registered with 0
        // and is read back with the type of its current value.
        savecount = (int)Get(SAVECOUNT_IDENTIFIER);

        foreach (Saveable s in SaveableList)
        {
            s.Load();
        }
	}

    /// <summary>
    /// Reads from EncryptedPlayerPrefs with the given value as the fallback, and routes the result
    /// through Set, so only changed values become dirty. Hashtables are supported here as well.
    /// </summary>
    static void LoadKVP(string s, object o)
    {
        if (o.GetType() == typeof(int))
        {
            Set(s, EncryptedPlayerPrefs.GetInt(s, (int)o));
        }
        else if (o.GetType() == typeof(float))
        {
            Set(s, EncryptedPlayerPrefs.GetFloat(s, (float)o));
        }
        else if (o.GetType() == typeof(string))
        {
            Set(s, EncryptedPlayerPrefs.GetString(s, (string)o));
        }
        else if (o.GetType() == typeof(bool))
        {
            Set(s, EncryptedPlayerPrefs.GetBool(s, (bool)o));
        }
        else if (o.GetType() == typeof(Hashtable))
        {
            Set(s, EncryptedPlayerPrefs.GetDictionary(s, (System.Collections.Hashtable)o));
        }
        else
        {
            Debug.LogError("Loading Unsupported type for key " + s + " type " + o.GetType());
        }
    }

    /**
     * Adds a new data entry associated with the key specified. Querying the for corresponding key in SaveEntriesDictionary field,
     * returns the data entry.
     */
    public static DataEntry Add(string key, object value)
    {
        return new DataEntry(value, key);
    }

    /**
     * Sets the value for the given key in the SaveEntryDictionary field. If an entry for the key does not exist, an error is logged
     * to the console. 
     */
    public static void Set(string key, object value)
    {
        if (!SaveEntriesDictionary.ContainsKey(key))
        {
            Debug.LogError("Setting unknown save data key " + key);
            return;
        }
        SaveEntriesDictionary[key].Set(value);
    }

    /**
     * Returns the value of the data entry from the dictionary. It is an error if an entry for the key does not exist.
     */
    public static object Get(string key)
    {
        return SaveEntriesDictionary[key].Get();
    }

    /**
     * Returns a value object from the given dictionary using the key. It is an error if the key does not exist.
     */
    public static object Get(string key, Dictionary<string, object> dictIn)
    {
        if (!dictIn.ContainsKey(key))
        {
            Debug.LogError("Getting unknown save data key " + key + ". You must set the key and default in SaveGameDefaults.h");
            return null;
        }

        return dictIn[key];
    }
}
