/*
 * Presents a newly chosen fighter: on enable it switches off every active camera for its own
 * preview camera and spawns the selected fighter's avatar, which its jump-in animation lands at
 * landingPoint with a sound. After time seconds, or on skip, Disable hands over to
 * GUINewCharacterSquad, which later reactivates the cameras saved in oldCameras.
 */
using UnityEngine;

public class GUINewCharacter : MonoBehaviour
{
	public static GUINewCharacter instance { get { return Singleton<GUINewCharacter>.instance; } }

	Transform avatar;
	public Transform landingPoint;
	public new Camera camera;
	internal Camera[] oldCameras;
	AudioClip sound;

	Vector3 hidePosition = Vector3.zero;
	float timer;
	public float time = 5f;
	bool called;
	public bool jumpIn = true;

	public void Disable()
	{
		if (avatar != null)
			Pool.Destroy(avatar.gameObject);

		GUINewCharacterSquad.instance.gameObject.SetActive(true);
		gameObject.SetActive(false);

		avatar = null;
		sound = null;
	}

	public void OnEnable()
	{
		if (GUISquadSelectScreen.selected != null)
		{
			//preview camera setup
			oldCameras = Camera.allCameras;

			foreach (Camera camera in oldCameras)
			{
				camera.gameObject.SetActive(false);
			}

			this.camera.gameObject.SetActive(true);

			if (jumpIn)
			{
				// With jumpIn the avatar starts 1000 units off on each axis from the landing
				// point, and Update moves it there once its animation plays.
				hidePosition = new Vector3(1000, 1000, 1000);
			}
			else
			{
				hidePosition = Vector3.zero;
			}

			if (!DebugSettings.DontSpawnAvatars)
			{
				avatar = Pool.Instantiate(AssetManager.GetAsset<Transform>(GUISquadSelectScreen.selected.prefab));
				sound = AssetManager.GetAsset<AudioClip>(GUISquadSelectScreen.selected.buySound);
				GUISquadSelectScreen.selected.AnimateAvatar(avatar, landingPoint.position + hidePosition, jumpIn);
			}
			Util.DoReplacements(transform, "name", GUISquadSelectScreen.selected.nameEntry);
			Util.DoReplacements(transform, "next", new MUIButton.ButtonReplacementData(SkipButtonClicked));

			timer = Time.time;

			GUISquadSelectScreen.selected.animationPlayed = true;
			called = false;
		}
	}

	void SkipButtonClicked(MUIElement element)
	{
		Disable();
	}

	public void Update()
	{
		if (avatar != null && jumpIn && !called && avatar.GetComponentInChildren<Animation>().isPlaying)
		{
			avatar.localPosition = landingPoint.position;
			if (sound != null)
			{
				SoundManager.data.pos = landingPoint.position;
				SoundManager.PlayOneShot(sound);
			}

			// called makes the landing move and sound happen once per showing.
			called = true;
		}

		if (Time.time > timer + time)
		{
			Disable();
		}
	}
}
