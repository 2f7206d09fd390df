/*
 * While SetActive has armed it, each frame with a non-zero Use axis charges CoinCost through the
 * coin counter and tells the statue to grant the upgrade. If the player cannot afford it, the
 * statue is told the price is too high.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour {
	
	private int CoinCost;
	private bool Active;
	private CoinCounterScript CoinCounter;
	
	private StatueInteraction PurchaseObj;
	
	void Start () {
		CoinCounter = GameObject.Find("CoinCounter").GetComponent(typeof(CoinCounterScript)) as CoinCounterScript;
	}
	
	// Update is called once per frame
	void Update () {
		if(Active == true){
			if(Input.GetAxis("Use") != 0){
				if(CoinCounter.CheckCost(CoinCost)){
					CoinCounter.RemoveCoins(CoinCost);
					PurchaseObj.PurchaseUpgrade();
				}
				else{
					PurchaseObj.TooExpensive();
				}
			}
		}
	}
	
	public void SetActive(bool State, int cost, StatueInteraction SIC){
		Active = State;
		CoinCost = cost;
		PurchaseObj = SIC;
	}
}
