/*
 * Static data center over PlayerPrefs. SetInt and AddInt also mirror each change into a JSON
 * object stored under mudjson, while the string and float helpers write PlayerPrefs alone.
 */
using System.Collections;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//数据中心
public static class me {
    static List<string> list = new List<string>() { "lingcao"};
    public static void SetInt(string name, int num) {
        int old = me.GetInt(name);
        //这里跳过重复值
        if (num == old) {
            return;
        }

        PlayerPrefs.SetInt(name, num);
        string jsonStr = PlayerPrefs.GetString("mudjson");
        JsonData json = JsonMapper.ToObject(jsonStr);
        // mudjson must parse to a JSON object for this cast; only the changed key is replaced.
        IDictionary idc = json;
        //更新步骤，就更新指定数据就可以了
        idc[name] = num;//foreach可读不可写
        string str = JsonMapper.ToJson(idc);
        PlayerPrefs.SetString("mudjson",str);
        //云端数据同步，选择保存而已
        if (name == "yuanbao" && num > old) {
            GameObject.Find("Main Camera").GetComponent<demo>().updateData();
        }
    }
    public static void AddInt(string name, int num) {
        Debug.LogError("AddInt" + name + "  " + num);
        me.SetInt(name, me.GetInt(name) + num);
    }
    public static int GetInt(string name) {
        return PlayerPrefs.GetInt(name);
    }

    public static void SetString(string name, string arg) {
        PlayerPrefs.SetString(name, arg);
    }
    public static string GetString(string name) {
        return PlayerPrefs.GetString(name);
    }
    public static void SetFloat(string name, float arg) {
        PlayerPrefs.SetFloat(name, arg);
    }
    public static float GetFloat(string name) {
        return PlayerPrefs.GetFloat(name);
    }
}
