/*
 * Loads comma-separated question files into the app manager's text lists and finds the app's
 * internal storage folder. Each reader starts its text lists afresh before reading, so earlier
 * entries are lost.
 */
using System;
using System.IO;
using UnityEngine;

public static class QuickQuizFileUtils
{
    public static void ReadQuestionCsvFile(string path)
    {
       
        using var reader = new StreamReader(path);
        QuickQuizAppManager.Instance.JpTextList = new();
        QuickQuizAppManager.Instance.EnTextList = new();
        QuickQuizAppManager.Instance.ImagePathList = new();

        string line = null;
        do
        {
            line = reader.ReadLine();
            // continue in a do-while jumps to the condition, so the null line at end of file ends
            // the loop.
            if (line == null) continue;
            // Splitting is plain: a comma inside a field splits it, as no quoting is handled.
            var columns = line.Split(",");
            // Rows with one column or a '#' anywhere in the first column are skipped.
            if (columns.Length < 2 || columns[0].Contains("#")) continue;
            QuickQuizAppManager.Instance.JpTextList.Add(columns[0]);
            // An image path is added only for rows of exactly three columns, so ImagePathList can
            // be shorter than the text lists and its indices need not match theirs.
            QuickQuizAppManager.Instance.EnTextList.Add(columns[1]);

            // QuickQuizQuestion.csv ぽい感じ
            if (columns.Length == 3)
                QuickQuizAppManager.Instance.ImagePathList.Add(columns[2]);

        } while (line != null);
        
    }


    public static void ReadAllQuestionCsvFile(string[] paths)
    {
        // ImagePathList is neither reset nor filled here, so it keeps what an earlier load left.
        QuickQuizAppManager.Instance.JpTextList = new();
        QuickQuizAppManager.Instance.EnTextList = new();

        foreach (var path in paths)
        {
            using var reader = new StreamReader(path);
            string line = null;
            do
            {
                line = reader.ReadLine();
                if (line == null) continue;
                var columns = line.Split(",");
                if (columns.Length < 2 || columns[0].Contains("#")) continue;
                QuickQuizAppManager.Instance.JpTextList.Add(columns[0]);
                QuickQuizAppManager.Instance.EnTextList.Add(columns[1]);

            } while (line != null);
        }
    }


    public static string GetInternalStrageDirectory()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the path comes from the activity's getFilesDir through JNI; each using
            // block releases its Java reference.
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
