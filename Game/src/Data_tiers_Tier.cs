/*
 * Per-tier starting stats, plus per-step prices and upgrade values for health, ammo, reload time,
 * damage and special.
 */
using System;

[Serializable]
public class Tier : ManagedEntry {
    public int rank;

    public float startingSpecial;

    public int startingHealth = 1;

    public int startingAmmo = 24;

    public float startingReloadTime = 2f;

    public float startingDamage = 1f;

    /// <summary>
    /// Each price and upgrade array defaults to six elements; health has price entries but no
    /// upgrade array.
    /// </summary>
    public Price[] priceHealth = new Price[6];

    public Price[] priceAmmo = new Price[6];

    public Price[] priceReloadTime = new Price[6];

    public Price[] priceDamage = new Price[6];

    public Price[] priceSpecial = new Price[6];

    public int[] upgradeAmmo = new int[6];

    public float[] upgradeReloadTime = new float[6];

    public float[] upgradeDamage = new float[6];

    public float[] upgradeSpecial = new float[6];
}

[Serializable]
public class TierData {
    public Tier[] entries;
}
