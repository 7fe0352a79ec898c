/// <summary>
/// Runtime state of one gun, found by the gun's id; it holds the gun's tier.
/// </summary>
public class NonStaticGunData : NonStaticData
{
	internal Tier tier;
}
