/*
 * Moves a traffic vehicle forward along its local z axis at 5 units per second while the game is
 * neither paused nor over, and blows it up when a missile hits it.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    float speed = 5f;
    Vector3 myPos;
    // Use this for initialization
    void Start()
    {
        myPos.z = speed;
    }

    void LateUpdate()
    {
        if(!GM.pause && !GM.dead)
            transform.Translate(myPos * Time.deltaTime);
    }
    public AudioClip blastSound;
    public GameObject blastEffect;
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "missile")
        {
            Destroy(col.gameObject);
           
            // отметить столкновение
            AudioSource.PlayClipAtPoint(blastSound, transform.position);
            GameObject exp = (GameObject)Instantiate(blastEffect, transform.position, Quaternion.identity);
            Destroy(exp, 1.5f);
            // PlayClipAtPoint plays on its own temporary source, so destroying this object does
            // not cut the sound off.
            Destroy(gameObject);
        }
    }
}
