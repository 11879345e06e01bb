using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// The save point's save/load panel: picks a slot and loads it as LoadMenu does, and saves the
/// hero's place and state to it.
/// </summary>
public class SLManager : LoadMenu
{
    public GameObject SLInterface;

    public void Save()
    {
        AudSour.clip = Accept;
        AudSour.Play();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        SaveStat save = new SaveStat();

        save.x = player.transform.position.x;
        save.y = player.transform.position.y;
        save.location = Application.loadedLevel;
        save.health = player.GetComponent<Player>().Lives;
        save.SavedPoints = Global.points;
        save.BW = Global.BW;

        if (!Directory.Exists(Application.dataPath + "/Saves"))
        {
            Directory.CreateDirectory(Application.dataPath + "/Saves");
        }

        FileStream file = new FileStream(Application.dataPath + "/Saves/save" + N_Save + ".sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, save);
        file.Close();
    }

    public void EndSL()
    {
        SLInterface.SetActive(false);
    }
}
