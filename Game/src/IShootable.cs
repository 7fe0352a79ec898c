/*
 * A contract for anything the player can touch, lock on to or hit, exposing its transform, centre
 * point, combo values and how it receives a hit.
 */
using UnityEngine;

public interface IShootable
{
	bool Touchable { get; }

	bool Lockable { get; }

	Transform Transform { get; }

	bool Expired { get; }

	Target Target { get; }

	Vector3 GetCenterPoint();

	float comboScoreBonus { get; set; }

	int ComboValue { get; }

	void Touch();

	void ReceiveHit(GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, HitQuality hit, bool ballistic);
}
