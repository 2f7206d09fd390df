/*
 * Tracks which of five bow slots are unlocked and passes each change to the matching
 * CrossBowButton. It also moves the selection card over the chosen button, and shows or hides the
 * switcher by shifting it 20 units along z. Slot 0 is unlocked at Start.
 */
using UnityEngine;

public class CrossbowSwitcher : MonoBehaviour {
	public GameObject[] BowButtons;
	public Transform SelectionCard;
	private bool[] Unlocked = new bool[5];
	private CrossBowButton currentBowButton;
	// Use this for initialization
	void Start () {
		SetLockVal(0, true);
	}
	
	public void SetLockVal(int slot, bool val)
	{
		Unlocked[slot] = val;
		if(slot < 5)
		{
			currentBowButton = BowButtons[slot].GetComponent("CrossBowButton") as CrossBowButton;
			if(val)
			{
				currentBowButton.Unlock();
				if(slot != 0)
				{
					Debug.Log(currentBowButton.name +" unlocked!!");
				}
			}else
			{
				currentBowButton.Lock();
			}
		}
	}
	
	public bool GetLockValue(int slot)
	{
		return Unlocked[slot];
	}
	
	public bool[] GetUnlocked()
	{
		// Returns the stored array itself, so any change a caller makes changes the lock state.
		return Unlocked;
	}
	
	public void SetUnlocked(bool [] SavedUnlock)
	{
		// Takes the given array as the state and applies each slot again, so the button visuals
		// match it. Every slot below 5 needs an entry in BowButtons.
		Unlocked = SavedUnlock;
		for(int i = 0; i<Unlocked.Length; i++)
		{
			SetLockVal(i, Unlocked[i]);
		}
	}
	
	public void SelectBow(int bowNumber)
	{
		// Only x comes from the button; the card keeps its own y and z.
		Vector3 tempPos = new Vector3(0, SelectionCard.position.y, SelectionCard.position.z);
		tempPos.x = BowButtons[bowNumber].transform.position.x;
		SelectionCard.position = tempPos;
	}
	
	public void HideSwitcher()
	{
		Vector3 CurPosition = transform.position;
		CurPosition.z-=20f;
		gameObject.transform.position = CurPosition;
	}
	
	public void ShowSwitcher()
	{
		Vector3 CurPosition = transform.position;
		CurPosition.z+=20f;
		gameObject.transform.position = CurPosition;
	}
}
