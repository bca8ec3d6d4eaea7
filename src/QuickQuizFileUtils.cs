using System;
using System.IO;
using UnityEngine;

public static class QuickQuizFileUtils
{
    /// <summary>
    /// Replaces the three manager lists. Lines with fewer than two columns, or a '#' anywhere in
    /// the first column, are skipped.
    /// </summary>
    public static void ReadQuestionCsvFile(string path)
    {
       
        using var reader = new StreamReader(path);
        QuickQuizAppManager.Instance.JpTextList = new();
        QuickQuizAppManager.Instance.EnTextList = new();
        QuickQuizAppManager.Instance.ImagePathList = new();

        string str = null;
        do
        {
            str = reader.ReadLine();
            if (str == null) continue;
            // A plain comma split, so quoted fields that contain commas are broken apart.
            var temp = str.Split(",");
            if (temp.Length < 2 || temp[0].Contains("#")) continue;
            QuickQuizAppManager.Instance.JpTextList.Add(temp[0]);
            QuickQuizAppManager.Instance.EnTextList.Add(temp[1]);

            // QuickQuizQuestion.csv ぽい感じ
            if (temp.Length == 3)
                QuickQuizAppManager.Instance.ImagePathList.Add(temp[2]);

        } while (str != null);
        
    }


    /// <summary>
    /// Merges every file into one pair of lists and leaves ImagePathList unchanged.
    /// </summary>
    public static void ReadAllQuestionCsvFile(string[] paths)
    {
        QuickQuizAppManager.Instance.JpTextList = new();
        QuickQuizAppManager.Instance.EnTextList = new();

        foreach (var path in paths)
        {
            using var reader = new StreamReader(path);
            string str = null;
            do
            {
                str = reader.ReadLine();
                if (str == null) continue;
                var temp = str.Split(",");
                if (temp.Length < 2 || temp[0].Contains("#")) continue;
                QuickQuizAppManager.Instance.JpTextList.Add(temp[0]);
                QuickQuizAppManager.Instance.EnTextList.Add(temp[1]);

            } while (str != null);
        }
    }


    public static string GetInternalStrageDirectory()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, asks the current Activity for its files directory, with each JNI
            // reference released by using; other platforms use persistentDataPath.
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject obj_File = obj_Activity.Call<AndroidJavaObject>("getFilesDir"))
                    {
                        return obj_File.Call<string>("getCanonicalPath");
                    }
                }
            }
        }
        else
        {
            return Application.persistentDataPath;
        }
    }

}
