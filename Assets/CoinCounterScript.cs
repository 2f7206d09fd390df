/*
 * Keeps the coin total and copies it into a TextMesh after every change. Each frame it spins the
 * coin model and eases the counter toward EndPos or its starting position, as SetVisible decides.
 * Start jumps it to EndPos, and because Visible starts false it then slides back.
 */
using UnityEngine;

public class CoinCounterScript : MonoBehaviour {
	
	public int CoinCount;
	public GameObject CoinDisplayObj;
	public Vector3 RotationDirection;
	public TextMesh CoinAmountDisplay;
	public Vector3 EndPos;
	
	private bool Visible = false;
	private Vector3 BasePos;
	
	public float RotationSpeed = 10.0f;
	public float Speed = 4.5f;
	// Use this for initialization
	void Start () {
		BasePos = transform.localPosition;
		transform.localPosition = EndPos;
		CoinAmountDisplay.text = CoinCount.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		CoinDisplayObj.transform.Rotate(RotationDirection, Time.deltaTime*RotationSpeed);
		if(Visible)
		{
			// Lerp by deltaTime*Speed closes a share of the remaining gap each frame. At 50 fps
			// that is 4.5*0.02 = 9%, so the motion slows as it nears the target.
			transform.localPosition = Vector3.Lerp(transform.localPosition, EndPos, Time.deltaTime*Speed);
		}else
		{
			transform.localPosition = Vector3.Lerp(transform.localPosition, BasePos, Time.deltaTime*Speed);
		}
	}
	
	public int GetCoinCount()
	{
		return CoinCount;
	}
	
	public void AddCoins(int AC)
	{
		CoinCount += AC;
		CoinAmountDisplay.text = CoinCount.ToString();
	}
	
	public void RemoveCoins(int RC)
	{
		CoinCount -= RC;
		Debug.Log("Coins remaining: "+CoinCount+";");
		CoinAmountDisplay.text = CoinCount.ToString();
	}
	
	public bool CheckCost(int cost)
	{
		bool result = false;
		// An exact match passes: with 5 coins, a cost of 5 returns true and a cost of 6 returns
		// false.
		if(cost <= CoinCount)
		{
			result = true;
		}
		
		return result;
	}
	
	public void SetCoins(int val)
	{
		CoinCount = val;
		CoinAmountDisplay.text = CoinCount.ToString();
	}
	
	public void SetVisible(bool val)
	{
		Visible = val;
	}
}
