/*
 * Shows the achievement list screen. Start fills the same 16 names used by achievements, reads
 * each ach0 to ach15 pref into achBool, and picks an icon and text color for each entry. OnGUI
 * draws the 16 rows inside a scroll view over a full-screen background. Unlocked entries use index
 * 1 of tickIcons and achStyles, and locked ones use index 0.
 */
using UnityEngine;

public class achievementsScene : MonoBehaviour 
{
	/// <summary>
	/// This inspector array needs at least two textures: index 0 for locked rows and index 1 for
	/// unlocked rows.
	/// </summary>
	public Texture[] tickIcons;
	int achNum;
	
	/// <summary>
	/// Holds the icon for each row, chosen by getStatus. OnGUI reads it, which works because Start
	/// runs before the first OnGUI call.
	/// </summary>
	private Texture[] tickIcon = new Texture[16];
	private string[] achStatus = new string[16];
	/// <summary>
	/// Because the field is public, its inspector values stay in effect when no achN prefs exist or
	/// when ach15 is missing.
	/// </summary>
	public  bool[] achBool = new bool[16];
	/// <summary>
	/// Start overwrites this, so names set in the inspector are replaced. The order matches the
	/// achN keys.
	/// </summary>
	public string[] achName = new string[16];
	
	/// <summary>
	/// Uses the same two-entry layout as tickIcons: index 0 is the locked text color and index 1
	/// the unlocked one.
	/// </summary>
	public Color[] achStyles;
	private Color[] achStyle = new Color[16];
	public Font font;
	public Texture2D back;
	public Texture2D titleBg;
	
	private Vector2 scrollViewVector = Vector2.zero;
	void Start()
	{
	achNum = 0;
		achName[achNum]="First Time Play"; achNum++;
		achName[achNum]="Collect Your First 40 Gems"; achNum++;
		achName[achNum]="Race For 1 Minute"; achNum++;
		achName[achNum]="Make 500 Score"; achNum++;
		achName[achNum]="Collect 100 Gems Total"; achNum++;
		achName[achNum]="1000 Score In Single Race"; achNum++;
		achName[achNum]="Race For 2 Minutes"; achNum++;
		achName[achNum]="Collect 150 Gems Total"; achNum++;
		achName[achNum]="Get 5 Free Coins"; achNum++;
		achName[achNum]="Score 1500 In Single Race"; achNum++;
		achName[achNum]="Score 2000 In Single Race"; achNum++;
		achName[achNum]="Collect First 200 Gems"; achNum++;
		achName[achNum]="Race For 2 Minutes 30 Seconds"; achNum++;
		achName[achNum]="Collect 300 Gems Total"; achNum++;
		achName[achNum]="Collect 500 Gems Total"; achNum++;
		achName[achNum]="Race For 5 Minutes";achNum=0;
		
		
		// With no saved prefs the screen keeps all flags false, and getStatus shows every entry
		// as locked.
		if(PlayerPrefs.HasKey("ach0"))
			getAch();
		else
			getStatus();
	}
	void getAch()
	{
		for(int n=0;n<=15;n++)
		{
			achStatus[n] = PlayerPrefs.GetString("ach"+n);
			// Parsing happens only once ach15 exists. Otherwise achBool keeps its earlier values,
			// and getStatus still runs on them.
			if(PlayerPrefs.HasKey("ach15"))
			{
			achBool[n] = bool.Parse(achStatus[n]);
			}
		}
		getStatus();
	}
	/// <summary>
	/// This is unrolled over indices 0 to 15, with achNum as the cursor. Each block copies entry 1
	/// of the inspector arrays for a true flag and entry 0 for a false one, so the sixteen blocks
	/// must stay in step with the sixteen names.
	/// </summary>
	void getStatus()
	{
		achNum=0;

		
		
		// This block handles index 0, First Time Play. Every block below repeats it for the next
		// index.
		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;

		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;

		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		achNum++;


		if(achBool[achNum])
		{
			tickIcon[achNum] = tickIcons[1];
			achStyle[achNum] = achStyles[1];
		}
		else
		{
			tickIcon[achNum] = tickIcons[0];
			achStyle[achNum] = achStyles[0];
		}
		// The cursor is reset to 0 here, and OnGUI also resets it before drawing.
		achNum=0;
		
		
		
		
	}
	/// <summary>
	/// IMGUI calls this for layout, repaint and input events, so the whole list is rebuilt on each
	/// call.
	/// </summary>
	void OnGUI()
	{
		float w = Screen.width;
		float h = Screen.height;
		// The background is drawn first and outside the scroll view, so it stays fixed behind the
		// scrolling list.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back  );
		

		
		
		// Escape loads build index 0.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
		// These settings change the box style of the current skin, so they must come before the
		// boxes drawn in the scroll view.
		GUI.skin.box.font = font;
		GUI.skin.box.wordWrap = true;
		// The visible area starts at h/6.16 and is h/1.194 tall, and the content is w-20 wide and
		// h*2.3 tall. On a 1920-high screen that is a view from y 312, 1608 tall, over 4416 of
		// content. The 16 rows of height h/11.5 end near 2681.
		scrollViewVector = GUI.BeginScrollView (new Rect (0,Screen.height/6.16f,Screen.width,Screen.height/1.194f), scrollViewVector, new Rect (0, 0, Screen.width-20, Screen.height*2.3f));
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		
		//list
			float space = 10;
			// The step between rows equals the row height, so the rows touch with no gap.
			float space2 = h/11.5f;
			// Icons sit at x 5 and are w/6.61 wide, and boxes start at w/6.26 and are w/1.26 wide.
			// On a 1080-wide screen the icon spans 5 to 168 and the box 173 to 1030.
			float left = w/6.26f;
			float width = w/1.26f;
			float height = h/11.5f;
		achNum=0;
		// Every row's box uses titleBg as its background.
		GUI.skin.box.normal.background = titleBg;
		
		
		//1
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		// The text color must be set before each Box, because the box reads the style when it is
		// drawn.
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		// 2
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//3
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//4
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//5
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//6
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//7
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//8
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//9
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//10
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//11
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//12
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//13
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//14
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//15
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			achNum++;
			space+= space2;
		//16
		GUI.DrawTexture(new Rect (5,space,w/6.61f,height),tickIcon[achNum]);	
		GUI.skin.box.normal.textColor = achStyle[achNum];
			GUI.Box (new Rect (left,space,width,height), achName[achNum]);
			
		// Closes the scroll view opened above; the two calls must pair within one OnGUI pass.
		GUI.EndScrollView();
	}
}
