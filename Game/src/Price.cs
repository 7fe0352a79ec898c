/*
 * A cost given in both premium and base currency.
 */
using System;

[Serializable]
public class Price {
    public int premiumCurrency;

    public int baseCurrency;
}
