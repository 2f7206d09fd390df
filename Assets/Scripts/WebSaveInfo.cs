/*
 * Plain fields with one getter and one setter each, holding coins, play time, bow choice, unlocked
 * bows, player pose, last level and two volume values for other scripts to fill and read.
 */
using UnityEngine;

//Holds temporary save/settings data on the WebPlayer,
//which would usually be handled through XMLWriter
public class WebSaveInfo : MonoBehaviour {
	public int CoinCount;
	public float TimePlayed;
	public int CurrentBow;
	public bool[] UnlockedBows;
	
	public Vector3 PlayerPosition;
	public Quaternion PlayerRotation;
	public int LastLevel;
	
	public float MusicVolume;
	public float OverallVolume;
	
	public int GetCoins(){return CoinCount;}
	public float GetTime(){return TimePlayed;}
	public int GetBow(){return CurrentBow;}
	public bool[] GetUnlockedBows(){return UnlockedBows;}
	public Vector3 GetPosition(){return PlayerPosition;}
	public Quaternion GetRotation(){return PlayerRotation;}
	public int GetLastLevel(){return LastLevel;}
	public float GetOverallVolume(){return OverallVolume;}
	public float GetMusicVolume(){return MusicVolume;}
	
	public void SetCoins(int c){CoinCount = c;}
	public void SetTime(float t){TimePlayed = t;}
	public void SetBow(int b){CurrentBow = b;}
	/// <summary>
	/// Arrays are reference types, so the stored array is the caller's own. Changing its entries
	/// afterwards changes what GetUnlockedBows returns.
	/// </summary>
	public void SetUnlockedBows(bool[] bs){UnlockedBows = bs;}
	public void SetPosition(Vector3 p){PlayerPosition = p;}
	public void SetRotation(Quaternion r){PlayerRotation = r;}
	public void SetLastLevel(int l){LastLevel = l;}
	public void SetOverallVolume(float ov){OverallVolume = ov;}
	public void SetMusicVolume(float mv){MusicVolume = mv;}
}
