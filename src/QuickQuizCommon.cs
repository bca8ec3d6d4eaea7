/*
 * Holds shared enums, connection settings and static helpers for quiz text and files. AssetLoader
 * is a coroutine that copies a web or local file into a folder under the app's internal storage.
 * ExtractText turns text with brace-marked readings into either its kanji form or its reading
 * form, using IsKanji to find where each kanji run starts. The bracket helpers strip nested
 * bracketed parts with one level counter, choosing the bracket pair from a saved language setting.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class QuickQuizCommon : MonoBehaviour
{
    public enum SUBJECTTYPE
    {
        FARSTPARSON,
        THIRDPARSON,
        EORDMULTIPLE
    }

    public enum SvoTypes
    {
        Subject,
        Object,
        Verb,
        Complement
    }

    public enum TEXTTYPE
    {
        HYOUZYUN,
        KEIGO
    }

    enum TextPickupModes
    {
        Normal,
        PickupKanji,
        PickupFurigana,
        ExtraKakko
    }

    public enum Types
    {
        EnSubject,
        JpSubject,
        EnObject,
        JpObject
    }

    public enum WORDTIPY
    {
        INRERROGATIVE,
        SUBJECT,
        AUXILIARYVERD,
        VERD
    }

    public static string URL_BASE = "http://203.0.113.10";
    public static int CONNECT_TIMEOUT = 30;
    public static TokenRequestJsonData tokenreqest = new TokenRequestJsonData
    {
        grant_type = "api_key",
        client_id = "YOUR_CLIENT_ID",
        client_secret = "YOUR_CLIENT_SECRET",
        api_key = "YOUR_API_KEY",
        scope = "table_read value_read value_write plugin"
    };




    public static IEnumerator AssetLoader(string findFile, string copyFolder)
    {
        // An absolute URI takes the download branch; anything else is read as a local path.
        bool isWebFile = Uri.IsWellFormedUriString(findFile, UriKind.Absolute);
        byte[] bytes = new byte[0];

        // The output name is the part after the last '/', so data/sets/q1.csv is written as q1.csv
        // inside copyFolder.
        var pathParts = findFile.Split("/");
        // copyFolder is not created here, so it has to exist before the write.
        string toPath = QuickQuizFileUtils.GetInternalStrageDirectory() + "/" + copyFolder + "/" + pathParts[pathParts.Length - 1];

        // The coroutine yields no result, so callers learn of success only from the written file:
        // a failed download logs and stops, and a failed local read or write stops without logging
        // the exception.
        if (isWebFile)
        {
            using var request = UnityWebRequest.Get(findFile);
            yield return request.SendWebRequest();

            if (request.result == UnityWebRequest.Result.Success)
            {
                bytes = request.downloadHandler.data;
                File.WriteAllBytes(toPath, bytes);
            }
            else
            {
                Debug.LogError("ERROR");
                yield break;
            }
        }
        else
        {
            try
            {
                Debug.LogError(toPath);
                bytes = File.ReadAllBytes(findFile);
                File.WriteAllBytes(toPath, bytes);
            }
            catch (System.Exception)
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// テキストバッファに対して、指定されたオフセットの前のキャラクタが空白かを判定する.
    /// </summary>
    /// <param name="text">判定するテキストバッファ.</param>
    /// <param name="ofs">オフセットのインデックス.</param>
    /// <returns>指定したオフセットの前のキャラクタが空白のときはtrueを返す.</returns>
    static bool IsPrevCharSpace(string text, int ofs)
    {
        // Guards the first position, where there is no previous character to read.
        if (ofs <= 0)
        {
            return false;
        }
        if (text[ofs - 1] == ' ')
        {
            return true;
        }
        return false;
    }


    public enum TextTypes
    {
        Hiragana,
        Kanji
    }


    /// <summary>
    /// Markup is a kanji run followed by its reading in full-width or ASCII braces. Trace:
    /// 漢字{かんじ}です gives 漢字です for Kanji and かんじです for Hiragana; because kana after a kanji join its
    /// run, 食べ物{たべもの} becomes たべもの in Hiragana mode, replacing the whole run. Null input gives an
    /// empty string.
    /// </summary>
    public static string ExtractText(string srcText, QuickQuizCommon.TextTypes type)
    {

        if (srcText == null)
        {
            return "";
        }
        int ofs = 0;
        TextPickupModes mode = TextPickupModes.Normal;
        string normalText = "";
        string kanjiText = "";
        string furiganaText = "";
        while (ofs < srcText.Length)
        {
            if (IsKanji(srcText[ofs]))
            {// 漢字は拾う.
                // A kanji after the characters that joined an unread kanji run starts a new run;
                // the earlier run is kept as it is.
                if (mode == TextPickupModes.PickupKanji && !IsKanji(kanjiText[kanjiText.Length - 1]))
                {
                    normalText += kanjiText;
                    mode = TextPickupModes.Normal;
                }
                if (mode != TextPickupModes.PickupKanji)
                {
                    mode = TextPickupModes.PickupKanji;
                    // kanjiText is never empty while in PickupKanji mode, which the last-character
                    // check above relies on.
                    kanjiText = "";
                }
                kanjiText += srcText[ofs];
                ofs++;
            }
            else if (srcText[ofs] == FURIGANA_L1 || srcText[ofs] == FURIGANA_L2)
            {// 始めの「｛」を受信.
                // An opening brace with no kanji run before it is copied as an ordinary character.
                if (mode == TextPickupModes.PickupKanji)
                {// 漢字モードにて「｛」を受信した.
                    mode = TextPickupModes.PickupFurigana;  // フリガナモードへ移行する為、フラグON.
                    furiganaText = "";
                    ofs++;
                }
                else
                {
                    normalText += srcText[ofs];
                    ofs++;
                }
            }
            else if (srcText[ofs] == FURIGANA_R1 || srcText[ofs] == FURIGANA_R2)
            {// 間の「｝」を受信.
                if (mode == TextPickupModes.PickupFurigana)
                {// フリガナモードにて「｝」を受信した.
                    mode = TextPickupModes.Normal;
                    // The closing brace replaces the whole kanji run with either the run itself or
                    // its reading, then clears both buffers.
                    normalText += type == TextTypes.Kanji ? kanjiText : furiganaText;
                    kanjiText = "";
                    furiganaText = "";
                    ofs++;
                }
                else
                {
                    // A closing brace outside a reading ends any kanji run unchanged and is copied
                    // itself.
                    if (mode == TextPickupModes.PickupKanji) normalText += kanjiText;
                    mode = TextPickupModes.Normal;
                    normalText += srcText[ofs];
                    ofs++;
                }
            }
            else
            {
                if (mode == TextPickupModes.PickupFurigana)
                {
                    furiganaText += srcText[ofs];
                }
                else if (mode == TextPickupModes.PickupKanji)
                {
                    // Once a kanji run has started, the characters after it are gathered with it
                    // until a brace, another kanji or the end of the text.
                    kanjiText += srcText[ofs];
                }
                else
                {
                    normalText += srcText[ofs];
                }
                ofs++;
            }
        }
        // A kanji run still open at the end is kept, but a reading still open is dropped together
        // with its run, so 漢{かん gives an empty string.
        if (mode == TextPickupModes.PickupKanji)
        {
            normalText += kanjiText;
        }

        return normalText;
    }



    /// <summary>
    /// 指定された文字がひらがなであるかを判定する.
    /// </summary>
    /// <param name="c">判定する文字.</param>
    /// <returns>ひらがなであるときはtrueを返す.</returns>
    /// <remarks>Unicodeで判定する。</remarks>
    public static bool IsHiragana(char c)
    {
        // Accepts the hiragana block plus U+30FC and U+30A0; the voicing marks U+3099–U+309C lie
        // inside this range, so they also pass IsFullwidthKatakana.
        if (c < '\u3041' || '\u309f' < c)
        {
            /*
             * 0x3041 - 0x309f
             * 「ぁ」 - 「ゟ」の範囲のとき,
             * ひらがなであるとする.
             */
            if (c != '\u30fc' && c != '\u30a0')
            {
                /*
                 * プラス「ー」「゠」時も良い.
                 */
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 指定された文字が全角カタカナであるかを判定する.
    /// </summary>
    /// <param name="c">判定する文字.</param>
    /// <returns>全角カタカナであるときはtrueを返す.</returns>
    /// <remarks>Unicodeで判定する。</remarks>
    public static bool IsFullwidthKatakana(char c)
    {
        // Accepts the katakana block, the small katakana extension U+31F0–U+31FF and the voicing
        // marks; U+30A0 passes both this and IsHiragana.
        if (c < '\u30a0' || '\u30ff' < c)
        {
            /*
             * 0x30a0 - 0x30ff
             * 「゠」 - 「ヿ」の範囲のとき,
             * 片仮名の全角であるとする.
             */
            if (c < '\u31f0' || '\u31ff' < c)
            {
                /* 「ㇰ」-「ㇿ」の範囲外のとき */
                if (c < '\u3099' || '\u309c' < c)
                {
                    /* 濁点・半濁点でもないとき */
                    return false;
                }
            }
        }
        return true;
    }


    /// <summary>
    /// 指定された文字が半角カタカナであるかを判定する.
    /// </summary>
    /// <param name="c">判定する文字.</param>
    /// <returns>半角カタカナであるときはtrueを返す.</returns>
    /// <remarks>Unicodeで判定する。</remarks>
    public static bool IsHalfwidthKatakana(char c)
    {
        // Covers half-width katakana from U+FF65 to U+FF9F, the half-width voicing marks included.
        if (c < '\uff65' || '\uff9f' < c)
        {
            /*
             * 0xff65 - 0xff9f
             * 「･」 - 「ﾟ」の範囲のとき,
             * 半角での片仮名であるとする.
             */
            return false;
        }
        return true;
    }


    /// <summary>
    /// 指定された文字が漢字であるかを判定する.
    /// </summary>
    /// <param name="c">判定する文字.</param>
    /// <returns>漢字であるときはtrueを返す.</returns>
    /// <remarks>
    /// Unicodeで判定する。
    /// </remarks>
    public static bool IsKanji(char c)
    {
        // Checks CJK Unified Ideographs up to U+9FCF, CJK Compatibility Ideographs and Extension
        // A; a char holds one UTF-16 unit, so ideographs beyond the basic plane arrive as
        // surrogates and return false.
        if (c < '\u4e00' || '\u9fcf' < c)
        {
            if (c < '\uf900' || '\ufaff' < c)
            {
                if (c < '\u3400' || '\u4dbf' < c)
                {
                    return false;
                }
            }
        }
        return true;
    }



    /// <summary>
    /// 括弧付き文字を括弧部分を含めずに文字列化する.
    /// </summary>
    /// <param name="srcText">括弧を含む文字列.</param>
    /// <returns>括弧部分を含まない文字列を戻す.</returns>
    /// <remarks>
    /// Ａ（エー） Ｂｂ（ビー） --> Ａ Ｂｂ
    /// </remarks>
    public static string GetTextWithoutBracket(string srcText)
    {
        // An unset key reads as "NULL", so only the exact value JAPANESE selects full-width
        // parentheses; every other value strips angle brackets.
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            return GetTextWithoutControlChar(srcText, '（', '）');
        }
        else
        {
            return GetTextWithoutControlChar(srcText, '<', '>');
        }

    }

    /// <summary>
    /// タグを含む文字をタグ部分を含めずに文字列化する.
    /// </summary>
    /// <param name="srcText">タグを含む文字列.</param>
    /// <returns>タグ部分を含まない文字列を戻す.</returns>
    /// <remarks>
    /// Ａ<エー> Ｂｂ<ビー> --> Ａ Ｂｂ
    /// </remarks>
    public static string GetTextWithoutTag(string srcText)
    {
        return GetTextWithoutControlChar(srcText, '<', '>');
    }

    /// <summary>
    /// 制御文字でくくられた部分を除いた文字を戻す.
    /// </summary>
    /// <param name="srcText">制御文字を含む文字列.</param>
    /// <param name="levelUpChar">文字範囲の制御を開始する文字.</param>
    /// <param name="levelDownChar">文字範囲の制御を終了する文字.</param>
    /// <returns>制御文字でくくられた部分を除いた文字列を戻す.</returns>
    public static string GetTextWithoutControlChar(string srcText, char levelUpChar, char levelDownChar)
    {
        string dstText = "";
        int level = 0;
        // Nesting is counted, so A(x(y))B gives AB; the bracket characters themselves are never
        // copied.
        foreach (char ch in srcText)
        {
            if (ch == levelDownChar)
            {// レベルを下げる文字を発見.
                level--;
            }
            else if (ch == levelUpChar)
            {// レベルを上げる文字を発見.
                level++;
            }
            else if (level <= 0)
            {
                dstText += ch;
            }
        }
        return dstText;
    }

    /// <summary>
    /// Full-width and ASCII braces are both accepted as reading delimiters.
    /// </summary>
    public const char FURIGANA_L1 = '｛';
    public const char FURIGANA_L2 = '{';
    public const char FURIGANA_R1 = '｝';
    public const char FURIGANA_R2 = '}';

}
