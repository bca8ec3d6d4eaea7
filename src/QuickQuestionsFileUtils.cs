/*
 * Loads the quiz's CSV data into list fields on the QuickQuestionsAppManager singleton and
 * prepares the folders the files live in. Each reader splits every line on commas, with no
 * quoting, so a comma always starts a new field. It skips rows whose first field contains '#' or
 * whose field count does not fit the model, and appends one model per row. Most readers clear
 * their list first, so reloading replaces data rather than duplicating it. The verb and adjective
 * lists are then re-sorted by the hiragana reading of JpFurigana. GetInternalStrageDirectory
 * supplies the root for CheckFile's folder tree.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Talsadex.Text;

//
// ファイル関連ので使う便利な関数や定数をまとめたクラス
//
//
public static class QuickQuestionsFileUtils
{
    //疑問詞
    public static void ReadInterrogativeCsvFile(string path)
    {
        using StreamReader reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            var values = line.Split(',');
            // A '#' anywhere in the first field skips the row, not only one at its start.
            if (values.Count() > 1 && values[0].Contains("#") == false)
            {
                QuickQuestionsInterrogativeModel model = new QuickQuestionsInterrogativeModel();
                model.EnText = values[0];
                // Only the exact text "0" gives false; any other value, including an empty field,
                // gives true.
                model.isDoing = values[1] == "0" ? false : true;
                model.JpText = values[2];
                // This list is not cleared here, so each call appends to whatever is already
                // loaded.
                QuickQuestionsAppManager.Instance.InterrogativeList.Add(model);
            }
        }
    }
    //代名詞
    public static void ReadSubjectCsvFile(string path)
    {
        // Cleared first so a reload replaces the previous subjects.
        QuickQuestionsAppManager.Instance.SubjectList.Clear();
        using StreamReader reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            var values = line.Split(',');
            if (values.Count() > 1 && values[0].Contains("#") == false)
            {
                QuickQuestionsSubjectModel model = new QuickQuestionsSubjectModel();
                // int.Parse throws on a non-numeric ID, which stops the load with the list partly
                // filled.
                model.ID = int.Parse(values[0]);
                model.EnText = values[1];
                model.JpText = values[2];
                // Codes "1", "2" and "3" select the person; any other code leaves PersonalType at
                // its default value.
                switch (values[3])
                {
                    case "1":
                        model.PersonalType = Common.SUBJECTTYPE.FARSTPARSON;
                        break;
                    case "2":
                        model.PersonalType = Common.SUBJECTTYPE.THIRDPARSON;
                        break;
                    case "3":
                        model.PersonalType = Common.SUBJECTTYPE.EORDMULTIPLE;
                        break;
                }
                // Only "3" sets SubjectType to true; every other value sets it to false.
                if (values[4] == "3")
                {
                    model.SubjectType = true;
                }
                else
                {
                    model.SubjectType = false;
                }
                model.SerchWord = values[5];
                QuickQuestionsAppManager.Instance.SubjectList.Add(model);
            }
        }
    }
    /// <summary>
    /// Reads verb rows into VerdList, then replaces the list with a copy sorted by reading.
    /// </summary>
    public static void ReadVerbCsvFile(string path)
    {
        QuickQuestionsAppManager.Instance.VerdList.Clear();
        using var reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            System.Console.WriteLine(line);
            var values = line.Split(',');
            // At least 13 fields are required, so extra trailing columns are allowed here, unlike
            // the exact counts in the other readers.
            if (values.Count() >= 13 && values[0].Contains("#") == false)
            {
                QuickQuestionsVerbModel model = new QuickQuestionsVerbModel();
                model._1stPerson = values[0];
                model._3rdPersonSingler = values[1];
                model.wordMultiple = values[2];
                model.past = values[3];
                model.ProgressiveForm = values[4];
                model.PastParticiple = values[5];
                model.JpText = values[6];
                model.JpType = values[7];
                model.JpFurigana = values[8];
                model.Phrase1_Jp = values[9];
                model.Phrase2_Jp = values[10];
                model.Phrase1_En = values[11];
                model.Phrase2_En = values[12];
                // A row whose first form is exactly "do" becomes the current verb and switches the
                // flags to verb mode. If several rows match, the last one wins.
                if (model._1stPerson == "do")
                {
                    QuickQuestionsAppManager.Instance.NowVerd = model;
                    QuickQuestionsAppManager.Instance.isVerd = true;
                    QuickQuestionsAppManager.Instance.isAdjectiv = false;
                }
                
                QuickQuestionsAppManager.Instance.VerdList.Add(model);
            }
        }

        // The sort key is the hiragana form of JpFurigana, so 見る{みる} sorts as みる, and a null
        // reading becomes an empty key. OrderBy is stable, so equal keys keep file order. The list
        // is replaced by a new instance, so references to the old list do not see the sort.
        QuickQuestionsAppManager.Instance.VerdList = QuickQuestionsAppManager.Instance.VerdList.OrderBy(c => Common.ExtractText(c.JpFurigana, Common.TextTypes.Hiragana), new NaturalComparer()).ToList();
    }
    /// <summary>
    /// Follows the verb reader's clear, parse and sort sequence, but without setting a current
    /// item.
    /// </summary>
    public static void ReadAdjectiveCsvFile(string path)
    {
        QuickQuestionsAppManager.Instance.adjectivModelsList.Clear();
        using var reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            System.Console.WriteLine(line);
            var values = line.Split(',');
            // Exactly 15 fields are required; a row with a trailing comma has 16 fields and is
            // skipped.
            if (values.Count() == 15 && values[0].Contains("#") == false)
            {
                QuickQuestionsAdjectivModel model = new QuickQuestionsAdjectivModel();
                model.genkei = values[0];
                model._1stPerson = values[1];
                model._3rdPersonSingler = values[2];
                model.wordMultiple = values[3];
                model.past_3rdPersonSingler = values[4];
                model.past_wordMultiple = values[5];
                model.ProgressiveForm = values[6];
                model.PastParticiple = values[7];
                model.JpText = values[8];
                model.JpType = values[9];
                model.JpFurigana = values[10];
                model.Phrase1_Jp = values[11];
                model.Phrase2_Jp = values[12];
                model.Phrase1_En = values[13];
                model.Phrase2_En = values[14];
                QuickQuestionsAppManager.Instance.adjectivModelsList.Add(model);
            }
        }
        QuickQuestionsAppManager.Instance.adjectivModelsList = QuickQuestionsAppManager.Instance.adjectivModelsList.OrderBy(c => Common.ExtractText(c.JpFurigana, Common.TextTypes.Hiragana), new NaturalComparer()).ToList();
    }
    /// <summary>
    /// Rows need exactly 43 fields: 7 leading columns, 18 Tyoe values and their 18 Keigo
    /// counterparts.
    /// </summary>
    public static void ReadTextCsvFile(string path)
    {
        QuickQuestionsAppManager.Instance.TextList.Clear();
        using var reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            var values = line.Split(',');
            if (values.Count() == 43 && values[0].Contains("#") == false)
            {
                QuickQuestionsTextModel model = new QuickQuestionsTextModel();
                model.BeforeEn_1stPerson = values[0];
                model.BeforeEn_3rdPersonSingler = values[1];
                model.BeforeEn_wordMultiple = values[2];
                model.AfterEn = values[3];
                // VType and LV use int.Parse, so a non-numeric value throws and stops the load
                // midway.
                model.VType = int.Parse(values[4]);
                model.BeforeJp = values[5];
                model.LV = int.Parse(values[6]);
                // Tyoe_n is values[6 + n], so Tyoe_1 is column 7 and Tyoe_18 is column 24.
                model.Tyoe_1 = values[7];
                model.Tyoe_2 = values[8];
                model.Tyoe_3 = values[9];
                model.Tyoe_4 = values[10];
                model.Tyoe_5 = values[11];
                model.Tyoe_6 = values[12];
                model.Tyoe_7 = values[13];
                model.Tyoe_8 = values[14];
                model.Tyoe_9 = values[15];
                model.Tyoe_10 = values[16];
                model.Tyoe_11 = values[17];
                model.Tyoe_12 = values[18];
                model.Tyoe_13 = values[19];
                model.Tyoe_14 = values[20];
                model.Tyoe_15 = values[21];
                model.Tyoe_16 = values[22];
                model.Tyoe_17 = values[23];
                model.Tyoe_18 = values[24];
                // The Keigo set starts at column 25, so Tyoe_n_Keigo is values[24 + n].
                model.Tyoe_1_Keigo = values[25];
                model.Tyoe_2_Keigo = values[26];
                model.Tyoe_3_Keigo = values[27];
                model.Tyoe_4_Keigo = values[28];
                model.Tyoe_5_Keigo = values[29];
                model.Tyoe_6_Keigo = values[30];
                model.Tyoe_7_Keigo = values[31];
                model.Tyoe_8_Keigo = values[32];
                model.Tyoe_9_Keigo = values[33];
                model.Tyoe_10_Keigo = values[34];
                model.Tyoe_11_Keigo = values[35];
                model.Tyoe_12_Keigo = values[36];
                model.Tyoe_13_Keigo = values[37];
                model.Tyoe_14_Keigo = values[38];
                model.Tyoe_15_Keigo = values[39];
                model.Tyoe_16_Keigo = values[40];
                model.Tyoe_17_Keigo = values[41];
                model.Tyoe_18_Keigo = values[42];
                QuickQuestionsAppManager.Instance.TextList.Add(model);
            }
        }
    }
    /// <summary>
    /// Same layout as ReadTextCsvFile with 11 Tyoe columns per set: 7 + 11 + 11 = 29 fields. Column
    /// 4 fills Type instead of VType.
    /// </summary>
    public static void ReadTextCsvFile2(string path)
    {
        QuickQuestionsAppManager.Instance.TextList2.Clear();
        using var reader = new StreamReader(path);
        string line = null;
        while ((line = reader.ReadLine()) != null)
        {
            var values = line.Split(',');
            if (values.Count() == 29 && values[0].Contains("#") == false)
            {
                QuickQuestionsTextModel2 model = new QuickQuestionsTextModel2();
                model.BeforeEn_1stPerson = values[0];
                model.BeforeEn_3rdPersonSingler = values[1];
                model.BeforeEn_wordMultiple = values[2];
                model.AfterEn = values[3];
                model.Type = int.Parse(values[4]);
                model.BeforeJp = values[5];
                model.LV = int.Parse(values[6]);
                model.Tyoe_1 = values[7];
                model.Tyoe_2 = values[8];
                model.Tyoe_3 = values[9];
                model.Tyoe_4 = values[10];
                model.Tyoe_5 = values[11];
                model.Tyoe_6 = values[12];
                model.Tyoe_7 = values[13];
                model.Tyoe_8 = values[14];
                model.Tyoe_9 = values[15];
                model.Tyoe_10 = values[16];
                model.Tyoe_11 = values[17];
                // Keigo columns begin at 18 here, so Tyoe_n_Keigo is values[17 + n].
                model.Tyoe_1_Keigo = values[18];
                model.Tyoe_2_Keigo = values[19];
                model.Tyoe_3_Keigo = values[20];
                model.Tyoe_4_Keigo = values[21];
                model.Tyoe_5_Keigo = values[22];
                model.Tyoe_6_Keigo = values[23];
                model.Tyoe_7_Keigo = values[24];
                model.Tyoe_8_Keigo = values[25];
                model.Tyoe_9_Keigo = values[26];
                model.Tyoe_10_Keigo = values[27];
                model.Tyoe_11_Keigo = values[28];
                QuickQuestionsAppManager.Instance.TextList2.Add(model);
            }
        }
    }
    /// <summary>
    /// Builds the storage folder tree level by level, with prod and stg branches each holding a
    /// Question folder. Directory.CreateDirectory already creates missing parents and ignores
    /// existing folders, so repeated calls change nothing once the tree exists.
    /// </summary>
    public static void CheckFile()
    {
        var foldeName = GetInternalStrageDirectory();
        if (!Directory.Exists(foldeName + "/StreamingAssets"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/prod"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/prod");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/stg"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/stg");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/prod/Question"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/prod/Question");
        }
        if (!Directory.Exists(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/stg/Question"))
        {
            Directory.CreateDirectory(foldeName + "/StreamingAssets/Datas/Csv/QuickQuestions/stg/Question");
        }
    }
    /// <summary>
    /// データを保存する場所のパスを取得する
    /// </summary>
    public static string GetInternalStrageDirectory()
    {
        // On Android the path comes from the current activity's getFilesDir through JNI; on other
        // platforms Unity's persistentDataPath is used.
        if (Application.platform == RuntimePlatform.Android)
        {
            // The using blocks release the Java references once the path string has been read.
            using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            using (var filesDir = currentActivity.Call<AndroidJavaObject>("getFilesDir"))
            {
                return filesDir.Call<string>("getCanonicalPath");
            }
        }
        else
        {
            return Application.persistentDataPath;
        }
    }
}
