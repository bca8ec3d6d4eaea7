/*
 * Builds one verb variation from a row of text cells; the private constructor leaves Create as the
 * only way to get an instance, and Create returns null when the row is rejected. Create checks the
 * cell count and the third-person and plural columns, trims every cell, and lets column 0 replace
 * the caller's running category. It then joins the English follow-on columns with spaces, reads
 * complement markers from column 8 and concatenates the Japanese verb columns.
 */
using System.Collections.Generic;
using UnityEngine;
using static ModelCommons;

namespace SentenceCreatorModels
{
    public class VerbModelVariation
    {
        //変化1&2したあとの
        public string word1stPerson;
        public string word3rdPersonSingler;
        public string wordMultiple;
        public string nextTextEn;
        public string complementTextEn;
        public ComplementFlags complementFlag;
        public string complementTextJp;

        public string verbTextJp;
        /// <summary>
        /// Returns verbTextJp unchanged, except that a null verbTextJp comes back as an empty
        /// string through the concatenation.
        /// </summary>
        public string verbTextJpAddComplement => "" + verbTextJp;


        /// <summary>
        /// Starts as C1; only Create assigns it, from the category it settled on.
        /// </summary>
        public ModelCommons.Categories category { get; private set; } = ModelCommons.Categories.C1;

        private VerbModelVariation()
        {

        }
        /// <summary>
        /// line and wordID appear only in the warning text. defaultCategory is passed by ref, so a
        /// category set by one row stays in the caller's variable, and later rows with an empty
        /// column 0 inherit it.
        /// </summary>
        public static VerbModelVariation Create(int line, string wordID, string[] texts, ref ModelCommons.Categories defaultCategory)
        {

            // Cells 0 to 12 are read without further length checks below; only cell 13 is
            // optional.
            if (texts.Length < 13)
            {
                SentenceCreatorUtils.ModelUtils.DebugLogError("VerbModelVariation.Create() : テキストの配列サイズが13未満なので生成失敗.");
                return null;
            }

            List<string> missingElements = new List<string>();
            // Both required columns are collected first, so one warning names every empty column.
            // Column 1 is not checked here.
            if (string.IsNullOrWhiteSpace(texts[2])) missingElements.Add("主語３人称単数");//人称３人称単数ないと困るよ
            if (string.IsNullOrWhiteSpace(texts[3])) missingElements.Add("主語複数");
            if (missingElements.Count > 0)
            {
                SentenceCreatorUtils.ModelUtils.DebugLogWarning($"VerbModelVariation.Create({line},{wordID}) : {string.Join(',', missingElements)}のカラムが空なので無効なバリエーション.");
                return null;
            }
            // Trimming runs after the emptiness checks, which count a cell holding only spaces as
            // empty. A null cell would throw here.
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = texts[i].Trim();
            }

            // 品詞は事前に設定してあった値に上書きされる仕様。
            if (!string.IsNullOrEmpty(texts[0]))
            {
                // The comparison is exact and case-sensitive on the trimmed cell. A non-empty
                // value that matches none of C1 to C7 leaves defaultCategory as it was, with no
                // warning.
                if (texts[0] == ModelCommons.Categories.C1.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C1;
                }
                if (texts[0] == ModelCommons.Categories.C2.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C2;
                }
                if (texts[0] == ModelCommons.Categories.C3.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C3;
                }
                if (texts[0] == ModelCommons.Categories.C4.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C4;
                }
                if (texts[0] == ModelCommons.Categories.C5.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C5;
                }
                if (texts[0] == ModelCommons.Categories.C6.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C6;
                }
                if (texts[0] == ModelCommons.Categories.C7.ToShowString())
                {
                    defaultCategory = ModelCommons.Categories.C7;
                }
            }
            // Non-empty cells 4–6 are joined by single spaces and empty ones are skipped, so "",
            // "up", "to" gives "up to".
            string nextTextEn = "";
            if (texts[4].Length > 0)
            {
                nextTextEn += texts[4];
            }
            if (texts[5].Length > 0)
            {
                nextTextEn += (nextTextEn.Length > 0 ? " " : "") + texts[5];
            }
            if (texts[6].Length > 0)
            {
                nextTextEn += (nextTextEn.Length > 0 ? " " : "") + texts[6];
            }

            ComplementFlags complementFlag = ModelCommons.ComplementFlags.None;
            // Only the markers in column 8 matter, and its text is not stored. A cell holding both
            // '*' and '<' sets both flags.
            if (texts[8].IndexOf('*') >= 0)
            {
                complementFlag |= ModelCommons.ComplementFlags.AfterBe;
            }
            if (texts[8].IndexOf('<') >= 0)
            {
                complementFlag |= ModelCommons.ComplementFlags.BeforeJpPhrase;
            }
            // Cells 10–13 are joined with no separator, unlike the English columns.
            string verbTextJp = "";
            verbTextJp += texts[10];
            verbTextJp += texts[11];
            verbTextJp += texts[12];
            if (texts.Length > 13)
            {
                verbTextJp += texts[13];
            }

            return new VerbModelVariation()
            {
                category = defaultCategory,
                word1stPerson = texts[1],//should be not null.
                word3rdPersonSingler = texts[2],//should be not null.
                wordMultiple = texts[3],//should be not null.
                nextTextEn = nextTextEn,
                complementTextEn = texts[7],//can be empty.
                complementFlag = complementFlag,
                complementTextJp = texts[9],
                verbTextJp = verbTextJp
            };
        }
    }
}
