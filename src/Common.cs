/*
 * Holds shared static settings and text helpers for Japanese word data. ExtractText walks a string
 * once, switching between plain text, a kanji run and a brace-enclosed reading. It relies on
 * IsKanji to tell where runs start, and returns either the kanji form or the reading form of
 * annotated text. GetTextWithoutBracket reads the saved language preference to choose which
 * bracket pair GetTextWithoutControlChar strips. The two classes at the end carry a token request
 * and a login result.
 */
using System;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json.Linq;
using static UnityEngine.UI.Image;

public class Common : MonoBehaviour
{   
    public static string URL_BASE = "http://203.0.113.10";

    public static int CONNECT_TIMEOUT = 30;

    /// <summary>
    /// A single shared request object whose properties can be set, so a change made anywhere is
    /// seen by every later use of it.
    /// </summary>
    public static TokenRequestJsonData tokenreqest = new TokenRequestJsonData
    {
        grant_type = "api_key",
        client_id = "YOUR_CLIENT_ID",
        client_secret = "YOUR_CLIENT_SECRET",
        api_key = "YOUR_API_KEY",
        scope = "table_read value_read value_write plugin",
    };

    public enum WORDTIPY//品詞
    {
        INRERROGATIVE,//疑問詞
        SUBJECT,//主語
        AUXILIARYVERD,//助動詞
        VERD//動詞
    }

    public enum SUBJECTTYPE//主語の人称設定
    {
        FARSTPARSON,//１人称（私）
        THIRDPARSON,//３人称単数（彼）
        EORDMULTIPLE//単数or複数形(私たち)→（私、私たち）
    }
    #region Hiragana and Kanji functions Methods

    /// <summary>
    /// Returns false at or before the start of the text; otherwise it returns true only when the
    /// preceding character is an ASCII space, not a full-width one.
    /// </summary>
    private static bool IsPrevCharSpace(string text, int ofs)
    {
        if (ofs <= 0) { return false; }
        return (text[ofs - 1] == ' ');
    }

    /* ---------------------------------------------------------------
     * CsvUtils 他から流用した関数
     */
    public const char FURIGANA_L1 = '｛';
    public const char FURIGANA_L2 = '{';     //全角・半角
    public const char FURIGANA_R1 = '｝';
    public const char FURIGANA_R2 = '}';
    public enum TextTypes { Hiragana = 0, Kanji = 1 };
    /// <summary>
    /// Tracks where ExtractText is: Normal copies characters out, PickupKanji collects a kanji run,
    /// and PickupFurigana collects the reading inside braces.
    /// </summary>
    private enum TextPickupModes
    {
        Normal = 0,
        PickupKanji = 1,
        PickupFurigana = 2,
        ExtraKakko = 3
    };
    /// <summary>
    /// Returns the text with each brace-annotated kanji run replaced by the kanji (Kanji) or by the
    /// reading (Hiragana), so 漢字{かんじ}です gives かんじです or 漢字です; a null input gives an empty string.
    /// </summary>
    public static string ExtractText(string srcText, TextTypes type)
    {
        if (null == srcText) { return ""; }

        int ofs = 0;
        var mode = TextPickupModes.Normal;
        var noneKakkoText = "";         // ＮORMALテキスト
        var kanjiText = "";             // 漢字テキスト
        var furiganaText = "";          // ふりがなテキスト
        while (ofs < srcText.Length)
        {
            // A kanji after the characters that joined an unread kanji run starts a new run and
            // keeps the earlier one as it is, so only the run directly before an opening brace is
            // paired with its reading.
            if (IsKanji(srcText[ofs]))
            {
                // kanjiText is never empty in PickupKanji mode, because that mode is entered only
                // while a kanji is being appended, so reading its last character stays in range.
                if (mode == TextPickupModes.PickupKanji && !IsKanji(kanjiText[kanjiText.Length - 1]))
                {
                    noneKakkoText += kanjiText;
                    mode = TextPickupModes.Normal;
                }
                if (mode != TextPickupModes.PickupKanji)
                {
                    mode = TextPickupModes.PickupKanji;
                    kanjiText = "";
                }
                kanjiText += srcText[ofs];
                ofs++;
            }
            else if (srcText[ofs] == FURIGANA_L1
                || srcText[ofs] == FURIGANA_L2)
            {
                // An opening brace with no kanji run before it, or one inside a reading, is copied
                // out as a plain character.
                if (mode != TextPickupModes.PickupKanji)
                {
                    noneKakkoText += srcText[ofs];
                    ofs++;
                }
                else
                {
                    mode = TextPickupModes.PickupFurigana;
                    furiganaText = "";             // ここでクリア
                    ofs++;
                }
            }
            else if (srcText[ofs] == FURIGANA_R1
                  || srcText[ofs] == FURIGANA_R2)
            {
                // A closing brace outside a reading is kept literally, after any pending kanji
                // run.
                if (mode != TextPickupModes.PickupFurigana)
                {
                    if (mode == TextPickupModes.PickupKanji) noneKakkoText += kanjiText;
                    mode = TextPickupModes.Normal;
                    noneKakkoText += srcText[ofs];
                    ofs++;
                }
                else
                {
                    mode = TextPickupModes.Normal;
                    // For 漢字{かんじ}, 漢 and 字 build kanjiText, the brace switches the mode, かんじ fills
                    // furiganaText, and here one of the two is written out.
                    noneKakkoText += (type == TextTypes.Kanji) ? kanjiText : furiganaText;
                    kanjiText = "";
                    furiganaText = "";
                    ofs++;
                }
            }
            else
            {
                // Non-kanji characters after a kanji run are appended to that run until a brace or
                // another kanji arrives, so "漢あ{x}" with Hiragana gives "x".
                if (mode == TextPickupModes.PickupFurigana)
                {
                    furiganaText += srcText[ofs];
                }
                else if (mode == TextPickupModes.PickupKanji)
                {
                    kanjiText += srcText[ofs];
                }
                else
                {
                    noneKakkoText += srcText[ofs];
                }

                ofs++;

            }
        }
        if (mode == TextPickupModes.PickupKanji)
        {
            noneKakkoText += kanjiText;
        }
        // Because あなた contains no kanji, the loop copies its braces literally, so あなた{たち} survives
        // to this point: Hiragana drops the braced part and Kanji joins it on.
        if (noneKakkoText.Contains("あなた"))
        {

            if (type == TextTypes.Hiragana)
            {
                return noneKakkoText.Replace("あなた{たち}", "あなた");
            }
            else
            {
                return noneKakkoText.Replace("あなた{たち}", "あなたたち");
            }
        }

        return noneKakkoText;
    }

    public static bool IsHiragana(char c)
    {
        // Covers the Hiragana block from small a to its last code point, plus the long vowel mark
        // and the double hyphen ゠, which IsFullwidthKatakana also accepts.
        if ('ぁ' <= c && c <= 'ゟ' || c == 'ー' || c == '゠')
            return true;
        return false;
    }

    public static bool IsFullwidthKatakana(char c)
    {
        // Accepts the full-width Katakana block, the small Katakana extension block, and the
        // combining and spacing voiced and semi-voiced sound marks.
        if ('゠' <= c && c <= 'ヿ' || 'ㇰ' <= c && c <= 'ㇿ' || '\u3099' <= c && c <= '゜')
            return true;
        return false;
    }

    public static bool IsHalfwidthKatakana(char c)
    {
        if ('･' <= c && c <= 'ﾟ')
            return true;
        return false;
    }

    public static bool IsKanji(char c)
    {
        // Accepts CJK Unified Ideographs up to U+9FCF, Extension A and the Compatibility
        // Ideographs; supplementary-plane ideographs arrive as surrogate pairs, so a single char
        // never matches them.
        if (0x4E00 <= c && c <= 0x9FCF ||
            0x3400 <= c && c <= 0x4DBF ||
            0xF900 <= c && c <= 0xFAFF)
            return true;
        return false;
    }
    #endregion

    //	---------------------------------------------------------------
    // 日本語の場合、注釈文を括弧「（）」の文字列を除去して返す
    // 英語の場合、注釈文を括弧「<>」の文字列を除去して返す
    //	---------------------------------------------------------------
    public static string GetTextWithoutBracket(string srcText)
    {
        // Only the exact saved value JAPANESE selects full-width parentheses; any other value,
        // including a missing key read as NULL, selects angle brackets.
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
            return GetTextWithoutControlChar(srcText, '（', '）');
        else
            return GetTextWithoutControlChar(srcText, '<', '>');
    }

    public static string GetTextWithoutTag(string srcText)
    {
        return GetTextWithoutControlChar(srcText, '<', '>');
    }

    /// <summary>
    /// Drops both bracket characters and everything at depth one or more, counting nesting, so
    /// a(b(c)d)e gives ae; srcText must not be null.
    /// </summary>
    public static string GetTextWithoutControlChar(string srcText, char levelUpChar, char levelDownChar)
    {
        string text = "";
        int level = 0;                    // 括弧のレベル（ネスト含む）
        foreach (var c in srcText)
        {
            if (c == levelDownChar)
            {
                level--;                // レベルＤＯＷＮ（括弧の終了括弧）
            }
            else if (c == levelUpChar)
            {
                level++;                // レベルＵＰ（括弧の開始括弧）
            }
            else
            {                            // それ以外の文字
                // An unmatched closing bracket drives level negative, so a)b(c)d gives abcd: after
                // the stray closer, the next opener only brings level back to zero.
                if (level <= 0)                // レベル０以外は無視
                {
                    text += c;
                }
            }
        }
        return text;
    }

}




    public class TokenRequestJsonData
    {
        public string grant_type { get; set; }
        public string client_id { get; set; }
        public string client_secret { get; set; }
        public string api_key { get; set; }
        public string scope { get; set; }
    }
    public class LoginResponceJsonData
    {
        public string result { get; set; }
        public int APP1 { get; set; }
        public int APP2 { get; set; }
        public int APP3 { get; set; }
        public int APP4 { get; set; }
    }
