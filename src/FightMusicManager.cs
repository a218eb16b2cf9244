using UnityEngine;

/// <summary>
/// Each enable plays the next clip, starting again after the last.
/// </summary>
public class FightMusicManager : MonoBehaviour
{
    public AudioClip[] clips = new AudioClip[3];
    public AudioSource audio;
    public int index;

    private void OnEnable()
    {
        audio.PlayOneShot(clips[index]);
        index = (index + 1) % clips.Length;
    }
}
