/*
 * Crossfades two MusicPlay objects by Global.BossRoom. In a boss room MusicPlayer0 fades up to 1
 * and MusicPlayer1 down to 0; elsewhere the reverse happens. Each frame moves both volume_adjuster
 * values by Time.deltaTime, so a full crossfade takes about one second. Nothing changes once both
 * sit exactly at their targets.
 */
using UnityEngine;

public class MusicPlayerChanger : MonoBehaviour
{
    [SerializeField] GameObject MusicPlayer0;
    [SerializeField] GameObject MusicPlayer1;

    void Update()
    {
        if (MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster != 0 || MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster != 1)
        {
            if (Global.BossRoom)
            {
                FadeInBossMusic();
                return;
            }            
        }
        if (MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster != 1 || MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster != 0)
        {
            if (!Global.BossRoom)
            {               
                FadeOutBossMusic();
            }
        }       
    }

    void FadeInBossMusic() 
    {
        // A value can pass 1 by up to one frame's deltaTime. The next frame's else branch pins it
        // to exactly 1, which the exact checks in Update need to stop fading.
        if (MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster < 1)
        {
            MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster += Time.deltaTime;
        }
        else
        {
            MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster = 1;
        }

        // Likewise, a value that drops below 0 is pinned to exactly 0 on the following frame.
        if (MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster > 0)   
        {
            MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster -= Time.deltaTime;
        }
        else
        {          
           MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster = 0;
        }
    }

    void FadeOutBossMusic()
    {
        if (MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster < 1)
        {
            MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster += Time.deltaTime;
        }
        else
        {
            MusicPlayer1.GetComponent<MusicPlay>().volume_adjuster = 1;
        }

        if (MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster > 0)
        {
            MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster -= Time.deltaTime;
        }
        else
        {
            MusicPlayer0.GetComponent<MusicPlay>().volume_adjuster = 0;
        }
    }
}
