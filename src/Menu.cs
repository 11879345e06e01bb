/*
 * Main menu: Start restores volumes from a binary settings file, or falls back to defaults, and
 * sets the three sliders. Buttons start a new game, toggle the load and settings panels, save
 * settings or quit. Global.music and Global.sound are stored already multiplied by
 * Global.mastervolume. The sliders show them with the master divided back out, and SetMaster
 * rescales both when the master changes.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject settings;
    public GameObject loadmenu;

    public Slider sliderMaster;
    public Slider sliderMusic;
    public Slider sliderSound;

    public AudioClip Accept;
    public AudioClip Decline;
    public AudioSource AudSour;

    void Start()
    {
        if (File.Exists(Application.dataPath + "/Saves/settings.sv"))
        {
            FileStream file = File.Open(Application.dataPath + "/Saves/settings.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveSett sett = (SaveSett)bf.Deserialize(file);

                Global.mastervolume = sett.mastervolume;
                Global.music = sett.music;
                Global.sound = sett.sound;                
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
            finally
            {
                file.Close();
            }
        }
        else 
        {
            // Defaults are master 0.5 and music = sound = 1 × 0.5 = 0.5, which the sliders below
            // show as 0.5, 1 and 1.
            Global.mastervolume = 0.5f;
            Global.music = 1 * Global.mastervolume;
            Global.sound = 1 * Global.mastervolume;
        }

        Debug.Log(Global.mastervolume);
        sliderMaster.value = Global.mastervolume;

        Debug.Log(Global.music);
        // Dividing by the master recovers the slider position. SetMaster never stores 0, so
        // settings saved after it never divide by zero here.
        sliderMusic.value = Global.music / Global.mastervolume;

        Debug.Log(Global.sound);
        sliderSound.value = Global.sound / Global.mastervolume;
    }

    private void Update()
    {
        AudSour.volume = Global.sound;
    }

    public void NewGame()
    {
        // Level 2 loads through the helper. timeScale goes back to 1, undoing the 0.001 the pause
        // key sets.
        LoaderHelper.HelpLoad0(2);
        AudSour.clip = Accept;
        AudSour.Play();
        Time.timeScale = 1;
        Global.BW = false;
    }

    public void LoadGame()
    {
        loadmenu.SetActive(!loadmenu.activeSelf);
        AudSour.clip = Accept;
        AudSour.Play();
    }

    public void XButton()
    {
        loadmenu.SetActive(!loadmenu.activeSelf);
        AudSour.clip = Decline;
        AudSour.Play();
    }

    public void Settings()
    {
        settings.SetActive(!settings.activeSelf);
        AudSour.clip = Accept;
        AudSour.Play();
    }

    public void Cancel()
    {
        settings.SetActive(!settings.activeSelf);
        AudSour.clip = Decline;
        AudSour.Play();
    }

    public void ExitGame()
    {
        AudSour.clip = Accept;
        AudSour.Play();
        Application.Quit();
    }

    public void SetMusic(float value)
    {       
        Global.music = value * Global.mastervolume;
    }

    public void SetSound(float value)
    {
        Global.sound = value * Global.mastervolume;
    }

    public void SetMaster(float value)
    {
        Debug.Log(Global.mastervolume);
        // Trace: master 0.5, music 0.4 (slider 0.8), then SetMaster(0.8) gives music 0.4 / 0.5 =
        // 0.8, then × 0.8 = 0.64. A master of 0 is stored as 1e-9, so the next call can still
        // divide it out and keep the slider ratios.
        Global.music /= Global.mastervolume;
        Global.sound /= Global.mastervolume;
        Global.mastervolume = value;
        if (value == 0) 
        {
            Global.mastervolume = 0.000000001f;
        }
        Global.music *= Global.mastervolume;
        Global.sound *= Global.mastervolume;       
    }

    /// <summary>
    /// Serialized form of the settings file; music and sound hold the master-scaled values, as
    /// Global does.
    /// </summary>
    [Serializable]
    public class SaveSett
    {
        public float mastervolume;
        public float music;
        public float sound;
    }

    public void SaveSettings() 
    {
        AudSour.clip = Accept;
        AudSour.Play();
        SaveSett save = new SaveSett();

        save.mastervolume = Global.mastervolume;
        save.music = Global.music;
        save.sound = Global.sound;

        // The Saves folder is created if needed, because FileStream cannot create missing
        // directories.
        if (!Directory.Exists(Application.dataPath + "/Saves"))
        {
            Directory.CreateDirectory(Application.dataPath + "/Saves");
        }

        // FileMode.Create overwrites any existing settings file.
        FileStream file = new FileStream(Application.dataPath + "/Saves/settings.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, save);
        file.Close();
    }
}
