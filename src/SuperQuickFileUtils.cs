/*
 * Static helpers that parse comma-separated data files into model objects and append them to the
 * SuperQuickAppManager singleton's lists. They also create the folder tree under the app's
 * internal storage and resolve that storage path. Each reader splits lines on plain commas with no
 * quoting and skips lines whose first field contains '#'. Short lines are skipped either by a
 * field count of one or less or by requiring an exact count. Lists are only appended to, so
 * reading a file twice duplicates its entries.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Windows;

/// <summary>
/// File operation utility
/// </summary>
public static class SuperQuickFileUtils
{
    /// <summary>
    /// Expects rows of English text, flag and Japanese text, e.g. "what,1,…" gives isDoing true.
    /// The target list must already exist.
    /// </summary>
    public static void ReadInterrogativeCsvFile(string path)
    {
        using StreamReader sr = new StreamReader(path);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            // A field that itself contains a comma shifts all later columns.
            string[] buff = line.Split(",");
            // A blank line splits into one empty field and is skipped here.
            if (buff.Length <= 1)
            {

            }
            else
            {
                // Contains, not StartsWith, so a '#' anywhere in the first field skips the row.
                if (buff[0].Contains("#"))
                {

                }
                else
                {
                    var word = new SuperQuickInterrogativeModel();
                    word.EnText = buff[0];
                    // Only "0" gives false; any other value, including empty, gives true.
                    word.isDoing = buff[1] == "0" ? false : true;
                    word.JpText = buff[2];
                    SingletonMonoBehaviour<SuperQuickAppManager>.Instance.InterrogativeList.Add(word);

                }
            }
        }
    }
    /// <summary>
    /// Rows need at least six fields: ID, English, Japanese, person code, subject code and search
    /// word. A shorter row with two or more fields throws on indexing, and int.Parse throws on a
    /// non-numeric ID.
    /// </summary>
    public static void ReadSubjectCsvFile(string path)
    {
        using StreamReader sr = new StreamReader(path);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            string[] buff = line.Split(",");
            if (buff.Length <= 1)
            {

            }
            else
            {
                if (buff[0].Contains("#"))
                {

                }
                else
                {
                    var word = new SuperQuickSubjectModel();
                    word.ID = int.Parse(buff[0]);
                    word.EnText = buff[1];
                    word.JpText = buff[2];
                    // Codes "1", "2" and "3" map to the three SUBJECTTYPE values; any other code
                    // leaves PersonalType unchanged.
                    switch (buff[3])
                    {
                        case "1":
                            word.PersonalType = Common.SUBJECTTYPE.FARSTPARSON;
                            break;
                        case "2":
                            word.PersonalType = Common.SUBJECTTYPE.THIRDPARSON;
                            break;
                        case "3":
                            word.PersonalType = Common.SUBJECTTYPE.EORDMULTIPLE;
                            break;
                        default: break;
                    }
                    // Only the exact string "3" in the fifth column sets SubjectType true.
                    if(buff[4] == "3")
                    {
                        word.SubjectType = true;
                    }
                    else
                    {
                        word.SubjectType = false;

                    }
                    word.SerchWord = buff[5];

                    SingletonMonoBehaviour<SuperQuickAppManager>.Instance.SubjectList.Add(word);

                }
            }
        }
    }
    /// <summary>
    /// Only rows with exactly seven fields are read; blank and malformed rows are skipped silently.
    /// </summary>
    public static void ReadVerbCsvFile(string path)
    {
        using StreamReader sr = new StreamReader(path);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            // Echoes every raw line, including skipped ones, to standard output.
            System.Console.WriteLine(line);
            string[] buff = line.Split(",");
            if (buff.Length == 7)
            {
                if (buff[0].Contains("#"))
                {

                }
                else
                {
                    var word = new SuperQuickVerbModel();
                    word._1stPerson = buff[0];
                    word._3rdPersonSingler = buff[1];
                    word.wordMultiple = buff[2];
                    word.zyodousi = buff[3];
                    word.JpText = buff[4];
                    word.Type = buff[5];
                    word.isShow = buff[6] == "0" ? false : true;
                    SingletonMonoBehaviour<SuperQuickAppManager>.Instance.VerdList.Add(word);
                }
            }
        }
    }
    /// <summary>
    /// isMain picks the target list: true appends to AuxiliaryVerbList, false to
    /// AuxiliaryVerbList2. Rows need at least four fields.
    /// </summary>
    public static void ReadAuxiliaryVerbCsvFile(string path,bool isMain = true)
    {
        using StreamReader sr = new StreamReader(path);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            System.Console.WriteLine(line);
            string[] buff = line.Split(",");
            if (buff.Length <= 1)
            {

            }
            else
            {
                if (buff[0].Contains("#"))
                {

                }
                else
                {
                    var word = new SuperQuickAuxiliaryVerbModel();
                    word._1stPerson = buff[0];
                    word._3rdPersonSingler = buff[1];
                    word.wordMultiple = buff[2];
                    word.JpText = buff[3];
                    if (isMain)
                    {
                        SingletonMonoBehaviour<SuperQuickAppManager>.Instance.AuxiliaryVerbList.Add(word);
                    }
                    else
                    {
                        SingletonMonoBehaviour<SuperQuickAppManager>.Instance.AuxiliaryVerbList2.Add(word);

                    }

                }
            }
        }
    }

    /// <summary>
    /// Only rows with exactly eight fields are read: five English variants, a flag, English text
    /// and Japanese text.
    /// </summary>
    public static void ReadTextCsvFile(string path)
    {
        using StreamReader sr = new StreamReader(path);
        string line = null;
        while ((line = sr.ReadLine()) != null)
        {
            string[] buff = line.Split(",");
            if (buff.Length == 8)
            {
                if (buff[0].Contains("#"))
                {

                }
                else
                {
                    var word = new SuperQuickTextModel();
                    // The first five columns keep their order as EnTexts index 0 to 4.
                    word.EnTexts = new string[] {buff[0],buff[1],buff[2],buff[3],buff[4] };
                    word.OptinEn = (buff[5] == "0" ? false : true);
                    word.EnText = buff[6];
                    word.JpText = buff[7];
                    SingletonMonoBehaviour<SuperQuickAppManager>.Instance.TextList.Add(word);
                }
            }
        }

    }

    /// <summary>
    /// Builds the SuperQuick folder chain level by level from the root down. Existing folders are
    /// left as they are, so repeated calls change nothing once the tree exists.
    /// </summary>
    public static void CheckFile()
    {
        string internalStorageDirectory = GetInternalStrageDirectory();
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Images"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Images");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Prod"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Prod");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Stg"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Stg");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Prod/Question"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Prod/Question");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Stg/Question"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/SuperQuick/Stg/Question");
        }

    }
    /// <summary>
    /// Same pattern for QuickQuiz with Prod and Stg, but without Question subfolders.
    /// </summary>
    public static void CheckFile2()
    {
        string internalStorageDirectory = GetInternalStrageDirectory();
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Images"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Images");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz/Prod"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz/Prod");
        }
        if (!System.IO.Directory.Exists(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz/Stg"))
        {
            System.IO.Directory.CreateDirectory(internalStorageDirectory + "/StreamingAssets/Datas/Csv/QuickQuiz/Stg");
        }

    }

    /// <summary>
    /// On Android, asks the current activity for its files directory through JNI and returns its
    /// canonical path. Other platforms use persistentDataPath. The using blocks release each Java
    /// reference after the call.
    /// </summary>
    public static string GetInternalStrageDirectory()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaObject filesDir = activity.Call<AndroidJavaObject>("getFilesDir"))
                    {
                        return filesDir.Call<string>("getCanonicalPath");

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
