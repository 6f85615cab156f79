/*
 * Pulls the Chinese text out of every file in the Resources folder allcitys/huashan and writes it
 * to huashan.txt under Application.dataPath. npcdesxml gets the file names from Test_Compoent,
 * loads each file as a TextAsset, filters it through stringformat and collects one line per file;
 * writemsg then writes all of it in one go.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class wenzitiqu : MonoBehaviour {

    public wenzitiqu()
    {

    }
    public void writemsg(string msg) {

        Debug.LogError("dddddddddddddd" + Application.dataPath);
        // A StreamWriter given only a path overwrites any existing file.
        StreamWriter sw = new StreamWriter(Application.dataPath + "/huashan.txt");
        sw.WriteLine(msg);
        sw.Flush();
        sw.Close();
        }
    public void npcdesxml()
    {
        string idsw = string.Empty;

        List<string> nlist = Test_Compoent();
        for (int i = 0; i < nlist.Count; i++)
        {
            string s = nlist[i];
            // Replace removes every occurrence, so the name is cut wherever .c or .txt appears in
            // it, not only at the end.
            s = s.Replace(".c", string.Empty);
            s = s.Replace(".txt", string.Empty);


            TextAsset text2 = (TextAsset)Resources.Load("allcitys/huashan/" + s, typeof(TextAsset));
            idsw = idsw + s + "|||";
            // A file that fails to load leaves text2 null. The exception is swallowed, and that
            // file contributes only its name and separator, with no line break.
            try
            {
                idsw += stringformat(s+"|||"+text2.text, (s + "|||" + text2.text).Length);
                idsw += "\n";
                Debug.LogError(stringformat(text2.text, text2.text.Length));
               
            }
            catch
            {
                
            }
        }
        Debug.LogError(idsw);
        writemsg(idsw);
    }





    public string stringformat(string str, int n)
    {

        int tipindex = 0;
        // If long is absent, numlong is -1, so the separator is inserted before the first
        // character.
        int numlong = str.IndexOf("long");
        int numexit = str.IndexOf("exit");

        string tem = string.Empty;
        string sw = string.Empty;
        int stem = 0;
        char[] c = str.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (i > numlong && tipindex == 0)
            {
                tem = tem + "|||";
                tipindex = 1;
            }

            // Only characters in the CJK range 0x4e00 to 0x9fa5 are kept in the returned text;
            // other characters count toward the limit but are dropped.
            if (c[i]>=0x4e00&&c[i]<=0x9fa5)
            {
                tem = tem + c[i];
                sw = sw + c[i];
                // Kept characters count 2 toward n: with a four-character Chinese string and n =
                // 4, the loop stops after the second character.
                stem = stem + 2;
            }
            else
            {
                sw = sw + c[i];
                stem++;
            }
            // The full-width comma lies outside the range above, so it is kept as an ASCII comma
            // instead.
            if(c[i]+string.Empty=="，")
            {
                tem = tem + ",";
            }
            // Stops right after the character at the first exit index.
            if(numexit>=0&&i>=numexit)
            {
                break;
            }
            if(stem>=n)
            {
                break;
            }
        }
        return tem;
    }
    private static  List<string> Test_Compoent()
    {

        List<string> nlist = new List<string>();

        // The relative path is resolved against the process's working directory; a missing folder
        // yields an empty list.
        string dpath = @"Assets/Resources/allcitys/huashan/";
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

    
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
