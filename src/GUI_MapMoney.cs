/*
 * Writes the player's money from LVL.gate into a text label at Start; ShowMoney can be called
 * again to refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_MapMoney : MonoBehaviour 
{
	public Text money;

	void Start () 
	{
		ShowMoney();		
	}
	
	public void ShowMoney()
	{
		money.text = "" + LVL.gate.Money;
	}
}
