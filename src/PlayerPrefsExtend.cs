/*
 * Stores an int array as a single preferences string joined by '|' and reads it back. A missing or
 * empty entry gives a new array of defaultLength copies of defaultValue. Any part that is not an
 * integer makes the read throw.
 */
using UnityEngine;

public class PlayerPrefsExtend {
    public static int[] GetIntArray(string key, int defaultValue, int defaultLength)
    {
        string saved = PlayerPrefs.GetString(key, "");
        if (saved == "")
        {
            int[] array = new int[defaultLength];
            for (int i = 0; i < defaultLength; i++)
            {
                array[i] = defaultValue;
            }
            return array;
        }
        return System.Array.ConvertAll(saved.Split('|'), int.Parse);
    }

    public static void SetIntArray(string key, int[] array)
    {
        PlayerPrefs.SetString(key, string.Join("|", array));
    }
}
