/*
 * Reads skill definitions from the text files in Resources/testskill and fills skdic with one
 * skilldic per skill, keyed by skill name. npcdesxml lists the files through Test_Compoent, loads
 * each one as a TextAsset and hands it to stringformat, which parses it line by line. An exception
 * raised while parsing a file is swallowed, so the rest of that file is skipped and the next file
 * is read. writemsg writes a given text to skillmap/<name>.txt under Application.dataPath.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class wenzitiquskill : MonoBehaviour
{
    /// <summary>
    /// Rebuilt from scratch on each npcdesxml call; its keys are the parsed skill_name values.
    /// </summary>
    public Dictionary<string, skilldic> skdic = new Dictionary<string, skilldic>();

    public wenzitiquskill()
    {

    }
    public void writemsg(string filename,string msg)
    {

        StreamWriter sw = new StreamWriter(Application.dataPath + "/skillmap/"+filename+".txt");
        sw.WriteLine(msg);
        sw.Flush();
        sw.Close();
    }
    public void npcdesxml()
    {
        List<string> nlist = Test_Compoent();
        skdic = new Dictionary<string, skilldic>();
        for (int i = 0; i < nlist.Count; i++)
        {
            string s = nlist[i];
            s = s.Replace(".c", string.Empty);
            s = s.Replace(".txt", string.Empty);

            TextAsset text2 = (TextAsset)Resources.Load("testskill/" + s, typeof(TextAsset));
            try
            {
                stringformat(text2.text, text2.text.Length);

            }
            catch
            {

            }
            Debug.LogError("filename====" + s);
        }
        Debug.LogError("list.Count==" + nlist.Count);
        Debug.LogError("skdic.Count==" + skdic.Count);
    
    }





    public string stringformat(string s, int n)
    {
        string outstr = string.Empty;
        // Splits on line feeds only, and each line is tested on its own.
        string[] ss = s.Split('\n');
        // A single skilldic is created per call, and each matching line sets one of its fields.
        skilldic dic = new skilldic();
        foreach (string str in ss)
        {

            // A line containing }) ends parsing of the whole file, even if entries follow it.
            if (str.Contains("})"))
            {
                break;
            }
            else if (str.Contains("])")
                || str.Contains("force")
                || str.Contains("dodge")
                || str.Contains("skill_name")
                || str.Contains("damage_type")
                || str.Contains("damage")
                || str.Contains("lvl")
                || (str.Contains("action") && (!str.Contains("*"))))
            {
                // The matching line, minus its ([, is also appended to the returned text.
                string instr = str.Replace("([", string.Empty);
                outstr = outstr + instr;
                // The branches are tried in this order and the first match wins, so a line holding
                // several markers sets only one field; the explicit check keeps damage_type lines
                // out of the damage branch.
                if (str.Contains("force"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("force", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    // int.Parse throws on anything left that is not an integer; npcdesxml catches
                    // it, which ends that file.
                    dic.force = int.Parse(ss2);
                }
                else if (str.Contains("dodge"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("dodge", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    dic.dodge = int.Parse(ss2);
                }
                else if (str.Contains("lvl"))
                {
                    // Each branch strips quote-comma pairs, quotes, the key name, spaces and
                    // colons: the line "lvl" : "10", becomes 10.
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("lvl", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    dic.lvl = int.Parse(ss2);
                }
                else if (str.Contains("damage") && !str.Contains("damage_type"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("damage", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    dic.damage = int.Parse(ss2);
                }

                else if (str.Contains("skill_name"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("skill_name", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    // For text fields every space and colon is removed too, including any inside
                    // the value.
                    dic.skill_name = ss2;
                }
                else if (str.Contains("damage_type"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("damage_type", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    dic.damage_type = ss2;
                }
                else if (str.Contains("action"))
                {
                    string ss2 = str;
                    ss2 = ss2.Replace("\",", string.Empty);
                    ss2 = ss2.Replace("\"", string.Empty);
                    ss2 = ss2.Replace("action", string.Empty);
                    ss2 = ss2.Replace(" ", string.Empty);
                    ss2 = ss2.Replace(":", string.Empty);
                    dic.action = ss2;
                }

            }
            // A line with ]) closes an entry and adds it under its skill name. Dictionary.Add
            // throws on a name already present or on a null name, and that exception ends the
            // parse of the file.
            if (str.Contains("])"))
            {
                Debug.LogError("  skdic.Add(dic.skill_name, dic)" + dic.skill_name);
                skdic.Add(dic.skill_name, dic);
                
            }

        }
        return outstr;
    }
    private static List<string> Test_Compoent()
    {

        List<string> nlist = new List<string>();

        // The relative path is resolved against the process's working directory; if the folder is
        // absent the list is empty and skdic stays empty.
        string dpath = @"Assets/Resources/testskill/";
        if (Directory.Exists(dpath))
        {
            DirectoryInfo TheFolder = new DirectoryInfo(dpath);

            FileInfo[] fileNames = TheFolder.GetFiles("*", SearchOption.AllDirectories);
            Debug.Log(fileNames.Length);
            for (int i = 0; i < fileNames.Length; i++)
            {
                if (fileNames[i].Name.EndsWith(".meta"))
                { continue; }
                nlist.Add(fileNames[i].Name);
            }
        }
        return nlist;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
