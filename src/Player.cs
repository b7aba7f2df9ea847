/*
 * Drives the player bike. Update moves it forward along its local z axis at speed, switches
 * between normal speed 10 and boost speed 15 from the up arrow or touches, steers and tilts from
 * the horizontal axis or the accelerometer, and eases a speedometer value. The bike does not move
 * while GM.dead or GM.pause is set, or until oneTwoThree.isGo is true. If it hits traffic while
 * unshielded, it hides the body, spawns a wreck, calls GM.Accident and slows time. playerSaved
 * undoes this and gives three seconds of shielded immunity.
 */
using UnityEngine;
public class Player : MonoBehaviour
{
    float speed = 10f;
    public AudioClip normalSpeed;
    public AudioClip highSpeed;
    public AudioClip crash;
    public GameObject rockets;
    Vector3 myPos;
    Vector3 smoothSideMov;
    speedo speedoMeter;
    /// <summary>
    /// Displayed speed, eased toward 100 while boosting and toward 15 otherwise. For example, at 60
    /// fps a boost from 20 moves it to 20 + 80 × 0.005 ≈ 20.4 in one frame.
    /// </summary>
    float speedo = 20f;
    public GameObject bodyIns;
    public GameObject shield;
    GameObject bodyInsClone;
    public GameObject body;
    Vector3 rotForSave;
    bool cheat;
    float cheatTime;
    public GameObject fireExp;
    // Use this for initialization
    void Start()
    {
        myPos.z = speed;
        speedoMeter = GameObject.Find("SpeedoMeter").GetComponent<speedo>();
        // A missing audioLis key reads as 0, so audio starts muted unless the key was saved as 1.
        if (PlayerPrefs.GetInt("audioLis") == 1)
        {
            audio.mute = false;
        }
        else
        {
            audio.mute = true;
            audio.Stop();
        }
    }
    /// <summary>
    /// Reverses the crash handled in OnCollisionEnter. It restores the rotation saved there and the
    /// looping engine sound, and sets cheat so the shield blocks traffic crashes until Update's
    /// timer passes 3 seconds.
    /// </summary>
    public void playerSaved()
    {
        speed = 15f;
        Destroy(bodyInsClone);
        body.SetActive(true);
        GM.dead = false;
        GM.pause = false;
        transform.eulerAngles = rotForSave;
        audio.loop = true;
        cheat = true;
        shield.SetActive(true);
    }
	// Update is called once per frame
	void Update ()
    {
        // The shield timer adds scaled deltaTime, so with a timeScale below 1 it lasts longer in
        // real seconds.
        if (cheat){
           if (cheatTime > 3f)
            {
                cheatTime = 0f;
                cheat = false;
                shield.SetActive(false);
            }
            else
                cheatTime += Time.deltaTime;
        }
        if (!GM.dead && oneTwoThree.isGo && !GM.pause) 
        {
            // Translate below still uses this value, so a speed change made by input later in this
            // frame takes effect on the next frame.
            myPos.z = speed;
            speedoMeter.speed = speedo;
            //for pc
            if(Application.platform != RuntimePlatform.Android)
            {
                transform.Translate(myPos * Time.deltaTime);
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    speed = 15f;
                    rockets.SetActive(true);
                    audio.clip = highSpeed;
                    if (!GM.mute && !audio.isPlaying)
                        audio.Play();
                    // Lerp with a factor of rate × deltaTime gives an exponential ease, so speedo
                    // moves toward its target more slowly the closer it gets.
                    speedo = Mathf.Lerp(speedo, 100, 0.3f * Time.deltaTime);
                }

                else
                {
                    speed = 10f;
                    rockets.SetActive(false);
                    audio.clip = normalSpeed;
                    if (!GM.mute && !audio.isPlaying)
                        audio.Play();
                    speedo = Mathf.Lerp(speedo, 15, 2f * Time.deltaTime);
                }
                // The axis value, in the range -1 to 1, becomes sideways speed in units per
                // second.
                myPos.x = Input.GetAxis("Horizontal");
			
                // The tilt target in degrees is the negated axis times speed, so full right while
                // boosting aims for -15 degrees. eulerAngles is replaced whole, which keeps x and
                // y at zero.
                smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, -Input.GetAxis("Horizontal") * speed, Time.deltaTime * 5f);
                transform.eulerAngles = smoothSideMov;
            }

            else
            {
                transform.Translate(myPos * Time.deltaTime);
                // One touch boosts only when it is not on the missile button, and two touches
                // always boost. One touch on the button matches neither branch, so the previous
                // speed stays.
                if ((Input.touchCount == 1 && !MissileSystem.ButtonPressed) || Input.touchCount == 2)
                {
                    speed = 15f;
                    rockets.SetActive(true);
                    audio.clip = highSpeed;
                    if (!GM.mute && !audio.isPlaying)
                        audio.Play();
                    speedo = Mathf.Lerp(speedo, 100, 0.3f * Time.deltaTime);
                }

                if (Input.touchCount == 0)
                {
                    speed = 10f;
                    rockets.SetActive(false);
                    audio.clip = normalSpeed;
                    if (!GM.mute && !audio.isPlaying)
                        audio.Play();
                    speedo = Mathf.Lerp(speedo, 15, 2f * Time.deltaTime);
                }
                // Accelerometer x drives both tilt and sideways speed. For example, a reading of
                // 0.4 aims the tilt at -14 degrees and moves the bike 2 units per second sideways.
                var dir = Input.acceleration.x;
                smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, -dir * 35f, Time.deltaTime * 4.5f);
                transform.eulerAngles = smoothSideMov;
                myPos.x = dir * 5f;
            }

        }
    }
    void OnCollisionEnter(Collision obj)
    {
        // While cheat is set, contacts with traffic are ignored.
        if (obj.gameObject.CompareTag("traffic") && !cheat)
        {
            // The rotation is saved here so playerSaved can restore it after the wreck.
            rotForSave = transform.eulerAngles;
            body.SetActive(false);
            // The wreck clone is kept in bodyInsClone so playerSaved can destroy it.
            bodyInsClone = (GameObject)Instantiate(bodyIns, new Vector3(transform.position.x,transform.position.y + 0.5f,transform.position.z), Quaternion.identity);
            GameObject exp;
            exp = (GameObject)Instantiate(fireExp, transform.position, Quaternion.identity);
            exp.SetActive(true);
            Destroy(exp, 2f);
            if (!GM.mute)
            {
                audio.clip = crash;
                audio.loop = false;
                if (!audio.isPlaying)
                    audio.Play();
            }
            GameObject.Find("A_Manager").GetComponent<GM>().Accident();
            // Slows the whole game to 0.7 speed, including traffic movement and any scaled timers.
            Time.timeScale = 0.7f;
            speedo = 0f;
            speedoMeter.speed = speedo;
        }
    }
}
