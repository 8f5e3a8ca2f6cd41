using System;
using System.Collections.Generic;

/// <summary>
/// The player's level, experience and money in each currency.
/// </summary>
public class PlayerState
{
	// Saved numbers are kept as base64 of the value mixed with this key
	protected const int ENCRYPT_KEY = 0x5A17C3;

	protected int lvl = 1;
	protected int exp;
	protected Dictionary<Singleton.Currency, float> money = new Dictionary<Singleton.Currency, float>();

	public PlayerState()
	{
		money[Singleton.Currency.RUB] = Singleton.SettingFloat("StartMoneyRUB");
		money[Singleton.Currency.Gold] = Singleton.SettingFloat("StartMoneyGold");
	}

	public int Lvl
	{
		get { return lvl; }
	}

	public float GetMoneyValue(Singleton.Currency _currency)
	{
		float lValue;
		money.TryGetValue(_currency, out lValue);
		return lValue;
	}

	/// <summary>
	/// Adds the amount (a negative one pays) and the experience; each threshold of the settings'
	/// LevelExp list that the experience reaches raises the level.
	/// </summary>
	public void CommitBuyTrans(Singleton.Currency _currency, float _amount, int _exp, bool _isPurchase)
	{
		money[_currency] = GetMoneyValue(_currency) + _amount;
		exp += _exp;
		string[] lThresholds = Singleton.Setting("LevelExp").Split(Singleton.LIST_DELIMITER);
		while (lvl <= lThresholds.Length && exp >= int.Parse(lThresholds[lvl - 1]))
		{
			lvl++;
		}
	}

	public static string Encrypt(int _value)
	{
		return Convert.ToBase64String(BitConverter.GetBytes(_value ^ ENCRYPT_KEY));
	}

	public static float Decrypt(string _value)
	{
		return BitConverter.ToInt32(Convert.FromBase64String(_value), 0) ^ ENCRYPT_KEY;
	}
}
