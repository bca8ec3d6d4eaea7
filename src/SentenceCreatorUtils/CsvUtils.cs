/*
 * Text helpers for the CSV data. Get1Line is a cursor-based reader: each call parses one logical
 * row from ofs, including quoted fields that hold commas, quotes or newlines, and moves ofs to the
 * next row. Callers loop until it returns false. ExtractText removes reading annotations written
 * in braces after kanji and returns either the kanji or the reading. The remaining methods
 * classify Japanese characters by code range or remove bracketed spans.
 */
using System.Collections.Generic;

namespace SentenceCreatorUtils
{
    public static class CsvUtils {
        /// <summary>
        /// Full-width and ASCII braces both mark a reading in ExtractText, and the two kinds can be
        /// mixed in one pair.
        /// </summary>
        public const char FURIGANA_L1 = '｛';
        public const char FURIGANA_L2 = '{';
        public const char FURIGANA_R1 = '｝';
        public const char FURIGANA_R2 = '}';

        /// <summary>
        /// CSV形式の文字列を１行カット出しする.
        /// 注：ファイル文字列の中には、「”",」とこの様に改行を含んだデータも入っている。
        /// </summary>
        public static bool Get1Line(string text, ref int ofs, out string[] pickStrings) {
            // The early return gives an empty array, so callers never see null.
            pickStrings = new string[0];
            // Returns false without moving ofs once the whole text is consumed, which ends the
            // callers' while loops.
            if (ofs >= text.Length) {
                return false;
            }

            //***
            PickupStates pickupState = PickupStates.Outside;
            List<string> ret = new List<string>();
            string tmp = "";
            while (ofs < text.Length) {
                char c = text[ofs];
                // Outside quotes, a newline ends the row and ofs moves past it, so the next call
                // starts on the next line. An empty last column before the newline is kept:
                // "a,b,\n" gives a, b and an empty string.
                if (c == '\n') {
                    // "外にで改行が来たら終了.
                    if (pickupState == PickupStates.Outside) {
                        ret.Add(tmp);
                        tmp = "";
                        ofs++;
                        break;

                    } else {
                        // "内なら文字列として連結する.
                        tmp += c.ToString();
                        ofs++;
                    }

                } else if (c == '\r') {
                    // 改行直前の、キャリッジリターンはテキストに入れないので飛ばす.
                    // ただし"内なら文字列として結果に突っ込む。
                    if (pickupState == PickupStates.Inside) {
                        tmp += c.ToString();
                    }

                    ofs++;

                } else if (c == '"') {
                    // "なら内外判定を更新して次へ. "内の "" は " １文字.
                    if (pickupState == PickupStates.Inside && ofs + 1 < text.Length && text[ofs + 1] == '"') {
                        tmp += c.ToString();
                        ofs++;
                    } else {
                        pickupState = pickupState == PickupStates.Inside ? PickupStates.Outside : PickupStates.Inside;
                    }
                    ofs++;
                } else if (c == ',') {
                    // コンマはカラム区切りなのでカラムを確定してリストに保存.
                    // (ただし | "内| だとカラムの区切りではないので文字列に連結)
                    if (pickupState == PickupStates.Inside) {
                        tmp += c.ToString();
                    } else {
                        // Outside quotes each comma closes the current column, even an empty one,
                        // so "a,,b" gives a, an empty string and b.
                        ret.Add(tmp);
                        tmp = "";
                    }
                    ofs++;
                } else {
                    tmp += c.ToString();
                    ofs++;
                }

            }
            // At the end of text with no final newline, an empty last column is not added, so
            // "a,b," gives only a and b.
            if (tmp.Length > 0) {
                ret.Add(tmp);
            }

            pickStrings = ret.ToArray();
            // False only when the text ended and nothing was collected, e.g. text ending in a lone
            // "\r"; a last line without a newline still returns true with its columns.
            return pickStrings.Length == 0 && ofs >= text.Length ? false : true;
        }

        /// <summary>
        /// 指定文字の直前の文字をみて「半角スペース」かどうかを判定する.
        /// (真…半角スペース。偽…半角スペースではない)
        /// </summary>
        private static bool IsPrevCharSpace(string text, int ofs) {
            // Only the half-width ' ' counts; a full-width space or a tab gives false.
            if (ofs <= 0) {
                return false;
            }

            if (text[ofs - 1] != ' ') {
                return false;
            }

            return true;
        }


        public enum TextTypes { Hiragana, Kanji }

        // 漢字とカナを抽出させます.
        // タスク① 入力文字列の内、漢字以外はそのままにする
        // タスク② 入力文字列内の{}を削る.|-> そして外括弧の前の漢字はそのままで、
        // ｛｝で囲まれた内側の文字列(ひらがな部分)だけを返す。
        private enum TextPickupModes { Normal, PickupKanji, PickupFurigana, ExtraKakko }
        private enum PickupStates { Outside, Inside }

        /// <summary>
        /// Walks the text once as a state machine. A kanji run (kanji plus any non-kanji that
        /// follow it) is held in kanjiText until a left brace. The brace content goes to
        /// furiganaText, and the right brace emits either the run or the reading. Example:
        /// "本を読{よ}む" gives "本をよむ" for Hiragana and "本を読む" for Kanji.
        /// </summary>
        public static string ExtractText(string srcText, TextTypes type) {
            // Null gives an empty string.
            if (srcText == null) {
                return "";
            }

            string debugHeader = "ExtractText(" + srcText + ", " + type.ToString() + ") : "; // デバッグ用.

            int ofs = 0;
            TextPickupModes textPickupMode = TextPickupModes.Normal;
            var noneKakkoText = "";
            var kanjiText = "";
            var furiganaText = "";
            while (ofs < srcText.Length) {
                if (IsKanji(srcText[ofs])) { // 漢字を見つけたらあれこれ切り替え続ける.
                    // A kanji after the kana that joined an unread kanji run starts a new run; the
                    // earlier run is kept as it is.
                    if (textPickupMode == TextPickupModes.PickupKanji && !IsKanji(kanjiText[kanjiText.Length - 1])) {
                        noneKakkoText += kanjiText;
                        textPickupMode = TextPickupModes.Normal;
                    }
                    if (textPickupMode != TextPickupModes.PickupKanji) {
                        textPickupMode = TextPickupModes.PickupKanji;
                        kanjiText = "";
                    }
                    kanjiText += srcText[ofs];
                    ofs++;
                    continue;

                } else if (srcText[ofs] == FURIGANA_L1 || srcText[ofs] == FURIGANA_L2) {
                    // A left brace not directly after a kanji run is copied as text, and its right
                    // brace is then copied too, so "あ{い}" comes back unchanged.
                    if (textPickupMode != TextPickupModes.PickupKanji) {
                        // 直前が漢字だった場合だけ読みを採用します。それ以外は通常文字として扱います。
                        ModelUtils.DebugLogWarning(debugHeader + ofs + "文字目の左括弧の手前が漢字ではない → 通常文字として扱う");
                        noneKakkoText += srcText[ofs];
                        ofs++;
                    } else {
                        if (textPickupMode == TextPickupModes.PickupFurigana) { // FURIGANAが立っているのに見つけた場合はエラー.
                            ModelUtils.DebugLogError(debugHeader + ofs + "文字目の左括弧があるが続けての左括弧は禁止.");
                        }
                        textPickupMode = TextPickupModes.PickupFurigana;
                        furiganaText = "";
                        ofs++;
                    }
                    continue;

                } else if (srcText[ofs] == FURIGANA_R1 || srcText[ofs] == FURIGANA_R2) {
                    // A closing bracket with no open reading is copied through as text, after any
                    // pending kanji run.
                    if (textPickupMode != TextPickupModes.PickupFurigana) {
                        ModelUtils.DebugLogWarning(debugHeader + ofs + "文字目の右括弧に対応する左括弧が無い → 通常文字として扱う");
                        if (textPickupMode == TextPickupModes.PickupKanji) noneKakkoText += kanjiText;
                        textPickupMode = TextPickupModes.Normal;
                        noneKakkoText += srcText[ofs];
                        ofs++;
                    } else {
                        textPickupMode = TextPickupModes.Normal;
                        // Only the selected half is emitted and the other is discarded, so
                        // "食べ{たべ}" gives "たべ" or "食べ".
                        noneKakkoText += type == TextTypes.Kanji ? kanjiText : furiganaText;
                        kanjiText = "";
                        furiganaText = "";
                        ofs++;
                    }
                    continue;

                } else {
                    // Non-kanji characters straight after a kanji run join that run, so in
                    // "食べ{たべ}" the whole "食べ" is swapped for its reading; a later kanji starts
                    // a new run.
                    if (textPickupMode == TextPickupModes.PickupFurigana) { // 【｛】の中にいるなら
                        furiganaText += srcText[ofs];
                    } else if (textPickupMode == TextPickupModes.PickupKanji) { // 漢字に続く文字も漢字側に連結する.
                        kanjiText += srcText[ofs];

                    } else {
                        noneKakkoText += srcText[ofs];
                    }
                    ofs++;
                }
            }
            // A trailing kanji run with no reading is kept as written. If a reading is still open
            // at the end, neither the run nor the reading is added, and only an error is logged.
            if (textPickupMode == TextPickupModes.PickupKanji) { // 漢字で終わった場合は全部返す
                noneKakkoText += kanjiText;

            } else if (textPickupMode == TextPickupModes.PickupFurigana) { // 右括弧が最後に足りない状態
                ModelUtils.DebugLogError("ExtractText(" + srcText + ", " + type.ToString() + ") : 右括弧が足りない.");
            }
            return noneKakkoText;
        }

        /// <summary>
        /// Overlaps with IsFullwidthKatakana: 0x30A0, 0x30FC and 0x3099 to 0x309C pass both checks.
        /// </summary>
        public static bool IsHiragana(char c) {
            return (0x3041 <= c && c <= 0x309F) // ひらがな             https://ja.wikipedia.org/wiki/%E3%81%B2%E3%82%89%E3%81%8C%E3%81%AA
                    || (c == 0x30FC) // 長音符 「ー」                    
                    || (c == 0x30A0);
        }

        public static bool IsFullwidthKatakana(char c) {
            return (0x30A0 <= c && c <= 0x30FF) // 全角カタカナ           https://ja.wikipedia.org/wiki/%E3%82%AB%E3%82%BF%E3%82%AB%E3%83%8A
                    || (0x31F0 <= c && c <= 0x31FF) // カタカナ拡張
                    || (0x3099 <= c && c <= 0x309C);// 濁点・半濁点
        }

        public static bool IsHalfwidthKatakana(char c) {
            return (0xFF65 <= c && c <= 0xFF9F);
        }

        /// <summary>
        /// Only these three ranges count; ExtractText uses this to start and extend kanji runs.
        /// </summary>
        public static bool IsKanji(char c) {
            return (0x4E00 <= c && c <= 0x9FCF) // 日本語漢字(CJK統合漢字)       https://ja.wikipedia.org/wiki/CJK%E7%B5%B1%E5%90%88%E6%BC%A2%E5%AD%97
                    || (0xF900 <= c && c <= 0xFAFF) // 日本語漢字(互換漢字)
                    || (0x3400 <= c && c <= 0x4DBF);// 日本語漢字(CJK統合漢字拡張A)
        }

        public static string GetTextWithoutBracket(string srcText) {
            var language = UnityEngine.PlayerPrefs.GetString("LANGAGE", "NULL");
            // Any language value other than "JAPANESE", including the unset default "NULL", strips
            // angle-bracket tags instead of full-width parentheses.
            if (language == "JAPANESE") {
                return GetTextWithoutControlChar(srcText, '（', '）');
            
            } else {
                return GetTextWithoutControlChar(srcText, '<', '>');
            }
        }

        public static string GetTextWithoutTag(string srcText) {
            return GetTextWithoutControlChar(srcText, '<', '>');
        }

        /// <summary>
        /// Tracks nesting depth: characters are kept only at depth 0 or below, and the bracket
        /// characters are always dropped. With '(' and ')', "a(b(c)d)e" gives "ae". A stray closer
        /// lowers the depth, so "a)b(c" gives "abc".
        /// </summary>
        public static string GetTextWithoutControlChar(string srcText, char levelUpChar, char levelDownChar) {
            string tmpStr = "";
            int level = 0;
            foreach(char c in srcText) {
                if(c == levelDownChar) {
                    level--;
                } else if(c == levelUpChar) {
                    level++;
                } else if(level <= 0) {
                    tmpStr += c.ToString();
                }
            }

            return tmpStr;
        }

    }
}
