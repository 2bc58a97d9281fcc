/*
 * Sets up the open-world dialog. Start copies the premium or freemium price list into prices
 * according to Status.isFreemium, and Show enables the OK button only when LVL.gate.Money covers
 * the price of the clicked world, filling the text with the cost of the next world to open.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Map_OpenWorld : MonoBehaviour
{
	public Text openText;
	public GUI_ButtonState buttonOk;
	public int worldClicked;

	public int[] prices;

	public int[] pricesPremium = new int[5];

	public int[] pricesFreemium = new int[5];

	private void OnEnable()
	{
		// With no prices copied in yet, Show would index an empty array, so it waits until Start
		// has filled the list.
		if (prices.Length == 0)
		{
			return;
		}

		Show();
	}

	private void Start()
	{
		if (Status.isFreemium)
		{
			SetFreemium();
		}
		else
		{
			SetPremium();
		}
		Show();
	}

	private void SetPremium()
	{
		prices = new int[pricesPremium.Length];
		for (int i = 0; i < prices.Length; i++)
		{
			prices[i] = pricesPremium[i];
		}
	}

	private void SetFreemium()
	{
		prices = new int[pricesFreemium.Length];
		for (int i = 0; i < prices.Length; i++)
		{
			prices[i] = pricesFreemium[i];
		}
	}

	private void Show()
	{
		if (LVL.gate.WorldOpens < prices.Length)
		{
			if (LVL.gate.Money >= prices[worldClicked])
			{
				buttonOk.OnEnable();
			}
			else
			{
				buttonOk.OnDisable();
			}

			openText.text = Localizator.GetRegexText("map_dlg_lock_currency_virtual_0", "%s", "" + LVL.gate.WorldCost[LVL.gate.WorldOpens]);
		}
		else
		{
			buttonOk.OnDisable();
		}
	}
}
