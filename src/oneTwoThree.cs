using UnityEngine;

/// <summary>
/// The 3-2-1 countdown at the start of a scene; Player races only once isGo is true.
/// </summary>
public class oneTwoThree : MonoBehaviour
{
    public static bool isGo;
    float count = 3f;

    void Awake()
    {
        isGo = false;
    }

    void Update()
    {
        if (!isGo)
        {
            count -= Time.deltaTime;
            if (count <= 0f)
                isGo = true;
        }
    }

    void OnGUI()
    {
        if (!isGo)
            GUI.Box(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 50, 100, 100), Mathf.CeilToInt(count).ToString());
    }
}
