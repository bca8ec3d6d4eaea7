/*
 * Loads the subject, verb and object CSV data and answers queries over the result. StartLoadDatas
 * picks the Stg or Prod folders from a saved login preference and reads every .csv file in the
 * three folders into dictionaries. CreateModelFromCsv then parses those into the three model
 * groups and sets isLoaded. The query methods read the groups directly, so they need a finished
 * load. Verbs drive the filters: a sentence pattern selects verbs, and those verbs then select the
 * subjects they allow and the objects whose relation id they share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using SentenceCreatorUtils;

namespace SentenceCreatorModels
{
    public class SentencePatternManager {
        /// <summary>
        /// Raw file text keyed by full file path, filled by FileUtils.LoadTextFiles and read only
        /// by CreateModelFromCsv.
        /// </summary>
        private Dictionary<string, string> subjectsDic;
        private Dictionary<string, string> verbsDic;
        private Dictionary<string, string> objectsDic;

        public SubjectModelGroup subjectModelGroup { get; private set; }
        public VerbModelGroup verbModelGroup { get; private set; }
        public ObjectModelGroup objectModelGroup { get; private set; }

        private string csvRootPath;
        private int loadingCount;

        //*******************************************************************
        public SentencePatternManager(string rootPath) {
            csvRootPath = rootPath;
        }

        /// <summary>
        /// False while StartLoadDatas runs and true once all three groups are built; everything
        /// runs synchronously, so it is already true when StartLoadDatas returns.
        /// </summary>
        public bool isLoaded { get; private set; }

        public void StartLoadDatas() {
            isLoaded = false;

            // まず、ファイルの読み込みを行います.
            var loginText = PlayerPrefs.GetString("LOGINDATA", "{}");
            var login = JsonUtility.FromJson<LoginData>(loginText);
            // No saved login (the default "{}") or APP_1 equal to 0 selects the Stg folders; any
            // other value selects Prod.
            var kind = (loginText == "{}" || login.APP_1 == 0) ? "Stg" : "Prod";

            var extend = ".csv";
            var csvFolder = Path.Combine(csvRootPath, "Datas", "Csv");
            // Gives e.g. rootPath/Datas/Csv/QuickBasics/Stg/Subjects; the forward slashes inside
            // the joined segment stay as written.
            var subjectPath = Path.Combine(csvFolder, "QuickBasics/" + kind + "/Subjects");
            var verbPath = Path.Combine(csvFolder, "QuickBasics/" + kind + "/Verbs");
            var objectPath = Path.Combine(csvFolder, "QuickBasics/" + kind + "/Objects");

            // The returned results are ignored; after a read failure the dictionary holds only the
            // files read before it.
            FileUtils.LoadTextFiles(subjectPath, extend, out subjectsDic);
            FileUtils.LoadTextFiles(verbPath, extend, out verbsDic);
            FileUtils.LoadTextFiles(objectPath, extend, out objectsDic);

            // 次に、テキスト群からモデルを組み立てます.
            CreateModelFromCsv();
        }

        private void CreateModelFromCsv() {
            ModelUtils.DebugLog("subjects = [" + String.Join(",", subjectsDic.Keys) + "]");
            ModelUtils.DebugLog("verbs    = [" + String.Join(",", verbsDic.Keys) + "]");
            ModelUtils.DebugLog("objects  = [" + String.Join(",", objectsDic.Keys) + "]");

            // Each group is reset to null and then passed through every file's Add call, so all
            // files of one folder end up in one group; with no files the group stays null.
            subjectModelGroup = null;
            foreach (var kv in subjectsDic) {
                var text = kv.Value;
                subjectModelGroup = SubjectModelGroup.AddSubjectModels(text, subjectModelGroup);
            }

            verbModelGroup = null;
            foreach (var kv in verbsDic) {
                var text = kv.Value;
                verbModelGroup = VerbModelGroup.AddVerbModel(text, verbModelGroup);
            }

            objectModelGroup = null;
            foreach (var kv in objectsDic) {
                var text = kv.Value;
                objectModelGroup = ObjectModelGroup.AddObjectModels(text, objectModelGroup);
            }

            isLoaded = true;
        }

        //*******************************************************************
        /// <summary>
        /// すべての言葉をリストで返します.
        /// </summary>
        /// <returns></returns>
        public SubjectModel[] GetSubjectModels() {
            return subjectModelGroup.subjectModels.ToArray();
        }

        /// <summary>
        /// 指定の動詞の活用につかえる主語のリストのみを返します.
        /// </summary>
        /// <returns></returns>
        public SubjectModel[] GetValidSubjectModelsFormVerbModels(VerbModel[] validVerbModels) {
            // 先にIDのリストを作っておいて、動詞リストの中のサブジェクトIDのリストにInclude判定入れておきましょう.
            var validSubjectIds = new Dictionary<int, bool>();
            // The dictionary serves as a set of IDs, so each ID is stored once however many verbs
            // name it. Example: verbs limited to [20,21] and [21,22] give {20,21,22}.
            foreach (var vm in validVerbModels) {
                // limitedSubjectIds is null for a verb with no subject limit, which takes every
                // subject.
                foreach (var subjectId in vm.limitedSubjectIds ?? subjectModelGroup.subjectModels.Select(m => m.id).ToList()) {
                    if (!validSubjectIds.ContainsKey(subjectId)) {
                        validSubjectIds[subjectId] = true;
                    }
                }
            }

            // Filters the full subject list, so the result keeps load order and has no duplicates
            // even when verb lists repeat IDs.
            return subjectModelGroup.subjectModels.Where(m => validSubjectIds.ContainsKey(m.id)).ToArray();
        }

        /// <summary>
        /// 全てのオブジェクトのリストを返します
        /// </summary>
        /// <returns></returns>
        public ObjectModel[] GetObjectModels() {
            return objectModelGroup.objectModels.ToArray();
        }

        /// <summary>
        /// 指定の単語のみを返します
        /// </summary>
        /// <param name="validVerbModels"></param>
        /// <returns></returns>
        public ObjectModel[] GetValidObjectModelsFromVerbModels(VerbModel[] validVerbModels) {
            // Example: verbs with relation ids X and Y select every object whose relationIdName is
            // X or Y.
            var validRelationIds = validVerbModels.Select(m => m.relationIdName).ToArray();

            return objectModelGroup.objectModels.Where(m => m.HaveRelationIdName(validRelationIds)).ToArray();
        }

        //*******************************************************************
        /// <summary>
        /// 全ての動詞のリストを返します.
        /// </summary>
        /// <returns></returns>
        public VerbModel[] GetVerbModels() {
            return verbModelGroup.verbModels.ToArray();
        }

        /// <summary>
        /// 指定の動詞の活用パターンで使われる動詞のリストのみを返します.
        /// </summary>
        /// <returns></returns>
        public VerbModel[] GetValidVerbModelsFromSentencePattern(ModelCommons.SentencePatterns sentencePattern) {
            // A verb whose pattern text was not recognised holds SentencePatterns.None and is
            // returned only when None is asked for.
            return verbModelGroup.verbModels.Where(m => m.sentencePattern == sentencePattern).ToArray();
        }
    }
}
