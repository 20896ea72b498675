using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds cargo slider values plus a fifth as bonus to the "Proceeds" pref and pays them out as
/// coins.
/// </summary>
public class Market : MonoBehaviour
{
	public int Proceeds
	{
		get
		{
			return PlayerPrefs.GetInt("Proceeds");
		}
		set
		{
			PlayerPrefs.SetInt("Proceeds", value);
		}
	}

	public void Sell()
	{
		// The inner loop repeats the same slot check once per cargo entry, so with three entries a
		// qualifying slot is credited three times per Sell call.
		for (int i = 0; i < this.cargoToSell.Length; i++)
		{
			int num = 0;
			while (num < this.cargoToSell.Length)
			{
				if (i == 0)
				{
					// A slot pays when its slider is at most 300 or when the stored value, parsed
					// as a date, is more than 5 minutes old; slots 1 and 2 use one hour instead.
					if ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(DateTime.Parse(this.dateTime[i].ToString())).TotalMinutes > 5f)
					{
						this.dateTime[i] = 0;
						// Integer division rounds the bonus down: a slider at 250 adds 250 + 50 =
						// 300.
						this.Proceeds += (int)this.cargoToSellSldier[0].value + (int)this.cargoToSellSldier[0].value / 5;
						this.dateTime[i] = (int)this.cargoToSellSldier[0].value;
					}
				}
				else if (i == 1)
				{
					if ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(DateTime.Parse(this.dateTime[i].ToString())).TotalHours > 1.0)
					{
						this.dateTime[i] = 0;
						this.Proceeds += (int)this.cargoToSellSldier[1].value + (int)this.cargoToSellSldier[1].value / 5;
						this.dateTime[i] = (int)this.cargoToSellSldier[1].value;
					}
				}
				else if (i == 2 && ((int)this.cargoToSellSldier[i].value <= 300 || (float)DateTime.UtcNow.Subtract(DateTime.Parse(this.dateTime[i].ToString())).TotalHours > 1.0))
				{
					this.dateTime[i] = 0;
					this.Proceeds += (int)this.cargoToSellSldier[2].value + (int)this.cargoToSellSldier[2].value / 5;
					this.dateTime[i] = (int)this.cargoToSellSldier[2].value;
				}
				num++;
			}
		}
		// Stored as "a|b|c|" under dateKey, with a trailing separator.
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
		// Proceeds are zeroed only after they have been added to coins, so the payout is not lost.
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
