/*
 * Turns one CSV text into one VerbModel. The first row holds the word id, relation id, sentence
 * pattern and subject limits; the second row is skipped, and each later row becomes a
 * VerbModelVariation. The relation id ties a verb to the objects it takes, the pattern groups
 * verbs by sentence type, and the subject limit lists the subject ids it accepts, with null
 * meaning all. VerbModelGroup collects one model per file.
 */
using System.Collections.Generic;
using System.Linq;
using static ModelCommons;
using SentenceCreatorUtils;


namespace SentenceCreatorModels
{
    public class VerbModel {
        public string wordID { get; private set; }
        public string relationIdName { get; private set; }
        public List<VerbModelVariation> variations { get; private set; }
        public ModelCommons.SentencePatterns sentencePattern { get; private set; }

        /// <summary>
        /// 動詞が指定する主語を承る.
        /// ここに値が入っていない場合には制限をかけません.
        /// </summary>
        public List<int> limitedSubjectIds { get; private set; }

        //***
        private VerbModel() {
            variations = new List<VerbModelVariation>();
            // An empty list here admits no subject in IsValidSubject; CreateModel always replaces
            // it through SetLimitedSubjects with either null or a non-empty list.
            limitedSubjectIds = new List<int>();
        }

        //*******************************************************************
        public void SetWord(string wordIdText) {
            wordID = wordIdText;
        }

        public void SetRelationIdName(string relationIdText) {
            relationIdName = relationIdText;
        }

        /// <summary>
        /// 受ける単語のパターンをセットします.
        /// </summary>
        /// <param name="text"></param>
        public void SetSentencePatternByText(string text) {
            // Matching ignores case, so "SVO", "svo" and "Svo" all give SVO; any other text,
            // including empty, leaves None.
            text = text.ToLower();

            sentencePattern = SentencePatterns.None;

            if (text == "svo") { // 普通の他動詞(目的語を含めた文を作ります)
                sentencePattern = SentencePatterns.SVO;
                return;
            }

            if (text == "svc") { // 不完全自動詞(補語を含めた文を作ります)
                sentencePattern = SentencePatterns.SVC;
                return;
            }

            if (text == "svp") { // 日本語に当てて居ます。完全自動詞(完全動詞同士なので、文を完全にする)
                sentencePattern = SentencePatterns.SVP;
                return;
            }
        }

        public void SetLimitedSubjects(string text) {
            // Null means no limit; it stays null for an empty column or when no part parses as an
            // integer.
            limitedSubjectIds = null;
            if (text.Length > 0) {
                // The first character is dropped before splitting on '/', so "@20/21/22" gives 20,
                // 21 and 22; parts that fail to parse are skipped.
                var splitted = text.Substring(1).Split('/');
                var ids = new List<int>();
                for (int i = 0; i < splitted.Length; i++) {
                    if (int.TryParse(splitted[i], out int r)) {
                        ids.Add(r);
                    }
                }
                if (ids.Count > 0) {
                    limitedSubjectIds = ids;
                }
            }
        }

        public bool IsValidSubject(SubjectModel subjectModel) {
            // Null, set when the column is empty or holds no valid ID, means no limit.
            if (limitedSubjectIds == null) {
                return true; // 登録が無ければ全部true.
            }
            // Membership is checked by subject id only, with a linear search.
            return limitedSubjectIds.IndexOf(subjectModel.id) >= 0;
        }


        public bool ExistCategory(ModelCommons.Categories category) {
            bool ret = false;
            if (variations != null) {
                // True when at least one variation has this category.
                if (variations.FirstOrDefault(v => v.category == category) != null) {
                    ret = true;
                }
            }
            return ret;
        }

        public void AddVariation(VerbModelVariation variation) {
            variations.Add(variation);
        }

        /// <summary>
        /// この文章とペアになっている、英語の文章を返す.
        /// </summary>
        /// <param name="japanese"></param>
        /// <returns></returns>
        public string GetVariationEnglish(string japanese) {
            string ret = "";
            if (variations != null) {
                // There is no break, so when several variations share the Japanese text the last
                // one's word1stPerson wins; no match gives an empty string.
                foreach (var v in variations) {
                    if (v.verbTextJp == japanese) {
                        ret = v.word1stPerson;
                    }
                }
            }
            return ret;
        }

        //*******************************************************************
        public static VerbModel CreateModel(string csvText) {
            int ofs = 0;
            string[] pickStrings;

            var model = new VerbModel();

            // The first row must have at least four columns and a non-empty first column, or the
            // indexing below throws.
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings);
            // The range drops the first character of column 0.
            model.SetWord(pickStrings[0][1..]); // 始めの文字はテーブル外文字の@ = Wが入っている.
            model.SetRelationIdName(pickStrings[1]); // ２番はrelationIdの項目
            model.SetSentencePatternByText(pickStrings[2]); // ３番はSP設計の項目
            model.SetLimitedSubjects(pickStrings[3]); // ４番はLS設計の項目(@20/21/22)

            ModelUtils.DebugLog("verbModel wordID=" + model.wordID + ", relationIdName=" + model.relationIdName);

            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings);

            // 2行目を読み飛ばしたら、あとはリソースが枯れるまで繰り返して、変化リストを返す.
            Categories prevCategory = Categories.C1;
            // lineCount starts at 2 to count the two header rows, so the first variation row is
            // passed as 3.
            int lineCount = 2;
            while (CsvUtils.Get1Line(csvText, ref ofs, out pickStrings)) {
                lineCount++;
                // prevCategory is one variable shared by all rows through ref, so Create can carry
                // a category from one row to the next; null results are dropped.
                VerbModelVariation variation = VerbModelVariation.Create(lineCount, model.wordID, pickStrings, ref prevCategory);
                if (variation != null) {
                    model.AddVariation(variation);
                }
            }

            return model;
        }
    }

    public class VerbModelGroup {
        public List<VerbModel> verbModels;

        //***
        private VerbModelGroup() {
            verbModels = new List<VerbModel>();
        }

        public void AddModel(VerbModel model) {
            verbModels.Add(model);
        }

        //*******************************************************************
        public static VerbModelGroup AddVerbModel(string csvText, VerbModelGroup verbModelGroup = null) {
            // A passed-in group is reused, so SentencePatternManager can gather one verb per file
            // into a single group.
            if (verbModelGroup == null) {
                verbModelGroup = new VerbModelGroup();
            }
            //***
            VerbModel verbModel = VerbModel.CreateModel(csvText);
            if (verbModel != null) {
                verbModelGroup.AddModel(verbModel);
            } else {
                ModelUtils.DebugLogError("AddVerbModel() : 生成失敗.");
            }

            return verbModelGroup;
        }
    }

}
