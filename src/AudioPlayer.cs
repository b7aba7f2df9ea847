using UnityEngine;

/// <summary>
/// Plays the menu's sounds by name on "AudioPlayer", unless sound is off.
/// </summary>
public class AudioPlayer : MonoBehaviour
{
    public AudioClip[] clips;

    public void playSound(string clipName)
    {
        // Sound is on only when "audioLis" is 1, the rule Player and GM follow.
        if (PlayerPrefs.GetInt("audioLis") != 1)
            return;
        foreach (AudioClip clip in clips)
            if (clip.name == clipName)
                AudioSource.PlayClipAtPoint(clip, transform.position);
    }
}
