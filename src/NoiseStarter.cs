/*
 * Plays a noise sound and the Noise2 animation state once each time Global.BW changes in either
 * direction. BW remembers the last state acted on.
 */
using UnityEngine;

public class NoiseStarter : MonoBehaviour
{
    [SerializeField] AudioSource AudSou;
    bool BW;
    Animator _animatorController;

    public float volume_adjuster = 1;

    void Start()
    {
        _animatorController = GetComponent<Animator>();
    }

    private void Update()
    {
        // Volume is Global.music divided by volume_adjuster, so a value of 2 gives half the music
        // volume.
        AudSou.volume = Global.music / volume_adjuster;

        if (Global.BW)
        {
            if (BW == false)
            {
                _animatorController.Play("Noise2");
                AudSou.Play();
                BW = true;
            }
        }
        else
        {
            if (BW)
            {
                _animatorController.Play("Noise2");
                AudSou.Play();
                BW = false;
            }
        }
    }
}
