/*
 * Shared static helpers and constants for the quiz screens. They cover server settings and a token
 * request object, enums for subjects, sentence parts and text kinds, a coroutine that copies a
 * file or URL into internal storage, and character utilities. ExtractText walks ruby-annotated
 * Japanese, where a kanji run is followed by its reading in braces, and keeps either the kanji or
 * the reading. IsKanji decides where such a run starts. The bracket-stripping methods drop
 * everything between a chosen pair of delimiters, counting nesting.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using UnityEngine;
using UnityEngine.Networking;
using Talsadex.Text;

//
// よく使う便利な関数や定数をまとめたクラス
//
public class QuickQuestionsCommon : MonoBehaviour
{
    /// <summary>
    /// An opening brace of either width can be closed by a closing brace of either width, because
    /// ExtractText tests L1/L2 and R1/R2 as alternatives.
    /// </summary>
    public const char FURIGANA_L1 = '｛';
    public const char FURIGANA_L2 = '{';
    public const char FURIGANA_R1 = '｝';
    public const char FURIGANA_R2 = '}';

    public enum SUBJECTTYPE
    {
        FARSTPARSON,
        THIRDPARSON,
        EORDMULTIPLE,

    }
    public static string URL_BASE = "http://203.0.113.10";
    /// <summary>
    /// Static and mutable, so any code can change it at runtime for all later users.
    /// </summary>
    public static int CONNECT_TIMEOUT = 30;
    /// <summary>
    /// One shared, mutable instance, created by the initializer when the class is first used.
    /// </summary>
    public static TokenRequestJsonData tokenreqest = new TokenRequestJsonData
    {
        grant_type = "api_key",
        client_id = "YOUR_CLIENT_ID",
        client_secret = "YOUR_CLIENT_SECRET",
        api_key = "YOUR_API_KEY",
        scope = "table_read value_read value_write plugin",
    };
    // 主語　動詞　目的語　補語を表すか
    public enum SvoTypes
    {
        Subject,
        Object,
        Verb,
        Complement,
    }

    // 全体タイプ
    public enum TEXTTYPE
    {
        HYOUZYUN,
        KEIGO,
    }

    // 単語タイプ
    public enum WORDTIPY
    {
        INRERROGATIVE,//疑問詞
        SUBJECT,//主語
        AUXILIARYVERD,//助動詞
        VERD,//動詞
    }

    // 文字タイプ
    public enum Types
    {
        EnSubject,
        JpSubject,
        EnObject,
        JpObject,
    }
    // ルビ振りモード
    enum TextPickupModes
    {
        /// <summary>
        /// PickupKanji collects a kanji run plus any characters after it until a reading opens;
        /// PickupFurigana collects the reading until the closing brace.
        /// </summary>
        Normal,         // 通常モード
        PickupKanji,    // 漢字の文中表記
        PickupFurigana, // ルビの文中表記
        ExtraKakko,     // ルビ用括弧の排除
    }
    // 文中表記の文章タイプ
    public enum TextTypes
    {
        Hiragana,       // ひらがな文
        Kanji,          // 漢字文
    }
    /// <summary>
    /// Copies a file into internal storage under copyFolder, keeping only its last path segment as
    /// the name. A well-formed absolute URI is downloaded; anything else is read as a local path.
    /// Failure logs and ends the coroutine without writing. File.WriteAllBytes does not create
    /// folders, so the destination must already exist, for example via
    /// QuickQuestionsFileUtils.CheckFile.
    /// </summary>
    public static IEnumerator AssetLoader(string findFile, string copyFolder)
    {
        bool isUrl = Uri.IsWellFormedUriString(findFile, UriKind.Absolute);
        Byte[] data = new byte[0] { };
        // ファイル名取得。
        string[] pathParts = findFile.Split("/");
        // Splitting uses '/' only: "a/b/c.csv" gives "c.csv", while a path written with
        // backslashes keeps its whole text as the name.
        string toPath = QuickQuestionsFileUtils.GetInternalStrageDirectory() + "/" + copyFolder + "/" + pathParts[pathParts.Length - 1];
        if (isUrl)
        {
            using UnityWebRequest request = UnityWebRequest.Get(findFile);
            yield return request.SendWebRequest();

            // Network errors and HTTP errors both end here with nothing written.
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("ERROR");
                yield break;
            }
            data = request.downloadHandler.data;
            // Overwrites any existing file of the same name.
            File.WriteAllBytes(toPath, data);
        }
        else
        {
            try
            {
                Debug.LogError(toPath);
                // ReadAllBytes and WriteAllBytes throw on a missing source or folder; the catch
                // turns that into a log line and an early end.
                data = File.ReadAllBytes(findFile);
                File.WriteAllBytes(toPath, data);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                yield break;
            }
        }
    }
    // - 関数群 -------------------------

    /// <summary>
    /// 直前の文字がスペースかどうか
    /// </summary>
    /// <param name="text">対象の文字</param>
    /// <param name="ofs">ここの前の文字</param>
    static bool IsPrevCharSpace(string text, int ofs)
    {
        // Guards the ofs - 1 index at the start; ofs must also be at most text.Length.
        if (ofs <= 0) return false;         // 前の文字がない
        return text[ofs - 1] == ' ';        // 直前の文字がスペースかどうか
    }

    /// <summary>
    /// テキストから漢字かふりがなのどちらかを残して取り出す。
    /// 例）今日{きょう}はいい天気{てんき}です。
    ///    → type = Hiragana : きょうはいいてんきです。
    ///       type = Kanji    : 今日はいい天気です。
    /// </summary>
    /// <param name="srcText">元のテキスト</param>
    /// <param name="type">抜き出すタイプ</param>
    /// <returns>指定したタイプのテキスト</returns>
    public static string ExtractText(string srcText, TextTypes type)
    {
        // Null yields an empty string instead of throwing.
        if (srcText == null) return "";
        string logHead = "ExtractText(" + srcText + ", " + type.ToString() + ") : ";

        int idx = 0;
        TextPickupModes mode = TextPickupModes.Normal;
        string allKanji = "";
        string kanji = "";
        string furigana = "";
        // Trace for 今日{きょう}は with Hiragana: 今 starts the run and 日 extends it. The { switches to
        // PickupFurigana, and きょう collects in furigana. The } appends "きょう" and resets. は goes
        // straight to the output, giving "きょうは".
        while (idx < srcText.Length)
        {
            // 漢字は非依存で取り出し。「｛｝」ブロックを探すのは先送り
            if (IsKanji(srcText[idx]))
            {
                // 読みの無い漢字に続いた文字のあとの漢字は、新しい漢字として取り出す
                if (mode == TextPickupModes.PickupKanji && !IsKanji(kanji[kanji.Length - 1]))
                {
                    // Reached when a kanji run absorbed non-kanji text and another kanji follows.
                    // For 日本の国{くに}, "日本の" is flushed unchanged, then "国" starts a new run, so
                    // Hiragana gives "日本のくに".
                    allKanji += kanji;
                    mode = TextPickupModes.Normal;
                }
                // 漢字中からは始まったら、延々取り出す
                if (mode != TextPickupModes.PickupKanji)
                {
                    // kanji is reset only when a new run starts, so consecutive kanji keep
                    // appending to the same run.
                    mode = TextPickupModes.PickupKanji;
                    kanji = "";
                }
                kanji += srcText[idx].ToString();
                ++idx;
            }
            // ここまで来たら漢字ではない
            // ｛ は、ふりがなの開始です
            else if (srcText[idx] == FURIGANA_L1 || srcText[idx] == FURIGANA_L2)
            {
                // 漢字の読み取り中だったのなら、延々とふりがなを取り出す
                if (mode == TextPickupModes.PickupKanji)
                {
                    // A brace opens a reading only right after a kanji run; elsewhere it is copied
                    // as ordinary text.
                    mode = TextPickupModes.PickupFurigana;
                    furigana = "";
                    ++idx;
                }
                else
                {
                    allKanji += srcText[idx].ToString();
                    ++idx;
                }
            }
            // } は、ふりがなの終わり
            else if (srcText[idx] == FURIGANA_R1 || srcText[idx] == FURIGANA_R2)
            {
                // ふりがな獲得中じゃなかったのは、無視して抜ける
                if (mode != TextPickupModes.PickupFurigana)
                {
                    // A closing brace outside a reading first flushes any pending kanji run as
                    // written, then is kept in the output itself.
                    if (mode == TextPickupModes.PickupKanji) allKanji += kanji;
                    mode = TextPickupModes.Normal;
                    allKanji += srcText[idx].ToString();
                    ++idx;
                }
                else
                {
                    mode = TextPickupModes.Normal;
                    // The whole run is replaced, including non-kanji characters collected into it.
                    // For 見る{みる}, る joins the run, so Hiragana gives "みる" and Kanji gives "見る".
                    allKanji += (type == TextTypes.Kanji) ? kanji : furigana;
                    kanji = "";
                    furigana = "";
                    ++idx;
                }
            }
            // どっちでもない文字を獲得中の場合
            else
            {
                if (mode == TextPickupModes.PickupFurigana)
                {
                    furigana += srcText[idx].ToString();
                }
                else if (mode == TextPickupModes.PickupKanji)
                {
                    kanji += srcText[idx].ToString();
                }
                else
                {
                    allKanji += srcText[idx].ToString();
                }
                ++idx;
            }
        }

        // 最後に漢字を取り出しているなら付け足す。
        if (mode == TextPickupModes.PickupKanji)
        {
            allKanji += kanji;
        }

        return allKanji;
    }

    /// <summary>
    /// ひらがな判定
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsHiragana(char c)
    {
        // && binds tighter than ||, so the two bounds form one test and each single code point is
        // a separate alternative.
        if (
            c >= '\u3041' && c <= '\u309F' ||
            c == '\u30FC' || // 「ー」
            c == '\u30A0'    // 「゠」
           )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 全角カタカナ判定
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsFullwidthKatakana(char c)
    {
        // The last range overlaps the one IsHiragana accepts, so those characters count as both.
        if (
            c >= '\u30A0' && c <= '\u30FF' ||
            c >= '\u31F0' && c <= '\u31FF' ||
            c >= '\u3099' && c <= '\u309C'
           )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 半角カタカナ判定
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsHalfwidthKatakana(char c)
    {
        if (
            c >= '\uFF65' && c <= '\uFF9F'
           )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 漢字判定
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsKanji(char c)
    {
        // Characters outside the Basic Multilingual Plane arrive as surrogate halves, which fall
        // outside all three ranges and never match.
        return
            ('\u4E00' <= c && c <= '\u9FCF') ||
            ('\uF900' <= c && c <= '\uFAFF') ||
            ('\u3400' <= c && c <= '\u4DBF');
    }

    // 括弧と括弧内の文字を排除した文字列を返します
    public static string GetTextWithoutBracket(string srcText)
    {
        // The saved language setting picks the delimiters: "JAPANESE" strips full-width
        // parentheses, and any other value, or none, strips angle brackets.
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            return GetTextWithoutControlChar(srcText, '（', '）');
        }
        else
        {
            return GetTextWithoutControlChar(srcText, '<', '>');
        }
    }
    // bing対応でタグが入ってくるので
    public static string GetTextWithoutTag(string srcText)
    {
        return GetTextWithoutControlChar(srcText, '<', '>');
    }
    // 指定した括弧を排除して返す
    public static string GetTextWithoutControlChar(string srcText, char levelUpChar, char levelDownChar)
    {
        string ret = "";
        // level counts open delimiters. Characters are kept only while it is zero or below, and
        // the delimiters themselves are never kept.
        int level = 0;
        foreach (char c in srcText)
        {
            // With '(' and ')', "a(b(c)d)e" gives "ae". An unmatched closer makes level negative,
            // so later bracketed text is kept: "a)b(c)d" gives "abcd".
            if (c == levelDownChar) --level;
            else if (c == levelUpChar) ++level;
            else if (level <= 0) ret += c;
        }
        return ret;
    }
}
