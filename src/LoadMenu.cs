/*
 * Load-game panel: the arrow buttons step a save slot number, and Load reads that slot's binary
 * save file. Load copies position, location, health, points and the BW flag into Global, then
 * starts loading the saved location. Each press plays an Accept or Decline clip, and Update keeps
 * the clip volume at Global.sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;

public class LoadMenu : SaveDataSourse
{
    public Text N;
    public Text Info;
    public int N_Save = 0;
    public int location;

    public AudioClip Accept;
    public AudioClip Decline;
    public AudioSource AudSour;

    void Start()
    {      
        N.text = N_Save.ToString();
    }

    private void Update()
    {
        AudSour.volume = Global.sound;
    }

    public void LeftButton()
    {
        // Slot numbers stop at 0. RightButton has no upper limit, so a slot with no file only
        // fails when Load runs.
        if (N_Save != 0)
        {
            AudSour.clip = Accept;
            AudSour.Play();
            N_Save--;
            N.text = N_Save.ToString();
        }            
        else
        {
            AudSour.clip = Decline;
            AudSour.Play();
        }
    }

    public void RightButton()
    {
        AudSour.clip = Accept;
        AudSour.Play();
        N_Save++;
        N.text = N_Save.ToString();
    }

    public void Load()
    {       
        // Slot 3, for example, reads Saves/save3.sv under Application.dataPath.
        if (File.Exists(Application.dataPath + "/Saves/save" + N_Save + ".sv"))
        {
            Debug.Log(N_Save);
            FileStream file = File.Open(Application.dataPath + "/Saves/save" + N_Save + ".sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveStat save = (SaveStat)bf.Deserialize(file);

                Global.x = save.x;
                Global.y = save.y;
                Global.location = save.location;
                Global.health = save.health;
                Global.SavedPoints = save.SavedPoints;
                Global.BW = save.BW;

                // LoaderHelper.HelpLoad0 throws when no object named LoaderHelper exists, and then
                // DDOL.LoadLVL0 is called directly. Anything thrown by that second call reaches
                // the outer catch and shows the corrupted-file message.
                try
                {
                    Info.text = string.Empty;
                    LoaderHelper.HelpLoad0(Global.location);
                }
                catch
                {
                    Info.text = string.Empty;
                    DDOL.LoadLVL0(Global.location);
                }

            }
            catch (System.Exception e)
            {
                AudSour.clip = Decline;
                AudSour.Play();
                Info.text = "Your save file is corrupted or outdated";
                Debug.Log(e.Message);
            }
            finally
            {
                // Runs on success and after every caught failure, so the stream is closed on both
                // paths.
                file.Close();
            }
        }
        else
        {
            AudSour.clip = Decline;
            AudSour.Play();
            Info.text = "Save file doesn't exist";
        }
    }
}
