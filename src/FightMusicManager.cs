using UnityEngine;

/// <summary>
/// Each enable plays the next clip; clips needs an entry for every enable.
/// </summary>
public class FightMusicManager : MonoBehaviour
{
    public AudioClip[] clips = new AudioClip[3];
    public AudioSource audio;
    public int index;

    private void OnEnable()
    {
        audio.PlayOneShot(clips[index]);
        index++;
    }
}
