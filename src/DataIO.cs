using System.Collections.Generic;
using UnityEngine;

public class DataIO
{
    private static Dictionary<string, int> DataInt = new Dictionary<string, int>();
    private static Dictionary<string, string> DataStr = new Dictionary<string, string>();


    public static void AddInt(string key, int value)
    {
        if (key != "" && key != null)
        {
            if (DataInt.ContainsKey(key))
            {
                DataInt[key] = value;
            }
            else
            {
                DataInt.Add(key, value);
            }
        }
    }

    public static void AddStr(string key, string str)
    {
        if (key != "" && str != null)
        {
            if (DataStr.ContainsKey(key))
            {
                DataStr[key] = str;
            }
            else
            {
                DataStr.Add(key, str);
            }
        }
    }

    public static void DataDel(string key, DataType type)
    {
        if (type == DataType.Int)
        {
            DataInt.Remove(key);
        }
        else if (type == DataType.Str)
        {
            DataStr.Remove(key);
        }
    }

    public static void DelAll()
    {
        DataInt.Clear();
        DataStr.Clear();
    }

    public static void DataSave()
    {
        int valuer;
        string values;

        foreach (string key in DataInt.Keys)
        {
            valuer = DataInt[key];

            PlayerPrefs.SetInt(key, valuer);


        }

        foreach (string key in DataStr.Keys)
        {
            values = DataStr[key];

            PlayerPrefs.SetString(key, values);


        }

        PlayerPrefs.Save();
    }


    public static int ReadDataInt(string key)
    {
        int result = PlayerPrefs.GetInt(key);

        return result;
    }

    public static string ReadDataStr(string key)
    {
        string result = PlayerPrefs.GetString(key);

        return result;
    }
}
