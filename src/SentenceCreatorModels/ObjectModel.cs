/*
 * Builds the object word list from CSV text. AddObjectModels skips three header lines and turns
 * each row of at least eight columns into an ObjectModel through CreateModel. It appends each
 * model to an ObjectModelGroup, which may already hold rows from earlier files. Each model keeps a
 * singular and a plural English text, a Japanese text, a relation id and a word type. The relation
 * id links objects to verbs: a model returns its English text only when asked with its own
 * relation id, singular or plural by flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SentenceCreatorUtils;
using static ModelCommons;

namespace SentenceCreatorModels
{
    public class ObjectModel {
        /// <summary>
        /// Singular English text, made by AddObjectModels from columns 0 and 1 of the row; textEn2
        /// holds the plural, made from columns 2 and 3.
        /// </summary>
        public string textEn1;
        public string textEn2;
        public string textJp;
        /// <summary>
        /// Key matched against a verb's relationIdName to decide which objects a verb can take; a
        /// model built by CreateModel never has it empty.
        /// </summary>
        public string relationIdName;
        public WordTypes wordType;

        //*******************************************************************
        private ObjectModel(string enText1, string enText2, string jpText, string relationIdText, WordTypes type) {
            textEn1 = enText1;
            textEn2 = enText2;
            textJp = jpText;
            relationIdName = relationIdText;
            wordType = type;
        }

        /// <summary>
        /// (指定のパターンを持っていたら真を返します)
        /// </summary>
        /// <param name="relationIdText"></param>
        /// <returns></returns>
        public bool HaveRelationIdName(string relationIdText) {
            return relationIdText == relationIdName;
        }

        /// <summary>
        /// True when relationIdName equals any entry, and false for an empty array; the comparison
        /// is exact string equality, so case and spacing must match.
        /// </summary>
        public bool HaveRelationIdName(string[] relationIdTexts) {
            foreach (string t in relationIdTexts) {
                if (t == relationIdName) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// このオブジェクトのrelationIdが合致したら、isSingleで単数系か複数系かを切り替えて
        /// 単語をenTextで返します.
        /// </summary>
        /// <param name="relationIdText"></param>
        /// <param name="isSingle"></param>
        /// <returns></returns>
        public string GetTextEnByRelationId(string relationIdText, bool isSingle) {
            // Returns null, not an empty string, when the relation id does not match, so callers
            // can tell a different object from an empty word.
            string t = null;
            if (relationIdText == relationIdName) {
                t = isSingle ? textEn1 : textEn2;
            }
            return t;
        }

        public static ObjectModel CreateModel(ObjectModelGroup group, string enText1, string enText2, string jpText, string relationIdText, string typeText) {
            // A row without a relation id cannot be linked to any verb, so it is rejected, and
            // AddObjectModels drops the null.
            if (string.IsNullOrEmpty(relationIdText)) {
                ModelUtils.DebugLog("ObjectModel.Create(" + enText1 + ", " + enText2 + ", " + jpText + ", " + relationIdText + ") : 不明の関係IDなので生成失敗.");
                return null;
            }

            WordTypes wordType = WordTypes.Unknown;
            // The test ignores case: an 'a' or 'A' anywhere in the type column, e.g. "a" or "Adj",
            // marks an adjective, and everything else stays Unknown.
            if (typeText.ToUpper().IndexOf('A') >= 0) {
                wordType = WordTypes.Adjective;
            }

            return new ObjectModel(enText1, enText2, jpText, relationIdText, wordType);
        }

    }

    public class ObjectModelGroup {
        public List<ObjectModel> objectModels;

        //***
        private ObjectModelGroup() {
            objectModels = new List<ObjectModel>();
        }

        public void AddModel(ObjectModel model) {
            objectModels.Add(model);
        }

        public ObjectModel GetModelByJpText(string jpText) {
            // Returns the first model with this Japanese text, or null; a duplicate loaded later
            // is never found here.
            return objectModels.FirstOrDefault(m => m.textJp == jpText);
        }

        //*******************************************************************
        public static ObjectModelGroup AddObjectModels(string csvText, ObjectModelGroup objectModelGroup = null) {

            // Passing in the group from an earlier call appends to it, which lets several CSV
            // files fill one group.
            if (objectModelGroup == null) {
                objectModelGroup = new ObjectModelGroup();
            }
            //***

            int ofs = 0;
            string[] pickStrings;

            // 先頭の3行を読み飛ばす.
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings);
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings);
            CsvUtils.Get1Line(csvText, ref ofs, out pickStrings);

            while (CsvUtils.Get1Line(csvText, ref ofs, out pickStrings)) {
                // A blank line parses as one empty column, so it is skipped here as well.
                if (pickStrings.Length < 8) {
                    ModelUtils.DebugLog("ObjectModelGroup.AddObjectModels() : カラム数が８つでない (text.Length=" + pickStrings.Length.ToString() + ")");
                    continue;
                }
                //***
                // リストの内容を全てトリムする.
                for (int i = 0; i < pickStrings.Length; i++) {
                    pickStrings[i] = pickStrings[i].Trim();
                }

                var singularTexts = new string[] { pickStrings[0], pickStrings[1] };
                var pluralTexts = new string[] { pickStrings[2], pickStrings[3] };

                // Example: columns "big" and "apple" give "big apple"; "apple" with an empty
                // second column gives "apple ", which Trim turns into "apple".
                var singularText = string.Join(' ', singularTexts);
                singularText = singularText.Trim();
                var pluralText = string.Join(' ', pluralTexts);
                pluralText = pluralText.Trim();

                var jpText = pickStrings[4]; // 青
                // Column 5 is not read.
                var relationIdText = pickStrings[6]; // (null)
                var typeText = pickStrings[7]; // a
                var objectModel = ObjectModel.CreateModel(objectModelGroup, singularText, pluralText, jpText, relationIdText, typeText);
                if (objectModel != null) {
                    objectModelGroup.AddModel(objectModel);
                }
            }

            return objectModelGroup;
        }

    }
}
