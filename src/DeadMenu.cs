/*
 * Handles the dead-screen buttons. Respawn calls Player.Respawn0(true); if that throws, it toggles
 * the player object and calls Player.Respawn0(false). It then stores the current scene index in
 * Global.location, toggles this menu, and reloads that scene through LoaderHelper, falling back to
 * DDOL.LoadLVL0. Finally it places the player at x 0, y 0.
 */
using UnityEngine;

public class DeadMenu : Menu
{
    [SerializeField] private GameObject player;
    float x;

    public void Respawn()
    {
        try {
            x = player.transform.position.x;
            Player.Respawn0(true); }
        catch { player.SetActive(!player.activeSelf);Player.Respawn0(false); }
        Global.location = Application.loadedLevel;
        gameObject.SetActive(!gameObject.activeSelf);
        try { LoaderHelper.HelpLoad0(Global.location); }
        catch { DDOL.LoadLVL0(Global.location); }
        
        player.transform.position = new Vector3(0, 0, player.transform.position.z);
    }
    
    public void ExitInMainMenu()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
        ObjectsDestroyer.DestroyGObjects0();

        try
        {
             LoaderHelper.HelpDestroy0();
        }
        catch(System.Exception e) { Debug.Log(e.Message); }
    }

}
