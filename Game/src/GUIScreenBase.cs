/*
 * Base for GUI screens: the MonoBehaviour Unity callbacks wait for MasterObject.initialized and
 * then forward to virtual hooks. Each activation gets one CallOnceInUpdate and one
 * CallOnceAfterLoadingScreen. On enable it records the other active screens, and Back restores
 * them. On disable it records active pop-ups, and HidePreviousScreens brings them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[SerializeField]
public class GUIScreenBase: MonoBehaviour
{
	public bool popUp;
	
	bool called;
	bool called2;
	
	/// <summary>
	/// back holds the screens active when this one was enabled. activePopUps holds the pop-ups
	/// active when it was disabled.
	/// </summary>
	internal List<Transform> back = new List<Transform>();
	internal List<Transform> activePopUps = new List<Transform>();
	
	//to override
	public virtual void	OnScreenEnabled(bool on)
	{
	}
	
	//to override
	public virtual void ScreenUpdate()
	{
	}
	
	//to override
	public virtual void ScreenLateUpdate()
	{
	}
	
	//to override
	public virtual void CallOnceInUpdate()
	{
	}
	
	//to override
	public virtual void ScreenStart()
	{
	}
	
	//to override
	public virtual void CallOnceAfterLoadingScreen()
	{
	}
	
	public virtual void	Back()
	{
		Back(null);
	}
	
	public virtual void	Back(MUIElement element)
	{
		foreach(Transform t in GUIManager.instance.screens)
		{
			t.gameObject.SetActive(false);
		}
		
		// Null and self entries are removed in place, with i stepped back so the next entry isn't
		// skipped.
		for(int i = 0; i < back.Count; ++i)
		{
			if(back[i] != null && back[i] != transform)
			{
				back[i].gameObject.SetActive(true);
			}
			else
			{
				back.RemoveAt(i);
				--i;
			}
		}
		
		// With nothing to return to, the main screen is shown.
		if(back.Count == 0)
		{
			if(GUIMainScreen.instance != null)
			{
				GUIMainScreen.instance.gameObject.SetActive(true);
			}
			else
			{
				GUIManager.instance.SetScreen(GUIScreen.Main);
			}
		}
		
		back.Clear();
	}
	
	public virtual void	HidePreviousScreens()
	{
		foreach(Transform t in GUIManager.instance.screens)
		{
			if(t.gameObject.activeSelf && t != transform)
			{
				t.gameObject.SetActive(false);
			}
		}
		
		foreach(Transform t in GUIManager.instance.popUps)
		{
			if(t.gameObject.activeSelf && t != transform)
			{
				t.gameObject.SetActive(false);
			}
		}
		
		foreach(Transform t in activePopUps)
		{
			if(t != null && t != transform && !t.gameObject.activeSelf)
			{
				t.gameObject.SetActive(true);
			}
		}
		
		activePopUps.Clear();
	}
	
	public void OnEnable()
	{
		// The record is only taken when empty, so an earlier record survives until Back clears it.
		if(back.Count == 0)
		{
			foreach(Transform t in GUIManager.instance.screens)
			{
				if(t != null && t.gameObject.activeSelf && t != transform)
				{
					back.Add(t);
				}
			}
		}
		
		OnScreenEnabled(true);
		
		// Resetting these lets both once-hooks run again on every activation.
		called = false;
		called2 = false;
	}
	
	public virtual IEnumerator	ScreenStartIEnumerator()
	{
		while(!MasterObject.initialized) yield return 0;
	}
	
	public IEnumerator Start()
	{
		while(!MasterObject.initialized) yield return 0;
		
		ScreenStart();
		
		StartCoroutine(ScreenStartIEnumerator());
	}
	
	public void OnDisable()
	{
		if(activePopUps.Count == 0)
		{
			foreach(Transform t in GUIManager.instance.popUps)
			{
				if(t != null && t.gameObject.activeSelf && t != transform)
				{
					activePopUps.Add(t);
				}
			}
		}
		
		OnScreenEnabled(false);
	}
	
	public void Update()
	{
		if(!MasterObject.initialized)
			return;
		
		if(!called)
		{
			CallOnceInUpdate();
			called = true;
		}
		
		// Runs on the first frame the loading screen exists and is inactive.
		if(!called2 && GUILoadingScreen.instance != null && !GUILoadingScreen.instance.gameObject.activeSelf)
		{
			CallOnceAfterLoadingScreen();
			called2 = true;
		}
		
		ScreenUpdate();
	}
	
	public void LateUpdate()
	{	
		if(!MasterObject.initialized)
			return;
		
		ScreenLateUpdate();
	}
}
