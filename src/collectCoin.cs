using UnityEngine;

/// <summary>
/// Picks a gem up once the player comes within 0.3 units; collected blocks a second report in the
/// same frame, before Destroy has taken effect.
/// </summary>
public class collectCoin : MonoBehaviour 
{
	GameObject player;
	GameObject gm;
	float distance;
	bool collected;
	void Awake()
	{
		player = GameObject.Find("player");
		gm = GameObject.Find("A_Manager");
	}
	void Update()
	{
		distance = Vector3.Distance(player.transform.position,transform.position);
	if(distance<0.3f && !collected)
	{
			collected = true;
			gm.GetComponent<GM>().sendGem();
		Destroy(this.gameObject);
	}
		
	}

}
