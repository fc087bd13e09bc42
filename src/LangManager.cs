/*
 * Loads a Lang record from a JSON text asset under Resources/Languages, chosen by the saved
 * language index. It stores the record in the static NowLang and raises OnSwitchLang so listeners
 * refresh their text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Field names must match the JSON keys, because JsonUtility fills fields by name.
/// </summary>
[Serializable]
public class Lang
{
    public string Logo;
    public string Score;
    public string Best;
    public string Buy;
    public string MoneyK;
    public string Language; 
    public string[] SettingsParams = new string[4];
    public string[] Tutorial = new string[2];
}

public class LangManager : MonoBehaviour
{

    public delegate void SwitchLang();
    public List<string> Languages;
    public static event SwitchLang OnSwitchLang;
    private int Index = 0;
    public static Lang NowLang;

    private IEnumerator Start()
    {
        // Like HatScript, waits a frame at a time until sv is set.
        while(MoneyScript.sv==null){print("Waiting for SavedData"); yield return null;}
        Index = MoneyScript.sv.Language;
        StartCoroutine(LangLoad());
    }

    public IEnumerator LangLoad()
    {
        // The index is read from sv rather than from Index, so SwitchLanguage must store the new
        // index in sv before loading.
        print("Languages/"+Languages[MoneyScript.sv.Language]);
        string path = "Languages/" + Languages[MoneyScript.sv.Language];
        TextAsset file = Resources.Load(path) as TextAsset;
        print(file);
        NowLang = JsonUtility.FromJson<Lang>(file.text);
        print(NowLang.Logo);
        if(OnSwitchLang != null)
            OnSwitchLang();
        yield return null;
    }

    public void SwitchLanguage()
    {
        // The index wraps around: with three entries, index 2 goes back to 0.
        Index = (Index + 1) % Languages.Count;
        print("Language index is: " + Index + ", Language is: " + Languages[Index]);
        MoneyScript.sv.Language = Index;
        StartCoroutine(LangLoad());
    }
}
