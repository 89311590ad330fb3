/*
 * Saves and restores a list of CodeBean entries as JSON in PlayerPrefs under one key, and parses
 * Chuanguan lists from a given string. Each list goes through Serialization<T> before reaching
 * JsonUtility. EntryToJson writes the key, either clearing it or filling it from CodePrefab
 * objects, and getLastCodeView reads it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class jsonTest : MonoBehaviour
{
    string CODE_VIEW = "code_view";
    public List<CodeBean> getLastCodeView()
    {
        List<CodeBean> list = null;
        // An empty stored string means nothing was saved, and the method then returns null instead
        // of a list.
        string json = PlayerPrefs.GetString(CODE_VIEW, null);
        if (!json.Equals(""))
        {
            list = JsonUtility.FromJson<Serialization<CodeBean>>(json).ToList();
        }
        return list;
    }


    public List<Chuanguan> jsonToEntry(string json)
    {
        List<Chuanguan> list = JsonUtility.FromJson<Serialization<Chuanguan>>(json).ToList();
        Debug.Log("" + list.Count);
        return list;
    }

    public void EntryToJson(List<CodePrefab> list, bool isReset)
    {
        Debug.Log("isReset" + isReset);
        if (isReset)
        {
            // A reset stores an empty string, which getLastCodeView later reads as "no saved
            // list".
            PlayerPrefs.SetString(CODE_VIEW, "");
            return;
        }
        List<CodeBean> entrys = new List<CodeBean>();
        for (int i = 0; i < list.Count; i++)
        {
            CodePrefab codeView = list[i];
            // Each colour is turned into an int through getColorInt so that it fits
            // CodeBean.codeColor.
            CodeBean codeBean = new CodeBean(codeView.getX,codeView.getY ,codeView.getColorComponent.getColorInt(codeView.getColorComponent.getColor));
            entrys.Add(codeBean);
        }
        string Datajson = JsonUtility.ToJson(new Serialization<CodeBean>(entrys));

        PlayerPrefs.SetString(CODE_VIEW, Datajson);
    }
}
