using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.Networking;
using System.Net.Sockets;
using System;
using System.Linq;
using System.Text;
using UnityEngine.Profiling;

public class SuperQuickCommon : MonoBehaviour
{
    public static string URL_BASE = "http://203.0.113.10";
    public static int CONNECT_TIMEOUT = 30;

    /// <summary>
    /// Copies an asset from a URL or local path into the internal storage folder named by type,
    /// keeping the last path segment as the file name.
    /// </summary>
    public static IEnumerator AssetLoader(string findFile,string copyFolder)
    {
        bool isUrl = Uri.IsWellFormedUriString(findFile, UriKind.Absolute);
        byte[] findByte = new byte[] { };
        // Splitting on '/' only, so a Windows path with backslashes keeps its whole text as the
        // file name.
        string[] path = findFile.Split("/");
        string toPath = (SuperQuickFileUtils.GetInternalStrageDirectory() +"/" + copyFolder + "/" + path[path.Length - 1]);
        // On a failed request nothing is written and the coroutine just ends; callers get no error
        // value.
        if (isUrl)
        {
            using UnityWebRequest request = UnityWebRequest.Get(findFile);
            //リクエストを送信
            yield return request.SendWebRequest();
            //通信できているかチェック
            if (request.result == UnityWebRequest.Result.Success)
            {
                findByte = request.downloadHandler.data;
                File.WriteAllBytes(toPath, findByte);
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
                findByte = System.IO.File.ReadAllBytes(findFile);
                File.WriteAllBytes(toPath, findByte);
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                yield break;
            }

        }
        yield break;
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
        HYOUZYUN,KEIGO
    }
    public static TokenRequestJsonData tokenreqest = new TokenRequestJsonData
    {
        grant_type = "api_key"
        , client_id = "YOUR_CLIENT_ID"
        , client_secret = "YOUR_CLIENT_SECRET"
        , api_key = "YOUR_API_KEY"
        , scope = "table_read value_read value_write plugin"
    };
    // Furigana characters.
    public const char FURIGANA_L1 = '｛';
    public const char FURIGANA_L2 = '{';
    public const char FURIGANA_R1 = '｝';
    public const char FURIGANA_R2 = '}';


    public enum Types
    {
        EnSubject,
        JpSubject,
        EnObject,
        JpObject
    }

    public enum TextTypes
    {
        Hiragana,
        Kanji
    }

    private enum TextPickupModes
    {
        Normal,

        // A mode that extracts kanji.
        // ("東西南北" -> "東西南北")
        PickupKanji,

        // A mode that extracts furigana.
        // ("{東西南北|とうざいなんぼく}" -> "とうざいなんぼく")
        PickupFurigana,

        // Additional braces.
        // (Like "{東西南北|とう{ざい}なんぼく}".)
        ExtraKakko
    }
    public enum SUBJECTTYPE
    {
        FARSTPARSON,
        THIRDPARSON,
        EORDMULTIPLE
    }
    public enum WORDTIPY
    {
        INRERROGATIVE,
        SUBJECT,
        AUXILIARYVERD,
        VERD
    }
    /// <summary>
    /// Determines whether the character before the reference index is a space.
    /// </summary>
    /// <param name="text"> A text </param>
    /// <param name="ofs"> An index </param>
    /// <returns>
    ///   <para>true - Correspond to a space.</para>
    ///   <para>false - Not corresponds to a space.</para>
    /// </returns>
    private static bool IsPrevCharSpace(string text, int ofs)
    {
        if (ofs > 0)
        {
            return (text[ofs - 1] == ' ');
        }
        else
        {
            return false;
        }
    }


    /// <summary>
    /// Extracts the specified character type from the ruby string.
    /// </summary>
    /// <param name="srcText"> A ruby string of attention </param>
    /// <param name="type"> A character type to extract </param>
    /// <returns> Character string </returns>
    public static string ExtractText(string srcText, TextTypes type)
    {
        //Return if it is an empty string.
        if (srcText == null) return "";

        string logg = "ExtractText(" + srcText + ", " + type.ToString() + ") : ";

        int i = 0;
        TextPickupModes mode = TextPickupModes.Normal;
        string retStr = "";
        string kanjiWord = "";
        string furiganaWord = "";

        while (i + 1 <= srcText.Length)
        {
            if (IsKanji(srcText[i]))
            {
                //A kanji after the characters that joined an unread kanji word starts a new word
                if (mode == TextPickupModes.PickupKanji && !IsKanji(kanjiWord[kanjiWord.Length - 1]))
                {
                    retStr += kanjiWord;
                    mode = TextPickupModes.Normal;
                }
                //Start kanji retrieval
                if (mode != TextPickupModes.PickupKanji)
                {
                    mode = TextPickupModes.PickupKanji;
                    kanjiWord = "";
                }
                kanjiWord += srcText[i];
                ++i;
            }
            else if (srcText[i] == SuperQuickCommon.FURIGANA_L1 || srcText[i] == SuperQuickCommon.FURIGANA_L2)
            {
                if (mode != TextPickupModes.PickupKanji)
                {
                    //If a fullwidth symbol occurs other than within kanji mode, add it.
                    retStr += srcText[i];
                    ++i;
                }
                else
                {
                    // Extract furigana when you see a fullwidth symbol in Kanji Pickup mode
                    mode = TextPickupModes.PickupFurigana;
                    furiganaWord = "";
                    ++i;
                }
            }
            else if (srcText[i] == SuperQuickCommon.FURIGANA_R1 || srcText[i] == SuperQuickCommon.FURIGANA_R2)
            {
                /* On a closing brace, end the furigana extraction
                 * and return to Normal mode. */
                if (mode != TextPickupModes.PickupFurigana)
                {
                    if (mode == TextPickupModes.PickupKanji) retStr += kanjiWord;
                    mode = TextPickupModes.Normal;
                    retStr += srcText[i];
                    ++i;
                }
                else
                {
                    mode = TextPickupModes.Normal;
                    if (type == TextTypes.Kanji)
                    {
                        retStr += kanjiWord;
                    }
                    else
                    {

                        retStr += furiganaWord;
                    }
                    kanjiWord = "";
                    furiganaWord = "";
                    ++i;
                }
            }
            else
            {
                //Accumulation in each mode
                if (mode == TextPickupModes.PickupFurigana)
                {
                    furiganaWord += srcText[i];
                }
                else if (mode == TextPickupModes.PickupKanji)
                {
                    kanjiWord += srcText[i];
                }
                else
                {
                    retStr += srcText[i];
                }
                ++i;
            }
        }
        //Return the extracted characters.
        if (mode == TextPickupModes.PickupKanji)
        {
            retStr += kanjiWord;
        }
        return retStr;
    }

    /// <summary>
    /// Determine if it is Hiragana
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsHiragana(char c)
    {
        //Normal
        if ((12353 <= c && c <= 12447) ||
        //Repeat
        c == 12540 ||
        //Half-Width
        c == 12448)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Determining Full-Width Katakana
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsFullwidthKatakana(char c)
    {
        //Normal
        if ((12448 <= c && c <= 12543) ||
        //Old in Extended Block
        (12784 <= c && c <= 12799) ||
        //Combining
        (12441 <= c && c <= 12444))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Halfwidth Katakana Decision
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsHalfwidthKatakana(char c)
    {
        // U+FF65 to U+FF9F, the halfwidth katakana forms.
        if (65381 <= c && c <= 65439)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Kanji Decision
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsKanji(char c)
    {
        //Basic Kanji
        if ((19968 <= c && c <= 40911) ||
        //Extension A
        (13312 <= c && c <= 19903) ||
        //Extended/Miscellaneous
        (63744 <= c && c <= 64255))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the input string, excluding parentheses.
    /// </summary>
    /// <param name="srcText"> Input string </param>
    /// <returns> Character string </returns>
    public static string GetTextWithoutBracket(string srcText)
    {
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            return GetTextWithoutControlChar(srcText, '（', '）');
        }
        return GetTextWithoutControlChar(srcText, '<', '>');

    }

    /// <summary>
    /// Returns the input string, excluding tag constructs.
    /// </summary>
    /// <param name="srcText"> Input string </param>
    /// <returns> Character string </returns>
    public static string GetTextWithoutTag(string srcText)
    {
        return GetTextWithoutControlChar(srcText, '<', '>');
    }

    /// <summary>
    /// Reference
    /// </summary>
    /// <param name="srcText"> Input string </param>
    /// <param name="levelUpChar"> Character to indent </param>
    /// <param name="levelDownChar"> Characters to make level down </param>
    /// <returns> Character string </returns>
    public static string GetTextWithoutControlChar(string srcText, char levelUpChar, char levelDownChar)
    {
        string modText = "";
        int curClock = 0;
        foreach (char c in srcText)
        {
            if (c == levelDownChar)
            {

                // Decrease the nest by 1
                curClock--;
            }
            else if (c == levelUpChar)
            {
                //Increase nest by 1
                curClock++;
            }
            else if (curClock <= 0)
            {
                // Write only the outermost round brackets
                modText += c;
            }
        }
        return modText;
    }
}
