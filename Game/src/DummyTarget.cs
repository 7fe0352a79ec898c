/*
 * Stationary IShootable for testing. It registers itself with its Target on Start, is always
 * touchable and lockable, and never expires. Shooters aim half a unit above its pivot, and touches
 * and hits are only logged, with no damage or state change.
 */
using UnityEngine;

[RequireComponent(typeof(Target))]
public class DummyTarget : MonoBehaviour, IShootable
{
	private Target target;
	private float _comboScoreBonus;

	void Start()
	{
		target = GetComponent<Target>();
		target.owner = this;
	}

	#region IShootable Members

	#region IShootable Public members

	public bool Touchable
	{
		get { return true; }
	}

	public bool Lockable
	{
		get { return true; }
	}

	public Transform Transform
	{
		get { return transform; }
	}

	public bool Expired
	{
		get { return false; }
	}

	public Target Target
	{
		get { return target; }
	}

	public Vector3 GetCenterPoint()
	{
		return transform.position + new Vector3(0, 0.5f, 0);
	}

	public float comboScoreBonus {
		get { return _comboScoreBonus; }
		set { _comboScoreBonus = value; }
	}

	public int ComboValue
	{
		get { return 1; }
	}

	#region IShootable Public methods

	public void Touch()
	{
		Debug.Log("touched");
	}

	public void ReceiveHit(GunEnemy shooter, Vector3 shootDir, Vector3 swipeDir, HitQuality hit, bool ballistic)
	{
		Debug.Log("BANG!");
	}

	#endregion

	#endregion

	#endregion
}
