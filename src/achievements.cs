/*
 * Keeps 16 achievements as PlayerPrefs strings ach0 to ach15, each holding "true" or "false".
 * Start fills the banner names, creates the keys on first run and grants ach0 in any scene other
 * than index 0. LateUpdate checks fixed thresholds every frame against GM's race gems, score and
 * coins, the race timer and the lifetime gems pref. sendAch flips a key to "true" and raises a
 * banner, which OnGUI draws with that achievement's name until removePop hides it.
 */
using UnityEngine;

public class achievements : MonoBehaviour 
{
	private string[] achID = new string[20];
	private string[] achStatus = new string[16];
	private string[] achName = new string[16];
	public bool[] achBool = new bool[16];
	
	public bool debug;
	public bool show;
	
	public bool sound;
	public GUISkin skin;
	public GUIStyle noty;
	public int notyNum;
	public int n;
	public bool renew;
	
	private GM psc;
	private float raceSecond;
	private bool countTime;
	
	private bool sent;
	private float tt;
	
	// Update is called once per frame
	void Update () 
	{
		// The timer counts only in the gamePlay scene, in scaled seconds, and feeds the 60, 120,
		// 150 and 300 second checks.
		if(countTime)
			raceSecond +=Time.deltaTime;
	}
	void Start()
	{
		if(Application.loadedLevelName == "gamePlay")
		{
			psc = GameObject.Find("A_Manager").GetComponent<GM>();
			countTime = true;
			raceSecond = 0;	
		}

		n = 0;
		// The index order here must match the achN keys and the thresholds in LateUpdate.
		// achievementsScene keeps its own copy of this list in the same order.
		achName[n]="First Time Play"; n++;
		achName[n]="Collect Your First 40 Gems"; n++;
		achName[n]="Race For 1 Minute"; n++;
		achName[n]="Make 500 Score"; n++;
		achName[n]="Collect 100 Gems Total"; n++;
		achName[n]="1000 Score In Single Race"; n++;
		achName[n]="Race For 2 Minutes"; n++;
		achName[n]="Collect 150 Gems Total"; n++;
		achName[n]="Get 5 Free Coins"; n++;
		achName[n]="Score 1500 In Single Race"; n++;
		achName[n]="Score 2000 In Single Race"; n++;
		achName[n]="Collect First 200 Gems"; n++;
		achName[n]="Race For 2 Minutes 30 Seconds"; n++;
		achName[n]="Collect 300 Gems Total"; n++;
		achName[n]="Collect 500 Gems Total"; n++;
		achName[n]="Race For 5 Minutes";n=0;
		// With renew set, every key is reset to "false" and sendAch does nothing, so no
		// achievement can be granted in that run.
		if(renew)
		{
			createAch();
		}
		show = false;
		if(!PlayerPrefs.HasKey("ach0"))
			createAch();
		else
			getAch();
		if(Application.loadedLevel != 0)
		if(PlayerPrefs.GetString("ach0") == "false")
			{
				sendAch(0);
			}


	}
	void getAch()
	{
		for(int n=0;n<=15;n++)
		{
			achStatus[n] = PlayerPrefs.GetString("ach"+n);
			// achBool is filled only once ach15 exists. bool.Parse accepts true and false in any
			// letter case.
			if(PlayerPrefs.HasKey("ach15"))
			{
			achBool[n] = bool.Parse(achStatus[n]);
			}
		}
	}
	void LateUpdate()
	{
	if(Application.loadedLevel != 0)
	{
		if(PlayerPrefs.GetString("ach1") == "false" && psc.gems >= 40)
		{
			sendAch(1);
		}
		if(PlayerPrefs.GetString("ach2") == "false" && raceSecond >= 60)
		{
			sendAch(2);
		}
		if(PlayerPrefs.GetString("ach3") == "false" && psc.score >= 500)
		{
			sendAch(3);
		}
			// The "Total" ones read the lifetime "gems" pref; the other gem checks use the current
			// race count in GM.
			if(PlayerPrefs.GetString("ach4") == "false" && PlayerPrefs.GetInt("gems") >= 100)
		{
			sendAch(4);
		}
		if(PlayerPrefs.GetString("ach5") == "false" && psc.score >= 1000)
		{
			sendAch(5);
		}
		if(PlayerPrefs.GetString("ach6") == "false" && raceSecond >= 120)
		{
			sendAch(6);
		}
		if(PlayerPrefs.GetString("ach7") == "false" && PlayerPrefs.GetInt("gems") >= 150)
		{
			sendAch(7);
		}
		if(PlayerPrefs.GetString("ach8") == "false" && psc.coins >= 5)
		{
			sendAch(8);
		}
		if(PlayerPrefs.GetString("ach9") == "false" && psc.score >= 1500)
		{
			sendAch(9);
		}
		if(PlayerPrefs.GetString("ach10") == "false" && psc.score >= 2000)
		{
			sendAch(10);
		}
		if(PlayerPrefs.GetString("ach11") == "false" && psc.gems >= 200)
		{
			sendAch(11);
		}
		if(PlayerPrefs.GetString("ach12") == "false" && raceSecond >= 150)
		{
			sendAch(12);
		}
		if(PlayerPrefs.GetString("ach13") == "false" && PlayerPrefs.GetInt("gems") >= 300)
		{
			sendAch(13);
		}
		if(PlayerPrefs.GetString("ach14") == "false" && PlayerPrefs.GetInt("gems") >= 500)
		{
			sendAch(14);
		}
		if(PlayerPrefs.GetString("ach15") == "false" && raceSecond >= 300)
		{
			sendAch(15);
		}
	}
	}
	
	void createAch()
	{
		// getAch runs after each write but only fills achBool once ach15 has been written, on the
		// sixteenth pass.
		for(int n=0;n<=16;n++)
		{
		PlayerPrefs.SetString("ach"+n,"false");
		getAch();
		}
	}
	void sendAch(int num)
	{
		if(!renew)
		if(PlayerPrefs.GetString("ach"+num) == "false")
		{
		PlayerPrefs.SetString("ach"+num,"true");
		getAch();
		notyNum = num;
		show = true;
		sent = false;
		audio.Play();
		noty.normal.textColor = Color.white;
		
		
		}
	}
	
	void OnGUI()
	{
		// Debug keeps the banner up and freezes time. removePop is skipped in that case, so the
		// banner never hides.
		if(debug)
		{
			show = true;
			Time.timeScale = 0;
		}
		if(show)
		{
			// The banner is two thirds of the screen wide, centered, 70 pixels high and 10 pixels
			// above the bottom edge. On a 1080-wide screen it spans x 180 to 900.
			GUI.Box(new Rect(Screen.width/2-Screen.width/1.5f/2,Screen.height-80,Screen.width/1.5f,70),achName[notyNum],noty);
			if(!debug)
			removePop();
			
		}	
	}
	
	void removePop()
	{
		// OnGUI runs more than once a frame, so only the repaint adds the frame's time.
		if(Event.current.type == EventType.Repaint)
			tt+=Time.deltaTime;
		
		// The banner stays up for 10 seconds of accumulated frame time.
		if(tt>=10)
		{
			tt=0;
			show=false;
		}
		
	}
}
