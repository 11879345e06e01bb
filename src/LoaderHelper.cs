/*
 * Persistent loader that reaches a level in two steps. HelpLoad loads scene index 1 and keeps the
 * target in i. Update forwards the target to DDOL.LoadLVL0 once scene 1 is the loaded level. The
 * static wrappers find the instance by the object name LoaderHelper.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoaderHelper : MonoBehaviour
{
    int i;
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        // A target of 0 or less is never forwarded. Clearing i makes the forward happen only once.
        if (i > 0 && Application.loadedLevel == 1)
        {
            DDOL.LoadLVL0(i);
            i = 0;
        }
    }

    public static void HelpLoad0(int lvl)
    {
        LoaderHelper L = GameObject.Find("LoaderHelper").GetComponent<LoaderHelper>();
        L.HelpLoad(lvl);
    }

    void HelpLoad(int lvl)
    {
        if (GameObject.FindWithTag("DeadMenu"))
        {
            ObjectsDestroyer.DestroyGObjects0();
        }      
        Application.LoadLevel(1);
        i = lvl;
    }

    public static void HelpDestroy0()
    {
        LoaderHelper L = GameObject.Find("LoaderHelper").GetComponent<LoaderHelper>();
        L.HelpDestroy();
    }

    void HelpDestroy()
    {
        Destroy(gameObject);
    }
}
