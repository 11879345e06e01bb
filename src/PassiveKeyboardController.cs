/*
 * Toggles the pause menu with Escape. Pausing slows time to 0.001 rather than stopping it, and
 * resuming restores 1. TimerS debounces the held key between toggles.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PassiveKeyboardController : MonoBehaviour
{
    [SerializeField] GameObject pauseMenu;
    float TimerS = 0;
    bool pauseActive = false;

    void Start()
    {
        
    }

    void Update()
    {
        if (TimerS>0)
        {
            TimerS -= Time.deltaTime;
        }

        if (Input.GetKey(KeyCode.Escape))
        {
            if (TimerS <= 0)
            {
                if (pauseActive == false)
                {
                    // Time.deltaTime is scaled, so 0.00025 game seconds at scale 0.001 last about
                    // 0.25 real seconds. The 0.25 used when resuming at scale 1 gives the same
                    // quarter-second guard.
                    TimerS = 0.00025f;
                    Time.timeScale = 0.001f;
                }
                else
                {
                    TimerS = 0.25f;
                    Time.timeScale = 1f;
                }
                
                pauseMenu.SetActive(!pauseMenu.activeSelf);
                pauseActive = !pauseActive;
            }          
        }
    }
}
