/*
 * Stores player data through ObscuredPrefs, converting integer arrays and prefixed strings to and
 * from single string values.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;

public class AntiCheatToolkitPrefs : IPlayerDataLoader
{
    public int GetInt(string key)
    {        
        return ObscuredPrefs.GetInt(key);
    }
    public void SetInt(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }
    public string GetString(string key)
    {
        return ObscuredPrefs.GetString(key);
    }
    public void SetString(string key, string value)
    {
        ObscuredPrefs.SetString(key, value);
    }

    public float GetFloat(string key)
    {
        return ObscuredPrefs.GetFloat(key);
    }
    public void SetFloat(string key, float value)
    {
        ObscuredPrefs.SetFloat(key, value);
    }
    public bool HasKey(string key)
    {
        return ObscuredPrefs.HasKey(key);
    }

    public int[] GetIntArray(string key)
    {
        if (HasKey(key))
        {
            string datas = GetString(key);
            // Splitting reverses SetIntArray's format, and Convert.ToInt32 throws a
            // FormatException on any part that is not a number.
            string[] numbers = datas.Split("|".ToCharArray());
            int[] outIntArray = new int[numbers.Length];

            for (int i = 0; i < numbers.Length; i++)
            {
                outIntArray[i] = System.Convert.ToInt32(numbers[i]);
            }
            return outIntArray;
        }
        return new int[0];
    }

    public void SetIntArray(string key, int[] data)
    {
        // An empty array writes nothing, so any earlier value under the key stays.
        if (data.Length == 0)
            return;

        StringBuilder sb = new StringBuilder();
            
        // Values are joined with "|" and no trailing separator: [3, 7, 12] becomes "3|7|12".
        for (int i = 0; i < data.Length-1; i++)
        {
            sb.Append(data[i]).Append("|");
        }
        sb.Append(data[data.Length-1]);
        try
        {
            SetString(key, sb.ToString());                
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    void SavePrefString(string key, string value)
    {       
        // The key is prepended to the value before Base64 encoding: key "a" with value "bc" stores
        // the encoding of "abc".
        string encriptString = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(key + value));       
        SetString(key, encriptString);
    }

    public string GetPrefString(string key)
    {
        if (HasKey(key))
        {
            string value = GetString(key);
            if (value == string.Empty || value == string.Empty)
                return string.Empty;
            byte[] b = System.Convert.FromBase64String(value);
            string outPref = System.Text.Encoding.UTF8.GetString(b);
            // Drops the key prefix that SavePrefString added: "abc" with key "a" returns "bc".
            outPref = outPref.Substring(key.Length, outPref.Length - key.Length);            
            return outPref;
        }
        return string.Empty;
    }
}
