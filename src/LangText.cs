/*
 * Sets this object's Text to the NowLang field picked by the serialized TextType key each time
 * LangManager raises OnSwitchLang.
 */
using UnityEngine;
using UnityEngine.UI;


public class LangText : MonoBehaviour
{
    [SerializeField]
    private string TextType;

    private void Awake()
    {
        LangManager.OnSwitchLang += LangManager_OnSwitchLang;
    }
    private void Start()
    {
        LangManager.OnSwitchLang += LangManager_OnSwitchLang;
    }
    private void OnDestroy()
    {
        // Removes both subscriptions, from Awake and from Start.
        LangManager.OnSwitchLang -= LangManager_OnSwitchLang;
        LangManager.OnSwitchLang -= LangManager_OnSwitchLang;
    }
    /// <summary>
    /// Only raised events update the text, so an instance created after the latest load keeps its
    /// scene text until the next switch.
    /// </summary>
    private void LangManager_OnSwitchLang()
    {
        // Keys must match these case labels exactly, and an unknown key leaves the text unchanged.
        // SettingsParams and Tutorial are read at fixed indexes, so the loaded JSON needs at least
        // four and two entries in them.
        switch (TextType)
        {
            case "Buy":
                GetComponent<Text>().text = LangManager.NowLang.Buy;
                break;
            case "SettingsParam0":
                GetComponent<Text>().text = LangManager.NowLang.SettingsParams[0];
                break;
            case "SettingsParam1":
                GetComponent<Text>().text = LangManager.NowLang.SettingsParams[1];
                break;
            case "SettingsParam2":
                GetComponent<Text>().text = LangManager.NowLang.SettingsParams[2];
                break;
            case "SettingsParam3":
                GetComponent<Text>().text = LangManager.NowLang.SettingsParams[3];
                break;
            case "Tutorial0":
                GetComponent<Text>().text = LangManager.NowLang.Tutorial[0];
                break;
            case "Tutorial1":
                GetComponent<Text>().text = LangManager.NowLang.Tutorial[1];
                break;
            case "Language":
                GetComponent<Text>().text = LangManager.NowLang.Language;
                break;
            default:
                break;
        }
    }
}
