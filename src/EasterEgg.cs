/*
 * Replaces the main logo text with a greeting and turns on fireworks when the button has been
 * tapped exactly 21 times on one particular day and month. Otherwise it shows the current
 * language's logo. Taps and language switches both run the same check.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class EasterEgg : MonoBehaviour
{
    public GameObject Fireworks;
    public Text MainLogo;
    private int Count = 0;

    private void Awake()
    {
        LangManager.OnSwitchLang += LangManager_OnSwitchLang;
    }
    private void OnDestroy()
    {
        LangManager.OnSwitchLang -= LangManager_OnSwitchLang;
    }
    private void LangManager_OnSwitchLang()
    {
        // Count never resets here, so the 22nd tap fails the check and restores the logo, while a
        // language switch at a count of 21 keeps the greeting.
        if(Count == 21)
            if(DateTime.Now.Day == 21)
                if(DateTime.Now.Month == 12)
                {
                    Fireworks.SetActive(true);
                    MainLogo.text = "Happy birthday";
                    return;
                }
        Fireworks.SetActive(false);
        MainLogo.text = LangManager.NowLang.Logo;
    }

    public void TouchButton()
    {
        Count++;
        if(Count == 21)
            if(DateTime.Now.Day == 21)
                if(DateTime.Now.Month == 12)
                {
                    Fireworks.SetActive(true);
                    MainLogo.text = "Happy birthday";
                    return;
                }
        Fireworks.SetActive(false);
        MainLogo.text = LangManager.NowLang.Logo;
    }
}
