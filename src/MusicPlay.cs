/*
 * Plays one clip from Start and keeps its volume at Global.music times volume_adjuster.
 * MusicPlayerChanger fades volume_adjuster between 0 and 1.
 */
using UnityEngine;

public class MusicPlay : MonoBehaviour
{
    public AudioClip AudClp;
    public AudioSource AudSou;
    public float volume_adjuster = 1;

    void Start()
    {
        AudSou.clip = AudClp;
        AudSou.Play();
    }

    private void Update()
    {
        AudSou.volume = Global.music * volume_adjuster;
    }
}
