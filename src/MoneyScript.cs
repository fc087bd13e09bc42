using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What is kept between runs of the game, saved as JSON in PlayerPrefs.
/// </summary>
[Serializable]
public class SavedData
{
    public bool Music = true;
    public bool Sound = true;
    public int Language;
    public string ActiveSkin;
    public string ActiveHat;
    public int Money;
    public List<string> BoughtItemNames = new List<string>();
}

/// <summary>
/// Loads the saved data before any Start, keeps the money and shows it on MoneyText.
/// </summary>
public class MoneyScript : MonoBehaviour
{
    public static SavedData sv;
    public static Dictionary<string, bool> BoughtItems;
    public static MoneyScript Instance;
    public SecureInt Money;
    public Text MoneyText;
    private const string SaveKey = "SavedData";

    private void Awake()
    {
        Instance = this;
        if(PlayerPrefs.HasKey(SaveKey))
            sv = JsonUtility.FromJson<SavedData>(PlayerPrefs.GetString(SaveKey));
        else
            sv = new SavedData();
        Money = new SecureInt(sv.Money);
        BoughtItems = new Dictionary<string, bool>();
        foreach(string Name in sv.BoughtItemNames)
            BoughtItems[Name] = true;
        LangManager.OnSwitchLang += ShowMoney;
    }

    private void OnDestroy()
    {
        LangManager.OnSwitchLang -= ShowMoney;
    }

    private void ShowMoney()
    {
        MoneyText.text = FormatIntToText(Money.GetValue());
    }

    public void AddMoney(int Amount)
    {
        Money += new SecureInt(Amount);
        ShowMoney();
    }

    public void MinusMoney(int Amount)
    {
        Money += new SecureInt(-Amount);
        ShowMoney();
    }

    /// <summary>
    /// Writes thousands with the language's K, one decimal at most: 1500 is "1.5K".
    /// </summary>
    public string FormatIntToText(int Value)
    {
        if(Value < 1000)
            return Value.ToString();
        return (Value / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + LangManager.NowLang.MoneyK;
    }

    private void OnApplicationQuit()
    {
        sv.Money = Money.GetValue();
        sv.BoughtItemNames = BoughtItems.Where(x => x.Value).Select(x => x.Key).ToList();
        PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(sv));
    }
}
