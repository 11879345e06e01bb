/*
 * Music player that swaps between the base clip and AudClp_BW whenever Global.BW flips, restarting
 * playback at each swap. BW remembers the last state acted on.
 */
using UnityEngine;

public class MusicPlay_BW : MusicPlay
{
    [SerializeField] AudioClip AudClp_BW;
    bool BW;

    /// <summary>
    /// This empty Start replaces the base one, so nothing plays until Global.BW first becomes true.
    /// </summary>
    void Start()
    {
    }

    private void Update()
    {
        AudSou.volume = Global.music * volume_adjuster;

        if (Global.BW)
        {
            if (BW == false)
            {
                AudSou.clip = AudClp_BW;
                AudSou.Play();
                BW = true;
            }
        }
        else
        {
            if (BW)
            {
                AudSou.clip = AudClp;
                AudSou.Play();
                BW = false;
            }
        }
    }
}
