/*
 * Holds the array of CurrencyExchange offers deserialized together from data.
 */
using UnityEngine;
using System;

[Serializable]
public class CurrencyExchangeData
{
	public CurrencyExchange[] entries;
}
