using UnityEngine;

/// <summary>
/// The race's manager on "A_Manager": counts score and gems, reads the coin balance, holds the
/// dead, pause and mute flags, and offers to save the rider after a crash.
/// </summary>
public class GM : MonoBehaviour
{
    public static bool dead;
    public static bool pause;
    public static bool mute;
    public int gems;
    public int score;
    public int coins;
    GameObject player;
    float startZ;

    void Start()
    {
        dead = false;
        pause = false;
        // The same rule as Player's audio: sound is on only when "audioLis" is 1.
        mute = PlayerPrefs.GetInt("audioLis") != 1;
        coins = PlayerPrefs.GetInt("coins");
        player = GameObject.Find("player");
        startZ = player.transform.position.z;
    }

    void Update()
    {
        if (!dead && !pause)
            score = (int)(player.transform.position.z - startZ);
    }

    /// <summary>
    /// One gem more in this race and in the lifetime total that achievements reads.
    /// </summary>
    public void sendGem()
    {
        gems++;
        PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 1);
    }

    public void Accident()
    {
        dead = true;
        pause = true;
    }

    void OnGUI()
    {
        GUI.Box(new Rect(10, 10, 250, 40), "Score: " + score + "   Gems: " + gems);
        if (dead)
        {
            if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 40, 200, 80), "Save Me"))
            {
                player.GetComponent<Player>().playerSaved();
                // Player slows the game to 0.7 on a crash; the save puts it back.
                Time.timeScale = 1f;
            }
        }
    }
}
