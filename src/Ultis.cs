using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Save files are JsonUtility text under Application.persistentDataPath.
/// </summary>
public static class Ultis
{
	//the number in an object's name: "3" or "Map3" gives 3
	public static int ConvertStringToInt (string text)
	{
		return int.Parse (Regex.Match (text, @"\d+").Value);
	}

	public static void SaveData<T> (string fileName, T data)
	{
		File.WriteAllText (Path.Combine (Application.persistentDataPath, fileName), JsonUtility.ToJson (data));
	}

	public static T ReadData<T> (string fileName)
	{
		return JsonUtility.FromJson<T> (File.ReadAllText (Path.Combine (Application.persistentDataPath, fileName)));
	}
}
