/*
 * Pause menu that inherits everything from DeadMenu and adds no members.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : DeadMenu
{
    
}
