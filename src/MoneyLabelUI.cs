/*
 * Shows the current money amount in a text label, set once in Start and again on each MoneyChanged
 * event until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyLabelUI : MonoBehaviour
{
	public Text MoneyText;


	private void Start()
	{
		OnCashUpdate (Singletone<MoneyController>.Instance.CurrentMoneyQuantity);
		MoneyController.MoneyChanged += OnCashUpdate;
	}

	private void OnCashUpdate(int money){
		MoneyText.text = money.ToString();
	}

	private void OnDestroy()
	{
		MoneyController.MoneyChanged -= OnCashUpdate;
	}
}
