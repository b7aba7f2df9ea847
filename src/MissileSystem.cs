using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the missile button; a tap fires a clone of the missile prefab from the rider, which flies
/// forward until traffic destroys it or its time runs out.
/// </summary>
public class MissileSystem : MonoBehaviour
{
    /// <summary>
    /// True from the frame the button is tapped until the next GUI pass, so Player's next Update
    /// sees it.
    /// </summary>
    public static bool ButtonPressed;
    public GameObject missile;
    public GUIStyle missileStyle;
    float missileSpeed = 30f;
    float lifeTime = 3f;

    void OnGUI()
    {
        ButtonPressed = GUI.Button(new Rect(Screen.width - 130, Screen.height - 180, 120, 110), "", missileStyle);
        if (ButtonPressed)
        {
            Vector3 from = GameObject.Find("player").transform.position;
            StartCoroutine(fly((GameObject)Instantiate(missile, from, Quaternion.identity)));
        }
    }

    IEnumerator fly(GameObject clone)
    {
        for (float t = 0f; t < lifeTime; t += Time.deltaTime)
        {
            clone.transform.Translate(Vector3.forward * missileSpeed * Time.deltaTime);
            yield return null;
        }
        Destroy(clone);
    }
}
