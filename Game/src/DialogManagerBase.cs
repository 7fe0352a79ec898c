using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is the base class for dialog managers. You should have only one dialog manager, and it should derive from this class.
/// It will maintain a list of the current dialogs. Only the top dialog will be visible, and the rest are stacked up behind it.
/// </summary>

public class DialogManagerBase : MonoBehaviour
{
	/// <summary>
	/// Constants.
	/// </summary>

	// Maximum number of dialogs we can store in our stack.
	private const int MAX_NUMBER_OF_DIALOGS = 20;
	
	/// <summary>
	/// public variables.
	/// </summary>

	// You need to specify all your additional dialog prefabs, since we do NOT ship with our prefabs.
	public Transform[] additionalDialogPrefabs;

	/// <summary>
	/// public protected variables.
	/// </summary>

	// You can always check this to see what dialog is currently active.
	// NOTE: it is important to use the dialog manager to close dialogs and move them around, rather than manually.
	protected DialogData activeDialog;

	/// <summary>
	/// Protected variables.
	/// </summary>

	// Maintain a dictionary of dialog prefabs, so we can lese an instance by name.
	protected Dictionary<string, Transform> stringToPrefabDict = new Dictionary<string, Transform>();

	/// <summary>
	/// Private variables.
	/// </summary>

	private bool isInitialized = false; // Indicates that we've been initialized or not.
	private List<DialogData> dialogList = new List<DialogData>();	// All the dialogs that have been created.

	// Initialize the dialog manager. Call this before you use it.
	public void Init()
	{
		// Init runs once; a second call returns here so prefab instances are not created twice and
		// the dictionary Add does not throw on duplicate keys.
		if (isInitialized)
		{
			return;
		}

		for (int i = 0; i < additionalDialogPrefabs.Length; ++i)
		{
			Transform dialogPrefabInstance = HookUpPrefab(additionalDialogPrefabs[i]);
			// Keys are lower-cased, so two prefabs whose names differ only in case make Add throw
			// an ArgumentException.
			stringToPrefabDict.Add(additionalDialogPrefabs[i].name.ToLower(), dialogPrefabInstance);
		}

		OnInit();

		isInitialized = true;
	}

	public virtual void OnInit() {}
	
	// Is any dialog currently active?
	public bool IsDialogActive()
	{
		return (activeDialog != null && activeDialog.transform.gameObject.activeSelf);
	}

	// Set up the prefab so it can be used. We create an instance, so we don't have to mess with the prefab itself.
	public Transform HookUpPrefab(Transform prefab)
	{
		// Create an instance of the prefab.
		Transform prefabInstance = (Transform)Instantiate(prefab);
		
		// Child it to this object.
		prefabInstance.parent = this.transform;
		
		// Make it so it's not visible.
		prefabInstance.gameObject.SetActive(false);
		
		return prefabInstance;
	}
	
	// Get a loaded copy of a prefab using the preconfigured name and instance.
	public Transform GetPrefabInstance(string name)
	{
		// Lookups lower-case the name to match the keys stored by Init; an unknown name yields
		// null.
		name = name.ToLower();

		if (stringToPrefabDict.ContainsKey(name))
		{
			return stringToPrefabDict[name];
		}

		return null;
	}

	public void CloseDialog(int id)
	{
		// Closing the active dialog by id drops it for good; a stacked dialog with that id is just
		// removed from the list and stays hidden.
		if (activeDialog != null && activeDialog.id == id)
		{
			CloseDialog(true);
		}
		else
		{
			for (int i = 0; i < dialogList.Count; ++i)
			{
				if (dialogList[i].id == id)
				{
					dialogList.RemoveAt(i);
					return;
				}
			}
		}
	}

	public void SendDialogToBack()
	{
		// The active dialog is pushed on top of the stack, then moved to index 0 so the next
		// dialog below it is shown by Refresh.
		CloseDialog(false);
		
		if (dialogList.Count > 0)
		{
			dialogList.Insert(0, dialogList[dialogList.Count-1]);
			dialogList.RemoveAt(dialogList.Count-1);
		}
		
		Refresh();
	}

	static int lastId = 0;
	
	/// <summary>
	/// Functions to do a dialog.
	/// </summary>

	public int DoDialog(string prefabName, Dictionary<string, object> data)
	{
		return DoDialog(GetPrefabInstance(prefabName), data, false);
	}

	public int DoDialog(string prefabName, Dictionary<string, object> data, float depthOffset)
	{
		return DoDialog(GetPrefabInstance(prefabName), data, true, depthOffset);
	}

	public int DoDialog(Transform prefabInstance, Dictionary<string, object> data)
	{
		return DoDialog(prefabInstance, data, false);
	}

	public int DoDialog(Transform prefabInstance, Dictionary<string, object> data, bool overrideDepth, float depthOffset = 0.0f)
	{
		// Close only if active (not pending)
		CloseDialog(false);
		
		// Ids start at 1, so 0 never names a dialog. Mathf.Max keeps the id at least 1 if lastId
		// ever goes negative.
		int newId = Mathf.Max(1, lastId + 1);
		
		DialogData dlgData = new DialogData();
		dlgData.transform = prefabInstance;
		
		// Only the z position is overwritten, which sets draw depth; x and y are kept.
		if (overrideDepth)
		{
			dlgData.transform.position = new Vector3(dlgData.transform.position.x,
		                                         	 dlgData.transform.position.y,
		                                         	 depthOffset);
		}
		
		dlgData.replacementData = data;
		
		dlgData.id = newId;
		
		OpenDialog(dlgData);

		// The same prefab instance is reused for every dialog of that prefab, so two stacked
		// dialogs of one prefab share one transform.
		lastId = newId;
		
		return newId;
	}

	public void UpdateLoadingBar(int id, float pct)
	{
		if (activeDialog == null)
		{
			return;
		}
		
		// pct is clamped to 0..1 because it drives both normalizedTime and the progress bar.
		pct = Mathf.Clamp01(pct);
		
		if (activeDialog.id == id)
		{
			if (activeDialog.animState != null)
			{
				activeDialog.animState.normalizedTime = pct;
			}

			if (activeDialog.progressBar != null)
			{
				activeDialog.progressBar.SetProgress(pct);
			}
		}
	}
	
	public bool IsActiveDialogALoadingBar()
	{
		if (activeDialog != null)
		{	
			if (activeDialog.animState != null || activeDialog.progressBar != null)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public float GetLoadingBarProgress(int id)
	{
		if (activeDialog != null && activeDialog.id == id && activeDialog.animState != null)
		{
			// This reads normalizedTime, so the clamped value matches the progress set above
			// whatever the clip length.
			return Mathf.Clamp01(activeDialog.animState.normalizedTime);
		}
		
		return 0.0f;
	}

	// Update the data for the particular dialog. Will reapply the data dictionary. 
	public void UpdateDialogData(int id, string key, object val)
	{
		if (activeDialog == null)
		{
			return;
		}

		if (activeDialog.id == id)
		{
			// The active dialog is redrawn at once; a stacked dialog only stores the value, which
			// is applied when it is reopened.
			activeDialog.replacementData[key] = val;
			DoReplacementsDialog(activeDialog.transform, activeDialog.replacementData);
		}
		else
		{
			for (int i = 0; i < dialogList.Count; i++)
			{
				if (dialogList[i].id == id)
				{
					dialogList[i].replacementData[key] = val;
					break;
				}
			}
		}
	}

	// Close the active dialog.
	public void CloseDialog(bool closeForever)
	{
		CloseDialog(activeDialog, closeForever);
		// Cleared after the close so the next Refresh opens the top of the stack.
		activeDialog = null;
	}

	// Open a new dialog if there isn't one.
	public void Refresh()
	{
		if (activeDialog == null)
		{
			OpenNextDialog();
		}
	}

	// Close a dialog.
	private void CloseDialog(DialogData dialog, bool closeForever)
	{
		if (dialog == null)
		{
			Debug.Log("no dialog to close?");
			return;
		}

		// A dialog not closed forever goes on top of the stack; past 20 entries the oldest at
		// index 0 is dropped.
		if (!closeForever)
		{
			dialogList.Add(dialog);
		
			// Are there too many dialogs in the list?
			if (dialogList.Count > MAX_NUMBER_OF_DIALOGS)
			{
				// Nuke the bottom-most one.
				dialogList.RemoveAt(0);
			}
		}

		dialog.transform.gameObject.SetActive(false);
	}

	// Open a dialog.
	protected void OpenDialog(DialogData data)
	{
		// Make the dialog prefab visible.
		data.transform.gameObject.SetActive(true);

		// Put in the data.
		DoReplacementsDialog(data.transform, data.replacementData);

		// Set up loading bar animations if there is one.
		data.progressBar = data.transform.GetComponentInChildren<MUIProgressBar>();

		if (data.progressBar != null)
		{
			data.progressBar.SetProgress(0.0f, true);
		}
		
		Animation[] anims = data.transform.GetComponentsInChildren<Animation>();
		
		for (int i = 0; i < anims.Length; ++i)
		{
			Replaceable replaceable = anims[i].GetComponent<Replaceable>();
			
			// Only the first Animation marked "loading_bar" is used. Speed 0 freezes the clip so
			// progress is set by hand through UpdateLoadingBar.
			if (replaceable != null && replaceable.replacementKey == "loading_bar")
			{
				data.animation = anims[i];
				data.animState = anims[i]["LoadingBar"];
				
				if (data.animState != null)
				{
					data.animation.Play("LoadingBar");
					data.animState.speed = 0.0f;
					data.animState.time = 0.0f;
				}
				
				break;
			}
		}
		
		// This is now the active dialog.
		activeDialog = data;
	}

	// Find what other dialog is open.
	protected void OpenNextDialog()
	{
		if (dialogList.Count > 0)
		{
			// Show the top dialog in the list.
			DialogData nextDialog = dialogList[dialogList.Count - 1];
			
			dialogList.Remove(nextDialog);
			
			OpenDialog(nextDialog);
		}
	}

	public static void DoReplacementsDialog(Transform t, Dictionary<string, object> replacements)
	{
		if (replacements == null)
		{
			return;
		}

		//shim in the dialog code to handle buttons
		foreach (object o in replacements.Values)
		{
			// Each button callback is wrapped so a click closes the dialog, runs the original
			// callback, then shows the next dialog. A null value in the dictionary would throw on
			// GetType.
			if (o.GetType() == typeof(MUIButton.ButtonReplacementData))
			{
				//save the old value
				MUIButton.ButtonReplacementData brd = (MUIButton.ButtonReplacementData)o;
				MUICallback mcc = brd.callback;
				//and set it to this and call it in this one
				brd.callback = delegate(MUIElement elem)
				{
					DialogManager.instance.CloseDialog(true);
					
					if (mcc != null)
					{
						mcc(elem);
					}
					
					DialogManager.instance.Refresh();
				};
			}
		}
		
		Util.DoReplacements(t, replacements);
	}

	public bool DialogActive()
	{
		return (activeDialog != null);
	}
}
