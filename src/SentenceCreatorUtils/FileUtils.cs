/*
 * File access for the data loader. LoadTextFiles uses LoadTextFile to read every file with a given
 * extension in one folder into a path-to-text dictionary, and stops at the first failure.
 * CheckFile creates the expected Stg and Prod CSV folder tree under the app's internal storage
 * path. GetInternalStrageDirectory works out that path for each platform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace SentenceCreatorUtils
{
    public static class FileUtils {
        public enum Results { Sucess, LoadError }

        /// <summary>
        /// テキストファイルを読み込みます.
        /// </summary>
        public static Results LoadTextFile(string fullpathFilename, out string readText) {
            // Any exception while opening or reading gives LoadError and leaves readText null; on
            // success the whole file is decoded as UTF-8.
            Results result = Results.Sucess;
            readText = null;

            // 時々 Android/Debug で StreamReader がExceptionを出すので、ファイルオープンも StreamReader() の中に入れてみます.
            FileInfo fi = new FileInfo(fullpathFilename);
            try {
                // The using block disposes the reader, and with it the file stream, even when
                // ReadToEnd throws.
                using (StreamReader sReader = new StreamReader(fi.OpenRead(), Encoding.UTF8)) {
                    readText = sReader.ReadToEnd();
                }
            } catch (System.Exception) {
                result = Results.LoadError;
            }

            return result;
        }

        /// <summary>
        /// 指定のフォルダの直下に存在する全ての指定拡張子のファイルを読み込みます.
        /// 読み込めないファイルがあると、処理が途中で終わってしまいますので注意して下さい.
        /// </summary>
        public static Results LoadTextFiles(string fullpathName, string targetExt, out Dictionary<string, string> dic) {
            // Only files directly in the folder are listed, and the extension test ignores case,
            // so ".CSV" matches ".csv"; Directory.GetFiles throws if the folder does not exist.
            string[] paths = Directory.GetFiles(fullpathName).Where(f => Path.GetExtension(f).ToLower() == targetExt.ToLower()).ToArray();

            Results result = Results.Sucess;
            dic = new Dictionary<string, string>();
            // Stops at the first unreadable file and returns LoadError; the dictionary keeps the
            // files read before it, keyed by full path.
            foreach (var path in paths) {
                string readText = "";
                result = LoadTextFile(path, out readText);
                if (result != Results.Sucess) { // ファイル読み込みできないのはエラー.
                    break;
                }
                dic[path] = readText;
            }

            return result;
        }

        /// <summary>
        /// 必要なフォルダを作る
        /// </summary>
        public static void CheckFile() {

            // Creates each data folder under the app's internal storage, parents first:
            // StreamingAssets, Datas, Csv and QuickBasics, then Prod and Stg, each with Objects,
            // Subjects and Verbs. Folders that already exist are left as they are.
            string rootPath = GetInternalStrageDirectory();

            Debug.Log("ROOTPATH:" + rootPath);

            // 必要なフォルダは無ければ作る

            // StreamingAssets/Datas/Csv/QuickBasics/Prod/Objects
            // StreamingAssets/Datas/Csv/QuickBasics/Prod/Subjects
            // StreamingAssets/Datas/Csv/QuickBasics/Prod/Verbs
            // StreamingAssets/Datas/Csv/QuickBasics/Stg/Objects
            // StreamingAssets/Datas/Csv/QuickBasics/Stg/Subjects
            // StreamingAssets/Datas/Csv/QuickBasics/Stg/Verbs

            if (!Directory.Exists(rootPath + "/StreamingAssets")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Objects")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Objects");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Subjects")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Subjects");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Verbs")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Prod/Verbs");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Objects")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Objects");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Subjects")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Subjects");
            }

            if (!Directory.Exists(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Verbs")) {
                Directory.CreateDirectory(rootPath + "/StreamingAssets/Datas/Csv/QuickBasics/Stg/Verbs");
            }
        }


        /// <summary>
        /// ユーザーが外部からアクセスできない、本アプリ用のフォルダへのパスを返す。
        /// </summary>
        /// <returns></returns>
        public static string GetInternalStrageDirectory() {
            // On Android the path comes from the current activity's getFilesDir through JNI, and
            // the using blocks dispose each Java proxy; other platforms use
            // Application.persistentDataPath.
            if (Application.platform == RuntimePlatform.Android) {
                using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity"))
                using (AndroidJavaObject file = ca.Call<AndroidJavaObject>("getFilesDir")) {
                    return file.Call<string>("getCanonicalPath");
                }
            } else {
                return Application.persistentDataPath;
            }
        }

    }
}
