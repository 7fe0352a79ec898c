/*
 * Handles by-name Unity messages, such as animation events, on a gun enemy's animated object and
 * forwards them to the owning GunEnemy. It also plays sounds and effects looked up through
 * AssetManager. owner must be set before most handlers run, since only PlayEffect checks it.
 */
using UnityEngine;

public class GunAnimEvents : MonoBehaviour
{
	internal GunEnemy owner;

	private void ShootGun(int whichGun)
	{
		owner.ShootAnimEvent(whichGun);
	}
	
	private void SetFace(string face)
	{
		if (owner.faceAnimator != null)
		{
			owner.faceAnimator.SetFace(face);
		}
	}
	
	private void PlaySound(string sound)
	{
		AudioClip asset = AssetManager.GetAsset<AudioClip>(sound);
		if (asset == null)
		{
			return;
		}
		SoundManager.data.clip = asset;
		SoundManager.data.pos = transform.position;
		SoundManager.PlayOneShot();
	}
	
	private void PlayEffect(string effectName)
	{
		Transform effect = AssetManager.GetAsset<Transform>(effectName);
		if (effect == null)
		{
			return;
		}
		if (owner != null)
		{
			owner.PlayEffect(effect);
		}
		else
		{
			// With no owner, the pooled effect spawns here and is parented so it follows this
			// object.
			Transform result = Pool.Instantiate(effect, transform.position, Quaternion.identity);
            result.parent = transform;
		}
	}
	
	private void Explode()
	{
		owner.Explode();
	}
	
	private void StartInvulnerability()
	{
		owner.SetAnimInvulnerability(true);
	}
	
	private void EndInvulnerability()
	{
		owner.SetAnimInvulnerability(false);
	}
	
	private void OnDestroy()
	{
		owner = null;
	}
}
