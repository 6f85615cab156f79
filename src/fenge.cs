/*
 * Static helpers that turn delimited strings into lists of integers: '|' separates entries and ':'
 * separates the parts of an entry. str_split2 splits a string into entries, passes each to
 * str_split_int and returns the raw entry strings, while str_split_int parses a key:value entry
 * and hands the pair to SetAtribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public static class fenge
{
     
    public static List<int> str_to_int(string split_str)//分lv 和 品阶
    {
        List<int> strList = new List<int>();


        // The string is split only when the first '|' is neither its first nor its last character;
        // otherwise the whole string goes to int.Parse, which throws on text such as '|3'. For
        // example, '2|5' gives [2, 5].
        if (split_str.IndexOf("|") > 0 && split_str.IndexOf("|") < split_str.Length - 1)
        {

            string[] sArray = Regex.Split(split_str, @"\|", RegexOptions.IgnoreCase);

            foreach (string i in sArray)
            {

               
                strList.Add(int.Parse(i));
            }
        }
        else
        {
            strList.Add(int.Parse(split_str));
        }
        return strList;
    }
	public static List<int> str_to_int3(string split_str)//分lv 和 品阶
	{
		List<int> strList = new List<int>();


		// The same rule applies with ':', so '4:1' gives [4, 1].
		if (split_str.IndexOf(":") > 0 && split_str.IndexOf(":") < split_str.Length - 1)
		{

			string[] sArray = Regex.Split(split_str, @"\:", RegexOptions.IgnoreCase);

			foreach (string i in sArray)
			{


				strList.Add(int.Parse(i));
			}
		}
		else
		{
			strList.Add(int.Parse(split_str));
		}
		return strList;
	}
    public static List<string>  str_split2(string split_str,string  str)
    {
        List<string> strList = new List<string>();
        if (split_str.IndexOf("|") > 0 && split_str.IndexOf("|") < split_str.Length - 1)
        {

            string[] sArray = Regex.Split(split_str, @"\|", RegexOptions.IgnoreCase);

            foreach (string i in sArray)
            {




                // strList keeps the raw entry text; str_split_int parses the integers for its own
                // SetAtribute call.
                str_split_int(i, str);
                strList.Add(i);
            }
        }
        else
        {
            str_split_int(split_str, str);
            strList.Add(split_str);
        }
        return strList;
    }

    public static List<int> str_split_int(string split_str, string str)
    {
        List<int> strList = new List<int>();


        if (split_str.IndexOf(":") > 0 &&split_str.IndexOf(":") < split_str.Length - 1)
        {
            // For '7:120' the key is 7, the value is 120 and the list is [7, 120]; with more than
            // two parts, value ends up as the last part.
            int key =0;
            int value=0;
            string[] sArray = Regex.Split(split_str, @"\:", RegexOptions.IgnoreCase);
            int index = 0;
            foreach (string i in sArray)
            {
                if (index == 0)
                {
                    key = int.Parse(i);
                }
                else
                {
                    value = int.Parse(i);
                  
                }

                 strList.Add(int.Parse(i));
                index++;
            }
            SetAtribute(key, value);
        }
        else
        {
            strList.Add(int.Parse(split_str));
        }
        return strList;
    }
    public static void SetAtribute(int key, int value)
    {
    }
    public static void SetAtribute(float key, float value)
    {
    }
    public static void SetAtribute(string key, string value)
    {

    }


}
