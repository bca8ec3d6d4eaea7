/*
 * Parses subject rows from CSV text into SubjectModel instances held by a SubjectModelGroup.
 * AddSubjectModels skips two header lines and passes the first five columns of each row to
 * CreateModel. CreateModel checks the ID and the person code and returns null for a row it
 * rejects. Each model keeps an id, English and Japanese text, a person type used to choose verb
 * forms, and a singular flag. A group can be passed back in so several files fill one list.
 */
using System.Collections.Generic;
using static ModelCommons;
using SentenceCreatorUtils;

namespace SentenceCreatorModels
{
    public class SubjectModel{
        public int id;
        public string textEn;
        public string textJp;
        /// <summary>
        /// Set from column 4 by CreateModel, where only "1" gives true.
        /// </summary>
        public bool isSingleType = true;

        /// <summary>
        /// この値で動詞の活用を切り替える
        /// </summary>
        public ModelCommons.SubjectPersonTypes personType = ModelCommons.SubjectPersonTypes._1stPerson;

        //***
        private SubjectModel(int subjectId, string enText, string jpText, ModelCommons.SubjectPersonTypes type, bool isSingle) {
            id = subjectId;
            textEn = enText;
            textJp = jpText;
            personType = type;
            isSingleType = isSingle;
        }

        /// <summary>
        /// Returns null after a debug log when the ID is below 1 or the person code is not "1", "2"
        /// or "3"; callers skip such rows.
        /// </summary>
        public static SubjectModel CreateModel(int subjectId, string enText, string jpText, string typeText, string subjectTypeText) {

            // 以下はほぼCSVからのパースなので、失敗したら致命的です。
            if (subjectId < 1) {
                ModelUtils.DebugLog("SubjectModel.Create(" + subjectId + ", " + enText + ", " + jpText + ", " + typeText + ") : subjectIdが無効なので生成失敗.");
                return null;
            }

            ModelCommons.SubjectPersonTypes personType = ModelCommons.SubjectPersonTypes.None;
            // "1" maps to _1stPerson, "2" to _3rdPersonSingler and "3" to wordMultiple; the text
            // is not trimmed, so " 1" is rejected.
            if (typeText == "1") {
                personType = ModelCommons.SubjectPersonTypes._1stPerson;
            } else if (typeText == "2") {
                personType = ModelCommons.SubjectPersonTypes._3rdPersonSingler;
            } else if (typeText == "3") {
                personType = ModelCommons.SubjectPersonTypes.wordMultiple;
            }

            bool isSingle = true;
            // Any value other than "1", including an empty column, means plural.
            if (subjectTypeText == "1") {
                isSingle = true;
            } else {
                isSingle = false;
            }

            if (personType == ModelCommons.SubjectPersonTypes.None) {
                ModelUtils.DebugLog("SubjectModel.Create(" + subjectId + ", " + enText + ", " + jpText + ", " + typeText + ", " + subjectTypeText + ") : 不明の人称タイプなので生成失敗.");
                return null;
            }
            return new SubjectModel(subjectId, enText, jpText, personType, isSingle);
        }
    }

    public class SubjectModelGroup {
        public List<SubjectModel> subjectModels;

        //***
        private SubjectModelGroup() {
            subjectModels = new List<SubjectModel>();
        }

        public void AddModel(SubjectModel model) {
            subjectModels.Add(model);
        }

        //*******************************************************************
        public static SubjectModelGroup AddSubjectModels(string csvText, SubjectModelGroup subjectModelGroup = null) {
            if (subjectModelGroup == null) {
                subjectModelGroup = new SubjectModelGroup();
            }
            //***

            int ofs = 0; // 初期化
            string[] pickStrings;

            // CsvUtils.Get1Line で１行ずつ取得して、csv情報からモデルを組み立てている
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings); // 1行目
            // Two header lines are read and discarded before the data rows.
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings); // 2行目.

            while (CsvUtils.Get1Line(csvText, ref ofs, out pickStrings)) {
                // Rows with fewer than five columns, blank lines included, are skipped without a
                // log, and extra columns are ignored.
                if (pickStrings.Length >= 5) {
                    // A non-numeric ID leaves subjectId at 0, which CreateModel rejects.
                    int.TryParse(pickStrings[0], out int subjectId);
                    var enText = pickStrings[1];
                    var jpText = pickStrings[2];
                    var typeText = pickStrings[3];
                    var subjectTypeText = pickStrings[4];
                    var subjectModel = SubjectModel.CreateModel(subjectId, enText, jpText, typeText, subjectTypeText);
                    if (subjectModel != null) {
                        subjectModelGroup.AddModel(subjectModel);
                    }
                }
            }

            return subjectModelGroup;
        }
    }
}
