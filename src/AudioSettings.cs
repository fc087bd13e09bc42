/*
 * Mirrors the saved Music and Sound flags in MoneyScript.sv onto two AudioSource components and
 * two indicator objects, which are shown while their channel is off. Start applies the stored
 * flags once sv exists, and each switch method flips one flag and then reapplies it.
 */
using System.Collections;
using UnityEngine;

public class AudioSettings : MonoBehaviour
{
    public AudioSource Music;
    public AudioSource Sound;
    public GameObject[] ActiveParams;

    private IEnumerator Start()
    {
        // Waits a frame at a time until MoneyScript has loaded sv.
        while(MoneyScript.sv == null){ yield return null; }
        if(!MoneyScript.sv.Music)
        {
            print("Music = " + MoneyScript.sv.Music);
            Music.enabled = false;
        }
            
        if(!MoneyScript.sv.Sound)
            Sound.enabled = false;
        // Index 0 belongs to music and index 1 to sound, so an indicator is active exactly when
        // its flag is false.
        ActiveParams[0].SetActive(!MoneyScript.sv.Music);
        ActiveParams[1].SetActive(!MoneyScript.sv.Sound);
    }


    public void SwitchSound()
    {
        // The shared flag is flipped first, so the enabled state and the indicator below follow
        // the new value.
        MoneyScript.sv.Sound = !MoneyScript.sv.Sound;
        if(MoneyScript.sv.Sound)
            Sound.enabled = true;
        else
            Sound.enabled = false;
        ActiveParams[1].SetActive(!MoneyScript.sv.Sound);
    }

    public void SwitchMusic()
    {
        MoneyScript.sv.Music = !MoneyScript.sv.Music;
        if(MoneyScript.sv.Music)
            Music.enabled = true;
        else
            Music.enabled = false;
        ActiveParams[0].SetActive(!MoneyScript.sv.Music);
    }

    public void Discord()
    {
        Application.OpenURL("https://discord.gg/INVITE_CODE");
    }
}
