/*
 * Keeps an index into an inspector-set list of resolutions and shows the current entry on a text
 * mesh as "width x height". Next and Prev wrap around: with three entries, index 2 goes to 0 and 0
 * goes to 2.
 */
using UnityEngine;

public class ResolutionOptions : MonoBehaviour
{
	public TextMesh ResolutionDisplay;
	private int ResolutionCount;
	public Vector2[] Resolutions;
	void Start()
	{
		ResolutionDisplay.text = Resolutions[ResolutionCount].x + " x " + Resolutions[ResolutionCount].y;

	}
	public void NextResolution()
	{
		ResolutionCount++;
		if(ResolutionCount >= Resolutions.Length)
			ResolutionCount = 0;
		
		ResolutionDisplay.text = Resolutions[ResolutionCount].x + " x " + Resolutions[ResolutionCount].y;
	}
	public void PrevResolution()
	{
		ResolutionCount--;
		if(ResolutionCount < 0)
			ResolutionCount = Resolutions.Length - 1;
		ResolutionDisplay.text = Resolutions[ResolutionCount].x + " x " + Resolutions[ResolutionCount].y;
	}
	public Vector2 GetResolution()
	{
		return Resolutions[ResolutionCount];
	}
	public void SetResolution(Vector2 res)
	{
		int count = 0;
		for(bool isSet = false; !isSet && count < Resolutions.Length; count++)
		{
			if(Resolutions[count] == res)
			{
				isSet = true;
			}
		}
		
		// The loop's increment runs once more after a match, so count-1 is the match's index. For
		// a match at index 1, count ends at 2. With no match, count ends at Length and the last
		// entry is chosen.
		ResolutionCount = count-1;
		ResolutionDisplay.text = Resolutions[ResolutionCount].x + " x " + Resolutions[ResolutionCount].y;
	}
}
