/*
 * Keeps the GO objects alive across scene loads and holds a pending level index. Update counts r
 * down from 2, so on the third frame it sets level to 2 once. The static helpers reach this
 * component through the object named "DDOL". LoadLVL1 loads the stored level, then moves the
 * "Player"-tagged object to Global.x/Global.y and resets both to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DDOL : MonoBehaviour
{
    [SerializeField] private GameObject[] GO;
    int level;
    int r=2;
    void Start()
    {
        foreach (GameObject go in GO)
            DontDestroyOnLoad(go);
    }
    
    private void Update()
    {
        if (r>0) {r--;}
        else if (r == 0) {LoadLVL0H(2);r--; }
    }
    private void LoadLVL()
    {
        Time.timeScale = 1;
        Application.LoadLevel(level);
        r = -1;
        LoadPosition0();
    }
    void LoadLVL0H(int lvl)
    {
        level = lvl;
    }
    public static void LoadLVL0(int lvl)
    {
        DDOL DDOL = GameObject.Find("DDOL").GetComponent<DDOL>();
        DDOL.LoadLVL0H(lvl);
        
    }
    public void LoadLVL1() { LoadLVL(); }
    

    private void LoadPosition()
    {
        GameObject player = GameObject.FindWithTag("Player");
        player.transform.position = new Vector3(Global.x, Global.y, player.transform.position.z);
        Global.x = 0; Global.y = 0;
        Time.timeScale = 1;
    }
    public static void LoadPosition0()
    {
        DDOL DDOL = GameObject.Find("DDOL").GetComponent<DDOL>();
        DDOL.LoadPosition();
    }
}
