/*
 * Shows a speaker name and a word-wrapped message in text meshes that slide in and out, each with
 * a shadow copy. Start records the text and name positions as their on-screen spots, then moves
 * both to their End positions. BoxAppear, or the WindowClose button, decides whether Update eases
 * them in or out.
 */
using UnityEngine;

public class DialogueBoxScript : MonoBehaviour {

	public TextMesh textObj;
	public Vector3 TextBoxEndPos;
	public TextMesh nameObj;
	public TextMesh nameShadow;
	public Vector3 NameEndPos;
	public GameObject PicturePlate;
	public TextMesh ShadowText;
	
	public int LineLength = 30;
	public float Speed = 4.5f;
	
	public Color DefaultTextColor = new Color(0, 0, 0, 255);
	public Color DefaultNameColor = new Color(0, 0, 0, 255);
	public Color ShadowColor = new Color(0, 0, 0, 255);
	
	private bool Visible = false;
	
	private Vector3 TextPosBase;
	private Vector3 NamePosBase;
	
	private float Timer = 0;
	
	private string[] MultiLineMessage;
	

	
	// Use this for initialization
	void Start () {
		TextPosBase = textObj.transform.localPosition;
		NamePosBase = nameObj.transform.localPosition;
		textObj.transform.localPosition = TextBoxEndPos;
		nameObj.transform.localPosition = NameEndPos;
		textObj.renderer.material.color = DefaultTextColor;
		nameObj.renderer.material.color = DefaultNameColor;
		ShadowText.renderer.material.color = ShadowColor;
	}
	
	// Update is called once per frame
	void Update () {
		if(Visible)
		{
			textObj.transform.localPosition = Vector3.Lerp(textObj.transform.localPosition, TextPosBase, Time.deltaTime*Speed);
			nameObj.transform.localPosition = Vector3.Lerp(nameObj.transform.localPosition, NamePosBase, Time.deltaTime*Speed);
			if(Input.GetButtonDown("WindowClose"))
			{
				Visible = false;
			}
		}else
		{
			textObj.transform.localPosition = Vector3.Lerp(textObj.transform.localPosition, TextBoxEndPos, Time.deltaTime*Speed);
			nameObj.transform.localPosition = Vector3.Lerp(nameObj.transform.localPosition, NameEndPos, Time.deltaTime*Speed);
		}
	}
	
	public void SetText(string name, string text)
	{
		nameObj.text = name;
		// The shadow meshes get the same strings, so they stay in step with the main text.
		nameShadow.text = nameObj.text;
		textObj.text = DivideMessage(text);
		ShadowText.text = textObj.text;
	}
	
	public void BoxAppear(bool val)
	{
		Visible = val;
		if(!val)
		{
			Timer = 0;	
		}
	}
	
	public void SetMat(Texture2D pic)
	{
		PicturePlate.renderer.sharedMaterial.mainTexture = pic;
	}
	
	public void SetTimer(float time)
	{
		Timer = time;
	}
	
	public void SetTextColor(Color tc)
	{
		textObj.renderer.material.color = tc;
	}
	
	public void SetNameColor(Color nc)
	{
		nameObj.renderer.material.color = nc;
	}
	
	string DivideMessage(string Message)
	{
		// The message is split on single spaces only, so two spaces in a row produce an empty
		// word.
		string[] split = Message.Split(" "[0]);
		// The line buffer holds ceil(length/LineLength)+1 lines. A 65-character message with
		// LineLength 30 gets ceil(2.17)+1 = 4 lines.
		MultiLineMessage = new string[Mathf.CeilToInt((float)Message.Length/LineLength)+1];
		int ArrayLoad = 0;
		int WordLoad = 0;
		for(int ClearIndex = 0; ClearIndex<MultiLineMessage.Length; ClearIndex++)
		{
			MultiLineMessage[ClearIndex] = string.Empty;
		}
		
		for(int WordIndex = 0; WordIndex<split.Length; WordIndex++)
		{
			// Moves to the next line when the word, the line so far and one joining space would
			// pass LineLength. It never goes past index ceil(length/LineLength), so the last line
			// can run long instead of overflowing the buffer.
			if(split[WordIndex].Length+MultiLineMessage[ArrayLoad].Length+1 > LineLength && ArrayLoad<Mathf.CeilToInt((float)Message.Length/LineLength))
			{
				ArrayLoad++;
			}
			
			// A space is added only between words, so no line starts with a space.
			if(MultiLineMessage[ArrayLoad] != string.Empty)
			{
				MultiLineMessage[ArrayLoad] += " "+split[WordIndex];
			}else
			{
				MultiLineMessage[ArrayLoad] += split[WordIndex];
			}
		}
		
		Message = string.Empty;
		for(; WordLoad<=ArrayLoad; WordLoad++)
		{
			Message += MultiLineMessage[WordLoad]+"\n";
		}
		return Message;
	}
}
