/*
 * Follows GUINewCharacter by showing the selected fighter's squad: it spawns avatars for squad
 * members that are owned and have had their own intro played, then closes after time seconds or on
 * skip. Disable returns the avatars to the Pool and reactivates the cameras that GUINewCharacter
 * saved and switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUINewCharacterSquad : MonoBehaviour 
{
	public static GUINewCharacterSquad instance { get { return Singleton<GUINewCharacterSquad>.instance; } }

	List<Transform> avatars = new List<Transform>();
	public List<Transform> landingPoints = new List<Transform>();

	public bool jumpIn;
	private Vector3 hidePosition = Vector3.zero;
	private float timer;
	public float time = 5f;
	bool called;

	public void Disable()
	{
		foreach (Transform avatar in avatars)
		{
			Pool.Destroy(avatar.gameObject);
		}

		foreach (Camera camera in GUINewCharacter.instance.oldCameras)
		{
			camera.gameObject.SetActive(true);
		}

		gameObject.SetActive(false);

		avatars.Clear();
	}

	public void OnEnable()
	{
		if (GUISquadSelectScreen.selected != null)
		{
			if (jumpIn)
			{
				hidePosition = new Vector3(1000, 1000, 1000);
			}
			else
			{
				hidePosition = Vector3.zero;
			}

			// Stops at whichever runs out first, landing points or squad ids.
			for (int i = 0; i < landingPoints.Count && i < GUISquadSelectScreen.selected.squadEntry.ids.Length; i++)
			{
				GunFighter gf = JsonManager.GetItem<GunFighter>((int)GUISquadSelectScreen.selected.squadEntry.ids[i]);
				if (!DebugSettings.DontSpawnAvatars && gf.owned && gf.animationPlayed)
				{
					avatars.Add(Pool.Instantiate(AssetManager.GetAsset<Transform>(gf.prefab)));
					gf.AnimateAvatar(avatars[avatars.Count - 1], landingPoints[i].position + hidePosition, jumpIn);
				}
			}
			Util.DoReplacements(transform, "name", GUISquadSelectScreen.selected.squadEntry.nameEntry);
			Util.DoReplacements(transform, "next", new MUIButton.ButtonReplacementData(SkipButtonClicked));

			timer = Time.time;

			called = false;
		}
	}

	void SkipButtonClicked(MUIElement element)
	{
		Disable();
	}

	public void Update()
	{

		if (jumpIn && !called)
		{
			// called is cleared again if any avatar has not started its animation, so the landing
			// check repeats on later frames until all have started.
			called = true;

			for (int i = 0; i < landingPoints.Count && i < avatars.Count; i++)
			{
				if (avatars[i].GetComponentInChildren<Animation>().isPlaying)
				{
					avatars[i].localPosition = landingPoints[i].position;
				}
				else
				{
					called = false;
				}
			}
		}
		if (Time.time > timer + time)
		{
			Disable();
		}
	}
}
