/*
 * Shows facial expressions by swapping the head renderer's material, and tints the hierarchy's
 * materials with a shared flash color. Awake caches the starting face, a name prefix and the other
 * renderers' materials. SetFace loads prefix plus expression and falls back to the starting face.
 * SetFlashColor recolors everything, and a newly shown face takes on the stored flash color.
 */
using UnityEngine;
using System.Collections.Generic;

public class FaceAnimator : MonoBehaviour
{
	public Transform head;
	
	protected Material startingFace;
	protected Material currentFace;
	protected string faceName;
	protected Color flashColor;
	protected List<Material> otherMaterials = new List<Material>();
	
	void Awake()
	{
		if(head == null)
		{
			Debug.LogError("Need to set head transform link for " + name);
			return;
		}
		
		startingFace = head.renderer.material;
		currentFace = startingFace;
		// The prefix runs through the first underscore, so "Hero_Idle" gives "Hero_"; with no
		// underscore IndexOf is -1 and the prefix is empty.
		int index = startingFace.name.IndexOf("_");
		faceName = startingFace.name.Substring(0, index+1);
		
		//grab all the renderers on ourselves and our children
		//so that we don't have to manually keep track of the features per animation
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
		for(int i=0; i<renderers.Length; i++)
		{
			// Skips renderers sharing the starting face, which SetFlashColor colors through
			// currentFace instead.
			if(renderers[i].material != startingFace)
			{
				otherMaterials.Add(renderers[i].material);
			}
		}
	}
	
	internal void SetFace(string face)
	{
		if(head == null)
		{
			return;
		}
		
		Material newFace;
		if(face != string.Empty)
		{
			Material startingFace = null;
			string animFace = faceName + face;
			startingFace = AssetManager.GetAsset<Material>(animFace);
			
			if(startingFace != null)
			{
				head.renderer.material = startingFace;
				newFace = startingFace;
			}
			else
			{
				head.renderer.material = this.startingFace;
				newFace = this.startingFace;
			}
		}
		else
		{
			head.renderer.material = startingFace;
			newFace = startingFace;
		}
		
		if(newFace != currentFace) //an actual face (expression) change
		{
			currentFace = newFace;
			currentFace.color = flashColor;
		}
	}
	
	internal void SetFlashColor(Color c)
	{
		flashColor = c;
		
		foreach(Material m in otherMaterials)
		{
			m.color = c;
		}
		
		if(currentFace != null)
		{
			currentFace.color = c;
		}
	}
}
