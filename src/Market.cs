/*
 * Keeps one pooled proceeds total in PlayerPrefs and, for each market object, the last sale time
 * of three cargo slots. Sell adds each eligible slot's slider value plus a fifth to Proceeds and
 * stamps that slot's time. ClaimReward moves the whole total into the game's money. Awake must run
 * before Sell, since it loads the time array that Sell indexes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Market : MonoBehaviour
{
	public int Proceeds
	{
		get
		{
			// The key has no per-object part, so every Market instance reads and writes the same
			// total.
			return PlayerPrefs.GetInt("Proceeds");
		}
		set
		{
			PlayerPrefs.SetInt("Proceeds", value);
		}
	}

	/// <summary>
	/// dateKey holds each slot's last sale time (Unix seconds), read back when the market wakes.
	/// </summary>
	private void Awake()
	{
		this.dateKey = Market.DATE_KEY_PREFIX + base.name;
		// The saved string ends with a separator, so Split yields four parts with an empty last
		// one; Take(3) drops it before int.Parse.
		this.dateTime = PlayerPrefs.GetString(this.dateKey, "0|0|0|").Split('|').Take(3).Select(int.Parse).ToArray();
	}

	private DateTime SoldAt(int i)
	{
		return DateTimeOffset.FromUnixTimeSeconds(this.dateTime[i]).UtcDateTime;
	}

	public void Sell()
	{
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		for (int i = 0; i < this.cargoToSell.Length; i++)
		{
			if (i == 0)
			{
				// A slot pays when its slider is at most 300 or when its last sale is more than 5
				// minutes old; slots 1 and 2 use one hour instead.
				if ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(this.SoldAt(i)).TotalMinutes > 5f)
				{
					this.dateTime[i] = 0;
					// The slider value is truncated, then a fifth is added by integer division: a
					// value of 400 pays 400 + 80 = 480.
					this.Proceeds += (int)this.cargoToSellSldier[0].value + (int)this.cargoToSellSldier[0].value / 5;
					this.dateTime[i] = now;
				}
			}
			else if (i == 1)
			{
				if ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(this.SoldAt(i)).TotalHours > 1.0)
				{
					this.dateTime[i] = 0;
					this.Proceeds += (int)this.cargoToSellSldier[1].value + (int)this.cargoToSellSldier[1].value / 5;
					this.dateTime[i] = now;
				}
			}
			else if (i == 2 && ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(this.SoldAt(i)).TotalHours > 1.0))
			{
				this.dateTime[i] = 0;
				this.Proceeds += (int)this.cargoToSellSldier[2].value + (int)this.cargoToSellSldier[2].value / 5;
				this.dateTime[i] = now;
			}
		}
		// Written with a trailing separator so it has the same shape as the default string that
		// Awake reads.
		PlayerPrefs.SetString(this.dateKey, string.Concat(new object[]
		{
			this.dateTime[0],
			"|",
			this.dateTime[1],
			"|",
			this.dateTime[2],
			"|"
		}));
		UnityEngine.Debug.Log("OK");
	}

	public void ClaimReward()
	{
		this.game.stats.Money = this.game.stats.Money + this.Proceeds;
		UnityEngine.Debug.Log("using unity");
		this.Proceeds = 0;
		this.proceedsText.text = this.Proceeds.ToString();
	}

	public GameObject[] cargoToSell;

	public Text[] cargoToSellPrice;

	public Text[] cargoToSellSpeed;

	public Slider[] cargoToSellSldier;

	public Text[] sliderText;

	public Text proceedsText;

	public Game game;

	private Factory factory;

	private static string DATE_KEY_PREFIX = "DateKey";

	private int[] dateTime;

	private string dateKey;
}
