using UnityEngine;

//This component can be attached to any button on the GUI - when the Android back button is pressed, the topmost (based on priority queue) button is notified
public class AndroidBackButton : MonoBehaviour
{
	private MUIButton button;

	//return true if the button is interactable and active, and is behind no other gui objects
	public bool isEnabled
	{
		get
		{
			if(button != null && !button.GetDisabled())
			{
				RaycastHit raycastHit;
				// The ray goes through the button's screen position. The button counts only if its
				// own collider is the first hit, so buttons covered by other GUI colliders are
				// skipped.
				Ray ray = MUISystem.instance.camera.ScreenPointToRay(MUISystem.instance.camera.WorldToScreenPoint(button.transform.position));
				if(Physics.Raycast(ray, out raycastHit))
				{
					if(raycastHit.collider != null)
					{
						if(raycastHit.collider == button.collider)
						{	
							//print the hierarchical name of this object
							string name = this.name;

							Transform parent = transform;					
							// The walk stops at the GUIManager root, so the root's name is left
							// out of the log.
							while(parent.parent != null && parent.parent != GUIManager.instance.transform)
							{
								name += " of " + parent.parent.name;
								parent = parent.parent;
							}
							name += " is enabled";
							Debug.Log(name);

							return true;
						}
					}
				}
			}
			return false;
		}
	}

	public bool DoEvent()
	{
		if(button != null)
		{
			return button.DoEvent(MUIEvent.Click);
		}
		return false;         
	}
	
	/// <summary>
	/// The button registers on each enable. Its MUIButton is looked up only once.
	/// </summary>
	void OnEnable()
	{
		if(AndroidBackButtonManager.instance != null)
			AndroidBackButtonManager.instance.AddButton(this);
		if(button == null)
			button = (MUIButton)transform.GetComponent(typeof(MUIButton));
	}
	
	/// <summary>
	/// Unregistering keeps hidden buttons out of the back-key search.
	/// </summary>
	void OnDisable()
	{
		if(AndroidBackButtonManager.instance != null)
			AndroidBackButtonManager.instance.RemoveButton(this);
	}
	
	public bool Activate()
	{
		return false;
	}
}
