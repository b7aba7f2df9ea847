using UnityEngine;

/// <summary>
/// The speed meter on "SpeedoMeter": shows the value that Player sets each frame, rounded.
/// </summary>
public class speedo : MonoBehaviour
{
    public float speed;

    void OnGUI()
    {
        GUI.Box(new Rect(Screen.width - 130, Screen.height - 60, 120, 50), Mathf.RoundToInt(speed).ToString());
    }
}
