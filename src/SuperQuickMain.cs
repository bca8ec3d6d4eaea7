/*
 * Drives a sentence-building screen: the user picks an interrogative, a subject, one or two
 * auxiliary verbs and a verb from dropdowns, and the matching English sentence and its Japanese
 * text are looked up in lists held by the SuperQuickAppManager singleton. On Android and iPhone,
 * Start first copies the CSV files out of streaming assets into internal storage. CreateModel then
 * reads the CSVs into the manager's lists, and SetDropDown fills the dropdowns from them. Each
 * Change* handler rebuilds the dependent option lists from the subject's person type and the
 * current picks, and most end by calling ChangeValue, which searches TextList for an exact match.
 * A speech bubble speaks the current English or Japanese text, and the flags isChangeHow,
 * isChangeWho and isSpeaking carry state from one handler call to the next.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TextSpeech;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using static SuperQuickAppManager;
using static SuperQuickFileUtils;

/// <summary>
/// Every dropdown's option list is built in code, with "-----" at index 0 meaning nothing is
/// picked, so option indices set in the scene mean nothing until Start has run SetDropDown.
/// Assigning Dropdown.value raises its onValueChanged event whenever the index changes, so any
/// handlers wired to these dropdowns can run in the middle of the methods below that set values.
/// </summary>
public class SuperQuickMain : MonoBehaviour
{


    /** inspector attachment **/
    [SerializeField, Header("メインインプット")] public InputField MainInput;
    /// <summary>
    /// Shows the Japanese text of the current sentence after Common.ExtractText has applied the
    /// current kana/kanji setting; it is also the text spoken when Japanese speech is chosen.
    /// </summary>
    [SerializeField, Header("訳インプット")] public InputField SubInput;
    /// <summary>
    /// Its options are either the deduplicated interrogatives from InterrogativeList or, while
    /// isChangeHow is true, the fixed "How ..." sub-list built in ChangeInterrogative.
    /// </summary>
    [SerializeField, Header("疑問詞ドロップダウン")] public Dropdown InterrogativeDropdown;
    /// <summary>
    /// For the fixed "How much", "How old" and similar questions, its options are cut down to just
    /// "-----" until ChangeInterrogative rebuilds the list.
    /// </summary>
    [SerializeField, Header("主語ドロップダウン")] public Dropdown SubjectDropdown;
    /// <summary>
    /// Which form column fills this list (first person, third person singular or plural) depends on
    /// the selected subject's PersonalType; under "Who" with no subject it holds a fixed list
    /// instead.
    /// </summary>
    [SerializeField, Header("助動詞ドロップダウン")] public Dropdown AuxiliaryVerbDropdown;
    /// <summary>
    /// It is only active after the first auxiliary is "have to" or "want to" in any of its forms;
    /// while it is inactive, ChangeValue treats its selection as empty.
    /// </summary>
    [SerializeField, Header("助動詞2ドロップダウン")] public Dropdown AuxiliaryVerbDropdown2;
    /// <summary>
    /// After an auxiliary is chosen, it holds the zyodousi forms instead of the person forms, and
    /// "be", "does" or "did" can be appended depending on the interrogative.
    /// </summary>
    [SerializeField, Header("動詞ドロップダウン")] public Dropdown VerbDropdown;
    [SerializeField, Header("動詞Doingテキスト")] public Text VerbDoingText;
    /// <summary>
    /// It is shown only when the selected verb's model has Type "be". Its isOn value must equal a
    /// text model's OptinEn for that model to match, so the code always turns it off whenever it
    /// hides it.
    /// </summary>
    [SerializeField, Header("doingトグル")] public Toggle DoingToggle;
    /// <summary>
    /// The label doubles as state. It names the text type the next press will switch to, and
    /// ChangeType compares it against "ひらがな".
    /// </summary>
    [SerializeField, Header("漢字ボタンテキスト")] public Text TypeButtonText;
    /// <summary>
    /// The label doubles as state. It names the language that is currently spoken, and
    /// ChangeLanguage compares it against "日本語".
    /// </summary>
    [SerializeField, Header("話す言語")] public Text SpeakLunText;
    /// <summary>
    /// The "ON"/"OFF" label names what the next press does to MainInput, not the input's current
    /// visibility.
    /// </summary>
    [SerializeField, Header("インプット表示/非表示")] public Text MainInputText;
    /// <summary>
    /// The "ON"/"OFF" label names what the next press does to SubInput.
    /// </summary>
    [SerializeField, Header("話す言語")] public Text SubInputText;
    /// <summary>
    /// This is optional. When it is null, clicking the bubble still speaks but plays no animation.
    /// </summary>
    [SerializeField] private Animator fukidasiAnimator;
    /// <summary>
    /// Its value is truncated to an int in OnSpeakSpeedSliderValueChanged and stored as the speech
    /// rate.
    /// </summary>
    [SerializeField] private Slider settingSpeakSpeedSlider;
    /// <summary>
    /// The settings panel; onSettings flips its active state.
    /// </summary>
    [SerializeField] private GameObject Setting;
    /// <summary>
    /// Each of these four labels is the state for one dropdown's visibility toggle. "OFF" means the
    /// next press hides the dropdown.
    /// </summary>
    [SerializeField, Header("ドロップダウンオンオフ")] public Text TropDownOnoffText;
    [SerializeField, Header("ドロップダウンオンオフ")] public Text TropDownOnoffText2;
    [SerializeField, Header("ドロップダウンオンオフ")] public Text TropDownOnoffText3;
    [SerializeField, Header("ドロップダウンオンオフ")] public Text TropDownOnoffText4;
    public Text TextText;


    /** declaration **/
    string[] CsvName = {
            "AuxiliaryVerb",
            "AuxiliaryVerb2",
            "Interrogative",
            "Subject",
            "Verb"
        };
    /// <summary>
    /// Base names of the question CSVs in the Question subfolder. This one array drives both the
    /// mobile copy in Start and the reads in CreateModel, so adding a name here adds the file to
    /// both steps.
    /// </summary>
    string[] CsvQuestionName = {
            "What" ,
            "Where",
            "Who(With)",
            "How",
            "When",
            "Why",
            "HowManytimes",
            "HowLong",
            "Who",
        };
    /// <summary>
    /// It is true for two seconds after each speak request, and OnFukidasiClickFunc ignores clicks
    /// while it is set.
    /// </summary>
    private bool isSpeaking = false;
    /// <summary>
    /// When true, the bubble speaks MainInput in en-US; when false, it speaks SubInput in ja_JP. It
    /// starts as true, so the language label should start as 英語 for the two to agree.
    /// </summary>
    private bool isSpeakEnglish = true;
    /// <summary>
    /// The rate passed to the speech call or to ShareData. It stays 1 until the slider reports a
    /// change.
    /// </summary>
    private int speakSpeed = 1;
    /// <summary>
    /// It holds the text model behind the sentence now on screen: either a TextList entry matched
    /// by ChangeValue or a model built with only JpText for a fixed "How ..." question. It is null
    /// after a failed match, and ChangeType reads it to re-render SubInput.
    /// </summary>
    private SuperQuickTextModel NowtextModel = null;
    /// <summary>
    /// It is true while InterrogativeDropdown shows the "How ..." sub-list instead of the full
    /// interrogative list. It is set when "How long" is first picked and cleared when "How" or
    /// "-----" is picked from the sub-list.
    /// </summary>
    private bool isChangeHow = false;
    /// <summary>
    /// It is set once "Who" with no subject has switched the auxiliary and verb lists to third
    /// person. ChangeInterrogative clears it and restores the subject's own auxiliary list when the
    /// interrogative moves away from "Who".
    /// </summary>
    private bool isChangeWho = false;


    /**  inspector assignment  **/
    /* SceneLoad */
    public void BackTOP()
    {
        // The scene name has to match a scene in the build settings, or loading fails at run time.
        SceneManager.LoadScene("TOP");
    }

    /// <summary>
    /// With no load type given, this attribute runs the method once per app start, after the first
    /// scene loads, whichever scene that is. It forces a 1280x720 windowed resolution.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnRuntimeMethodLoad()
    {
        Debug.Log("After Scene is loaded and game is running");
        Screen.SetResolution(1280, 720, false);
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. Because each copy is yielded, CreateModel
    /// and SetDropDown run only after every file copy has finished or failed.
    /// </summary>
    IEnumerator Start()
    {
        // Only Android and iPhone copy the files. Other platforms skip straight to CreateModel,
        // which reads from Application.streamingAssetsPath.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            CheckFile();
            // With nothing saved, the default "{}" still parses into a LoginData whose fields have
            // default values.
            string sData = PlayerPrefs.GetString("LOGINDATA", "{}");
            LoginData loginData = JsonUtility.FromJson<LoginData>(sData);
            // It picks "Stg" when no login data is stored or APP_3 is 0, and "Prod" otherwise. For
            // example, a saved {"APP_3":1} selects the Prod folder. CreateModel repeats this rule,
            // and the two must agree.
            string ProdStg = sData == "{}" || loginData.APP_3 == 0 ? "Stg" : "Prod";
            // This is the source folder in streaming assets, such as .../Datas/Csv/SuperQuick/Stg.
            // The embedded "/" segments pass through Path.Combine unchanged.
            string fullpathname = Path.Combine(Application.streamingAssetsPath, "Datas", "Csv/SuperQuick/" + ProdStg);
            // The third argument is the destination relative to internal storage. On Android,
            // CreateModel reads from GetInternalStrageDirectory() +
            // "/StreamingAssets/Datas/Csv/SuperQuick/<ProdStg>", so this relative path has to keep
            // the same layout.
            yield return LoadTextFiles(fullpathname, CsvName, "StreamingAssets/Datas/Csv/SuperQuick/" + ProdStg);
            string csvQuestionPath = Path.Combine(fullpathname, "Question");
            // The question CSVs are copied one level deeper, into a Question subfolder that
            // mirrors the source.
            yield return LoadTextFiles(csvQuestionPath, CsvQuestionName, "StreamingAssets/Datas/Csv/SuperQuick/" + ProdStg + "/Question");
        }

        // CreateModel has to run first, because SetDropDown reads the lists it fills through
        // SuperQuickAppManager.Instance.
        CreateModel();
        SetDropDown();
    }

    #region [Dropdown methor]

    /// <summary>
    /// ドロップダウン設定メソッド
    /// </summary>
    /// <param name="isFarst">初期値を設定するか</param>
    private void SetDropDown(bool isFarst = true)
    {
        // It clears all five dropdowns and refills them from the manager's lists, putting "-----"
        // at index 0 of each. Only the interrogative, subject and verb dropdowns get a default
        // choice; the two auxiliary dropdowns are left without one.
        InterrogativeDropdown.ClearOptions();
        SubjectDropdown.ClearOptions();
        AuxiliaryVerbDropdown.ClearOptions();
        AuxiliaryVerbDropdown2.ClearOptions();
        VerbDropdown.ClearOptions();

        List<string> interrogative = new List<string>();
        List<string> subject = new List<string>();
        List<string> auxiliaryVerb = new List<string>();
        List<string> auxiliaryVerb2 = new List<string>();
        List<string> verb = new List<string>();
        interrogative.Add("-----");
        subject.Add("-----");
        auxiliaryVerb.Add("-----");
        auxiliaryVerb2.Add("-----");
        verb.Add("-----");
        // These remember the position in the model list (not in the option list) of the default
        // entry. The +1 at the end skips over "-----".
        var interrogativeValue = 0;
        var subjectValue = 0;

        var verbValue = 0;
        var value = 0;
        foreach (SuperQuickInterrogativeModel model in SuperQuickAppManager.Instance.InterrogativeList)
        {
            // The linear search over a fresh array drops repeated texts and keeps the order of
            // first appearance.
            if (interrogative.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
            {
                interrogative.Add(model.EnText);
            }

            // The counter runs over every model, duplicates included. If "How" is the third model
            // and nothing before it repeats, interrogativeValue is 2 and the default index is 3
            // ("-----", What, Where, How). When "How" appears more than once, the last one sets
            // the value.
            if (model.EnText == "How")
            {
                interrogativeValue = value;
            }
            value++;
        }

        value = 0;
        foreach (SuperQuickSubjectModel model in SuperQuickAppManager.Instance.SubjectList)
        {
            if (subject.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
            {
                subject.Add(model.EnText);
            }

            // Picks "you" as the default subject. It uses the same position-plus-one scheme as the
            // interrogative.
            if (model.EnText == "you")
            {
                subjectValue = value;
            }
            value++;
        }

        foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList)
        {
            // The auxiliary dropdowns always start from the first-person forms here. ChangeSubject
            // later swaps in the form column for the chosen subject.
            if (auxiliaryVerb.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0)
            {
                auxiliaryVerb.Add(model._1stPerson);
            }
        }

        foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList2)
        {
            if (auxiliaryVerb2.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0)
            {
                auxiliaryVerb2.Add(model._1stPerson);
            }
        }

        value = 0;
        foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
        {
            // Rows whose first-person form is "do" are left out of the options, but the counter
            // below still counts them.
            if (verb.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0 && model._1stPerson != "do")
            {
                verb.Add(model._1stPerson);
            }

            // The default verb is located by the third-person-singular form "are", while the
            // options hold first-person forms. verbValue is the position of the last such row
            // among all rows, counting the ones left out.
            if (model._3rdPersonSingler == "are")
            {
                verbValue = value;
            }

            value++;
        }

        InterrogativeDropdown.AddOptions(interrogative);
        SubjectDropdown.AddOptions(subject);
        AuxiliaryVerbDropdown.AddOptions(auxiliaryVerb);
        AuxiliaryVerbDropdown2.AddOptions(auxiliaryVerb2);
        VerbDropdown.AddOptions(verb);

        // When isFarst is false (the reset from ChangeInterrogative), no default selections are
        // applied after the lists are rebuilt.
        if (isFarst)
        {
            InterrogativeDropdown.value = interrogativeValue + 1;
            SubjectDropdown.value = subjectValue + 1;
            VerbDropdown.value = verbValue + 1;
        }
    }

    #endregion


    #region [Create model method]

    /// <summary>
    /// テキストモデル作成メソッド
    /// </summary>
    public void CreateModel()
    {

        // On Android, reading goes to the internal-storage copies made by Start. Every other
        // platform, iPhone included, reads straight from Application.streamingAssetsPath.
        string StreamAssetPath;
        if (Application.platform == RuntimePlatform.Android)
        {
            StreamAssetPath = SuperQuickFileUtils.GetInternalStrageDirectory() + "/StreamingAssets";
        }
        else
        {
            StreamAssetPath = Application.streamingAssetsPath;
        }
        string sData = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(sData);
        // This is the same Stg/Prod rule as in Start. If the two differ, Android would read a
        // folder that was never copied.
        string ProdStg = sData == "{}" || loginData.APP_3 == 0 ? "Stg" : "Prod";
        string StreamingPath = Path.Combine(StreamAssetPath, "Datas", "Csv");
        string questionPath = Path.Combine(StreamingPath, "SuperQuick/" + ProdStg + "/Question");

        // These readers come in through the static import of SuperQuickFileUtils. Everything that
        // follows reads SubjectList, VerdList, InterrogativeList, AuxiliaryVerbList,
        // AuxiliaryVerbList2 and TextList from SuperQuickAppManager.Instance.
        SuperQuickFileUtils.ReadSubjectCsvFile(StreamingPath + "/SuperQuick/" + ProdStg + "/Subject.csv");
        SuperQuickFileUtils.ReadVerbCsvFile(StreamingPath + "/SuperQuick/" + ProdStg + "/Verb.csv");
        SuperQuickFileUtils.ReadInterrogativeCsvFile(StreamingPath + "/SuperQuick/" + ProdStg + "/Interrogative.csv");
        // The two auxiliary reads differ only in the file name and the boolean flag.
        SuperQuickFileUtils.ReadAuxiliaryVerbCsvFile(StreamingPath + "/SuperQuick/" + ProdStg + "/AuxiliaryVerb.csv", true);
        SuperQuickFileUtils.ReadAuxiliaryVerbCsvFile(StreamingPath + "/SuperQuick/" + ProdStg + "/AuxiliaryVerb2.csv", false);
        // Reads one question CSV per CsvQuestionName entry, in array order, for example
        // ".../Stg/Question/How.csv".
        foreach (var name in CsvQuestionName)
        {
            SuperQuickFileUtils.ReadTextCsvFile(questionPath + "/" + name + ".csv");
        }
    }

    #endregion


    #region [Change model method]

    /// <summary>
    /// テキスト変更メソッド
    /// </summary>
    public void ChangeValue()
    {
        // Each selected option's text is taken, with "-----" turned into an empty string, so an
        // unset slot matches a text model whose slot is "".
        string interrogativeValue = InterrogativeDropdown.options[InterrogativeDropdown.value].text != "-----" ? InterrogativeDropdown.options[InterrogativeDropdown.value].text : "";
        string subjectValue = SubjectDropdown.options[SubjectDropdown.value].text != "-----" ? SubjectDropdown.options[SubjectDropdown.value].text : "";
        string auxiliaryVerbValue = AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text != "-----" ? AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text : "";
        string auxiliaryVerb2Value = AuxiliaryVerbDropdown2.options[AuxiliaryVerbDropdown2.value].text != "-----" ? AuxiliaryVerbDropdown2.options[AuxiliaryVerbDropdown2.value].text : "";
        string verbValue = VerbDropdown.options[VerbDropdown.value].text != "-----" ? VerbDropdown.options[VerbDropdown.value].text : "";
        bool optin = DoingToggle.isOn;

        // A hidden second auxiliary still keeps its index. Clearing its value here stops a stale
        // pick from blocking the match.
        if (!AuxiliaryVerbDropdown2.gameObject.activeSelf)
        {
            auxiliaryVerb2Value = "";
        }



        // Reset first, so a failed search leaves NowtextModel null and shows UNAVAILABLE with the
        // "no combination" message.
        NowtextModel = null;
        string mainText = "UNAVAILABLE";
        string subText = "組み合わせがありません。";

        // A linear scan where the first match wins. EnTexts is compared by position: [0]
        // interrogative, [1] subject, [2] auxiliary, [3] verb, [4] second auxiliary. For example,
        // How / you / ----- / are / ----- with the toggle off needs EnTexts
        // {"How","you","","are",""} and OptinEn false.
        foreach (SuperQuickTextModel textModel in SuperQuickAppManager.Instance.TextList)
        {
            if(textModel.EnTexts[0] == interrogativeValue && textModel.EnTexts[1] == subjectValue && textModel.EnTexts[2] == auxiliaryVerbValue && textModel.EnTexts[3] == verbValue && textModel.EnTexts[4] == auxiliaryVerb2Value && textModel.OptinEn== optin)
            {
                NowtextModel = textModel;
                mainText = textModel.EnText;
                // This is the same ExtractText call that ChangeType repeats when the kana/kanji
                // setting changes.
                subText = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
                break;
            }
        }

        MainInput.text = mainText;
        SubInput.text = subText;
    }

    /// <summary>
    /// 主語変更処理
    /// </summary>
    public void ChangeSubject()
    {
        // Leaving the subject at "-----" does nothing, unless the interrogative is "Who", where no
        // subject leads to the third-person lists below.
        if (SubjectDropdown.value == 0 && InterrogativeDropdown.options[InterrogativeDropdown.value].text != "Who")
        {
            return;
        }

        // Indices and counts are saved before the lists are rebuilt. An index is put back only
        // when its rebuilt list has the same number of options.
        int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
        int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
        int verbDropDownValue = VerbDropdown.value;
        int verbDropDownCount = VerbDropdown.options.Count;
        int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
        int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;

        string subject = SubjectDropdown.options[SubjectDropdown.value].text;
        // Looks up the subject by its English text. When nothing matches (for example "-----"
        // under "Who"), SubjectList[2] is used, so the list needs at least three entries.
        SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();
        var verbModel = GetVerbModel(VerbDropdown.options[VerbDropdown.value].text);

        if (subjectModelList.Length == 0)
        {
            subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
        }

        var AuxiliaryVerbModel = GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text);
        // The first matching subject's PersonalType chooses the form column for both auxiliary
        // lists and the verb list.
        var AuxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
        var AuxiliaryVerbModels2 = GetAuxiliaryVerbList2(subjectModelList[0].PersonalType);
        var verbModels = GetVerbList(subjectModelList[0].PersonalType);
        // With an auxiliary chosen, the verbs come from the zyodousi column (see GetVerbList)
        // instead of the person forms.
        if (AuxiliaryVerbDropdown.value != 0)
        {
            verbModels = GetVerbList(subjectModelList[0].PersonalType , true);
        }

        var interrogativeModel = GetInterrogativeModel(InterrogativeDropdown.options[InterrogativeDropdown.value].text);
        // "Who" with no subject uses third-person verbs plus "does" and "did", and the fixed
        // third-person auxiliary list. isChangeWho is set so ChangeInterrogative can undo this
        // later.
        if (InterrogativeDropdown.options[InterrogativeDropdown.value].text == "Who" && SubjectDropdown.value == 0)
        {
            isChangeWho = true;
            verbModels = GetVerbList(Common.SUBJECTTYPE.THIRDPARSON);
            verbModels.Add("does");
            verbModels.Add("did");
            AuxiliaryVerbModels = GetAuxiliaryVerbList(Common.SUBJECTTYPE.THIRDPARSON, true);
        }
        else
        {
            verbModels.Add("does");
            verbModels.Add("did");
        }

        AuxiliaryVerbDropdown.ClearOptions();
        AuxiliaryVerbDropdown2.ClearOptions();
        VerbDropdown.ClearOptions();
        AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
        AuxiliaryVerbDropdown2.AddOptions(AuxiliaryVerbModels2);
        VerbDropdown.AddOptions(verbModels);
        // For example, going from "I" to "you" may keep the same counts and therefore the same
        // picks. A list whose count changed keeps whatever index it ended on after rebuilding.
        if (auxiliaryVerbDropDownCount == AuxiliaryVerbDropdown.options.Count)
        {
            AuxiliaryVerbDropdown.value = auxiliaryVerbDropDownValue;
        }
        if (auxiliaryVerb2DropDownCount == AuxiliaryVerbDropdown2.options.Count)
        {
            AuxiliaryVerbDropdown2.value = auxiliaryVerb2DropDownValue;
        }
        if (verbDropDownCount == VerbDropdown.options.Count)
        {
            VerbDropdown.value = verbDropDownValue;
        }
        else
        {
            // A changed verb count means the old verb index no longer points to the same verb, so
            // the Doing toggle is hidden and switched off.
            DoingToggle.gameObject.SetActive(false);
            DoingToggle.isOn = false;
        }


        // Recomputes the sentence after the lists have been rebuilt.
        ChangeValue();
    }

    /// <summary>
    /// 助動詞変更処理
    /// </summary>
    public void ChangeAuxiliaryVerb()
    {
        int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
        int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
        int verbDropDownValue = VerbDropdown.value;
        int verbDropDownCount = VerbDropdown.options.Count;
        int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
        int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;

        string subject = SubjectDropdown.options[SubjectDropdown.value].text;
        SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();


        if (subjectModelList.Length == 0)
        {
            subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
        }

        var verbModel = GetVerbModel(VerbDropdown.options[VerbDropdown.value].text);
        // When no auxiliary is selected, the first model in AuxiliaryVerbList is used for the
        // "have to"/"want to" check below.
        var AuxiliaryVerbModel = AuxiliaryVerbDropdown.value != 0 ? GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text) : SuperQuickAppManager.Instance.AuxiliaryVerbList[0];
        var interrogativeModel = GetInterrogativeModel(InterrogativeDropdown.options[InterrogativeDropdown.value].text);
        // The check uses the model's first-person form, so choosing "has to" under a third-person
        // subject also finds the "have to" model and opens the second dropdown.
        if (AuxiliaryVerbModel._1stPerson.Equals("have to") || AuxiliaryVerbModel._1stPerson.Equals("want to"))
        {
            AuxiliaryVerbDropdown2.gameObject.SetActive(true);
            // Preselects the first real option of the second auxiliary, since index 0 is "-----".
            AuxiliaryVerbDropdown2.value = 1;
        }
        else
        {
            AuxiliaryVerbDropdown2.gameObject.SetActive(false);
        }

        //動詞ドロップダウンの処理
        if (AuxiliaryVerbDropdown.value == 0)
        {
            DoingToggle.gameObject.SetActive(false);
            DoingToggle.isOn = false;
            var AuxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
            var AuxiliaryVerbModels2 = GetAuxiliaryVerbList2(subjectModelList[0].PersonalType);
            var verbModels = GetVerbList(subjectModelList[0].PersonalType);
            if (interrogativeModel.EnText == "Who")
            {
                verbModels.Add("does");
                verbModels.Add("did");
            }
            VerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown2.ClearOptions();
            VerbDropdown.AddOptions(verbModels);
            AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
            AuxiliaryVerbDropdown2.AddOptions(AuxiliaryVerbModels2);

        }
        else
        {
            // After an auxiliary, the verbs come from the zyodousi column. "be" is appended unless
            // the auxiliary is do/does/did; under "What" it is appended only after "will". For
            // example, "can" with "Where" adds "be", but "can" with "What" does not.
            var verbModels = GetVerbList(subjectModelList[0].PersonalType , true);
            if (interrogativeModel.EnText != "What")
            {
                if (AuxiliaryVerbModel._1stPerson != "do" && AuxiliaryVerbModel._1stPerson != "does" && AuxiliaryVerbModel._1stPerson != "did")
                {
                    verbModels.Add("be");
                }
            }
            else
            {
                if (AuxiliaryVerbModel._1stPerson == "will")
                {
                    verbModels.Add("be");
                }
            }
            // The verb list is replaced only when the count differs; with equal counts the old
            // options stay in place. If the old index is out of range for the new list, the toggle
            // is reset.
            if (verbModels.Count != VerbDropdown.options.Count)
            {
                VerbDropdown.ClearOptions();
                VerbDropdown.AddOptions(verbModels);
                if (VerbDropdown.options.Count > verbDropDownValue)
                {
                    VerbDropdown.value = verbDropDownValue;
                }
                else
                {
                    DoingToggle.gameObject.SetActive(false);
                    DoingToggle.isOn = false;
                }
            }
        }
        // The sentence is refreshed on every path through this method.
        ChangeValue();
    }

    /// <summary>
    /// 助動詞2変更処理
    /// </summary>
    public void ChangeAuxiliaryVerb2()
    {
        int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
        int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
        int verbDropDownValue = VerbDropdown.value;
        int verbDropDownCount = VerbDropdown.options.Count;
        int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
        int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;

        string subject = SubjectDropdown.options[SubjectDropdown.value].text;
        SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();


        if (subjectModelList.Length == 0)
        {
            subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
        }

        var verbModel = GetVerbModel(VerbDropdown.options[VerbDropdown.value].text);
        var AuxiliaryVerbModel = GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text);

        // With the first auxiliary back at "-----", the second one is hidden, and ChangeValue then
        // ignores its value.
        if (AuxiliaryVerbDropdown.value == 0)
        {
            AuxiliaryVerbDropdown2.gameObject.SetActive(false);

        }

        // Unlike ChangeAuxiliaryVerb, this handler rebuilds no lists before matching.
        ChangeValue();
    }

    /// <summary>
    /// 動詞変更処理
    /// </summary>
    public void ChangeVerb()
    {
        int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
        int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
        int verbDropDownValue = VerbDropdown.value;
        int verbDropDownCount = VerbDropdown.options.Count;
        int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
        int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;


        string subject = SubjectDropdown.options[SubjectDropdown.value].text;
        SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();

        if (subjectModelList.Length == 0)
        {
            subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
        }

        // An unknown verb text, such as "-----", returns VerdList[0], and an unknown auxiliary
        // returns AuxiliaryVerbList[2]; both helpers fall back rather than returning null.
        var verbModel = GetVerbModel(VerbDropdown.options[VerbDropdown.value].text);
        var AuxiliaryVerbModel = GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text);
        var interrogativeModel = GetInterrogativeModel(InterrogativeDropdown.options[InterrogativeDropdown.value].text);
        var AuxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
        var AuxiliaryVerbModels2 = GetAuxiliaryVerbList2(subjectModelList[0].PersonalType);
        var verbModels = GetVerbList(subjectModelList[0].PersonalType);

        // Choosing "-----" as the verb (outside "Who") returns the auxiliary and verb lists to the
        // subject's plain forms and stops. This method never calls ChangeValue on any path, so
        // MainInput and SubInput are not refreshed here.
        if (VerbDropdown.value == 0 && InterrogativeDropdown.options[InterrogativeDropdown.value].text != "Who")
        {
            DoingToggle.gameObject.SetActive(false);
            DoingToggle.isOn = false;
            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
            VerbDropdown.ClearOptions();
            VerbDropdown.AddOptions(verbModels);
            return;
        }
        // The Doing toggle is offered only for verbs whose model Type is "be". Otherwise it is
        // also switched off so OptinEn matching does not use a stale value.
        if (verbModel.Type == "be")
        {
            DoingToggle.gameObject.SetActive(true);
        }
        else
        {
            DoingToggle.gameObject.SetActive(false);
            DoingToggle.isOn = false;
        }

        // "Who" with no subject swaps in the fixed third-person auxiliary list.
        if (InterrogativeDropdown.options[InterrogativeDropdown.value].text == "Who" && SubjectDropdown.value == 0)
        {
            AuxiliaryVerbModels = GetAuxiliaryVerbList(Common.SUBJECTTYPE.THIRDPARSON , true);
            isChangeWho = true;
        }


        // What + "be" leaves the auxiliary list untouched.
        if (interrogativeModel.EnText == "What" && VerbDropdown.options[VerbDropdown.value].text == "be" && InterrogativeDropdown.options[InterrogativeDropdown.value].text != "Who")
        {
            return;
        }
        // After a perfect form ("have done", "has been" and the like), the auxiliary list is
        // rebuilt and the old index is not put back, so the auxiliary is no longer set to its
        // previous choice.
        if (VerbDropdown.options[VerbDropdown.value].text == "have done" || VerbDropdown.options[VerbDropdown.value].text == "have been" || VerbDropdown.options[VerbDropdown.value].text == "has done" || VerbDropdown.options[VerbDropdown.value].text == "has been")
        {
            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
            return;
        }

        // In all other cases the auxiliary list is rebuilt, and the old index is put back only if
        // the option count has not changed.
        AuxiliaryVerbDropdown.ClearOptions();
        AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
        if (auxiliaryVerbDropDownCount == AuxiliaryVerbDropdown.options.Count)
        {
            AuxiliaryVerbDropdown.value = auxiliaryVerbDropDownValue;
        }



    }

    /// <summary>
    /// 疑問詞変更処理
    /// </summary>
    public void ChangeInterrogative()
    {
        // An unknown verb text returns VerdList[0], so with "-----" selected, the Doing check
        // below uses the first verb's Type.
        var verbModel = GetVerbModel(VerbDropdown.options[VerbDropdown.value].text);
        var interrogativeModel = GetInterrogativeModel(InterrogativeDropdown.options[InterrogativeDropdown.value].text);
        string interrogative = InterrogativeDropdown.options[InterrogativeDropdown.value].text;

        // Picking "-----" from the How sub-list restores the full interrogative list. It then
        // calls SetDropDown(false) to rebuild all five dropdowns without default picks, and
        // returns without refreshing the sentence.
        if (InterrogativeDropdown.value == 0 && isChangeHow)
        {
            isChangeHow = false;
            List<string> interrogativeOptions = new List<string>();
            interrogativeOptions.Add("-----");
            foreach (SuperQuickInterrogativeModel model in SuperQuickAppManager.Instance.InterrogativeList)
            {
                if (interrogativeOptions.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
                {
                    interrogativeOptions.Add(model.EnText);
                }
            }
            InterrogativeDropdown.ClearOptions();
            InterrogativeDropdown.AddOptions(interrogativeOptions);
            SetDropDown(false);
            return;
        }
        else if (interrogative == "How" && isChangeHow)
        {
            isChangeHow = false;
            int subjectValue = SubjectDropdown.value;

            List<string> subject = new List<string>();
            subject.Add("-----");

            foreach (SuperQuickSubjectModel model in SuperQuickAppManager.Instance.SubjectList)
            {
                if (subject.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
                {
                    subject.Add(model.EnText);
                }
            }
            SubjectDropdown.ClearOptions();
            SubjectDropdown.AddOptions(subject);

            SubjectDropdown.value = subjectValue;
            // The counts are taken after the subject list has been rebuilt but before the
            // auxiliary and verb lists are rebuilt; they decide whether old indices are put back
            // below.
            int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
            int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
            int verbDropDownValue = VerbDropdown.value;
            int verbDropDownCount = VerbDropdown.options.Count;
            int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
            int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;

            string subjectText = SubjectDropdown.options[SubjectDropdown.value].text;
            SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subjectText)).ToArray();
            if (subjectModelList.Length == 0)
            {
                subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
            }
            var AuxiliaryVerbModel = GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text);
            var AuxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
            var AuxiliaryVerbModels2 = GetAuxiliaryVerbList2(subjectModelList[0].PersonalType);
            var verbModels = GetVerbList(subjectModelList[0].PersonalType);

            List<string> interrogativeOptions = new List<string>();
            interrogativeOptions.Add("-----");
            foreach (SuperQuickInterrogativeModel model in SuperQuickAppManager.Instance.InterrogativeList)
            {
                if (interrogativeOptions.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
                {
                    interrogativeOptions.Add(model.EnText);
                }
            }
            InterrogativeDropdown.ClearOptions();
            InterrogativeDropdown.AddOptions(interrogativeOptions);
            // Index 1 is the first interrogative read from the CSV, so the dropdown does not stay
            // on "How".
            InterrogativeDropdown.value = 1;

            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown2.ClearOptions();
            VerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
            AuxiliaryVerbDropdown2.AddOptions(AuxiliaryVerbModels2);
            VerbDropdown.AddOptions(verbModels);
            // Fixed picks: subject option 2 and verb option 1. Each assignment can raise that
            // dropdown's change event.
            SubjectDropdown.value = 2;
            VerbDropdown.value = 1;
            if (auxiliaryVerbDropDownCount == AuxiliaryVerbDropdown.options.Count)
            {
                AuxiliaryVerbDropdown.value = auxiliaryVerbDropDownValue;
            }
            if (auxiliaryVerb2DropDownCount == AuxiliaryVerbDropdown2.options.Count)
            {
                AuxiliaryVerbDropdown2.value = auxiliaryVerb2DropDownValue;
            }
            if (verbDropDownCount != VerbDropdown.options.Count)
            {
                DoingToggle.gameObject.SetActive(false);
                DoingToggle.isOn = false;
            }
            return;
        }
        else
        {
            // For interrogatives other than the two How-mode exits, the Doing toggle follows the
            // current verb's Type.
            if (verbModel.Type == "be")
            {
                DoingToggle.gameObject.SetActive(true);
            }
            else
            {
                DoingToggle.gameObject.SetActive(false);
                DoingToggle.isOn = false;
            }
        }

        // "Who" adds "does" and "did" to the subject's verb list. The old index is assigned again,
        // and Unity's Dropdown clamps a value beyond the last option.
        if (interrogative == "Who")
        {
            string subject = SubjectDropdown.options[SubjectDropdown.value].text;
            SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();

            if (subjectModelList.Length == 0)
            {
                subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
            }

            var verbModels = GetVerbList(subjectModelList[0].PersonalType);
            verbModels.Add("does");
            verbModels.Add("did");
            int verbDropDownValue = VerbDropdown.value;
            VerbDropdown.ClearOptions();
            VerbDropdown.AddOptions(verbModels);
            VerbDropdown.value = verbDropDownValue;
        }
        else
        {
            string subject = SubjectDropdown.options[SubjectDropdown.value].text;
            SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();

            if (subjectModelList.Length == 0)
            {
                subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
            }

            // Any other interrogative gets the plain verb list for the subject, without "does" and
            // "did".
            var verbModels = GetVerbList(subjectModelList[0].PersonalType);
            int verbDropDownValue = VerbDropdown.value;
            VerbDropdown.ClearOptions();
            VerbDropdown.AddOptions(verbModels);
            VerbDropdown.value = verbDropDownValue;
        }

        // The first pick of "How long" from the full list swaps in the fixed How sub-list and
        // selects "How long" (index 2) in it. isChangeHow records the swap so later picks are read
        // against the sub-list.
        if (interrogative == "How long" && !isChangeHow)
        {
            List<string> interrogativeOptions = new List<string>();
            isChangeHow = true;
            interrogativeOptions.Add("-----");
            interrogativeOptions.Add("How");
            interrogativeOptions.Add("How long");
            interrogativeOptions.Add("How much -1");
            interrogativeOptions.Add("How much -2");
            interrogativeOptions.Add("How old -1");
            interrogativeOptions.Add("How old -2");
            interrogativeOptions.Add("How tall");
            interrogativeOptions.Add("How fast");
            interrogativeOptions.Add("How far -1");
            interrogativeOptions.Add("How far -2");
            interrogativeOptions.Add("How far -3");
            interrogativeOptions.Add("How late");
            InterrogativeDropdown.ClearOptions();
            InterrogativeDropdown.AddOptions(interrogativeOptions);
            InterrogativeDropdown.value = 2;
        }
        else if (interrogative == "How long" && isChangeHow)
        {
            int subjectValue = SubjectDropdown.value;

            List<string> subject = new List<string>();
            subject.Add("-----");

            foreach (SuperQuickSubjectModel model in SuperQuickAppManager.Instance.SubjectList)
            {
                if (subject.ToArray().Where(s => s.Equals(model.EnText)).ToArray().Length == 0)
                {
                    subject.Add(model.EnText);
                }
            }
            SubjectDropdown.ClearOptions();
            SubjectDropdown.AddOptions(subject);

            SubjectDropdown.value = subjectValue;
            int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
            int auxiliaryVerb2DropDownValue = AuxiliaryVerbDropdown2.value;
            int verbDropDownValue = VerbDropdown.value;
            int verbDropDownCount = VerbDropdown.options.Count;
            int auxiliaryVerbDropDownCount = AuxiliaryVerbDropdown.options.Count;
            int auxiliaryVerb2DropDownCount = AuxiliaryVerbDropdown2.options.Count;

            string subjectText = SubjectDropdown.options[SubjectDropdown.value].text;
            SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subjectText)).ToArray();
            if (subjectModelList.Length == 0)
            {
                subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
            }
            var AuxiliaryVerbModel = GetSuperQuickAuxiliaryVerbModel(AuxiliaryVerbDropdown.options[AuxiliaryVerbDropdown.value].text);
            var AuxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
            var AuxiliaryVerbModels2 = GetAuxiliaryVerbList2(subjectModelList[0].PersonalType);
            var verbModels = GetVerbList(subjectModelList[0].PersonalType);

            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown2.ClearOptions();
            VerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(AuxiliaryVerbModels);
            AuxiliaryVerbDropdown2.AddOptions(AuxiliaryVerbModels2);
            VerbDropdown.AddOptions(verbModels);
            SubjectDropdown.value = 2;
            VerbDropdown.value = 1;
            if (auxiliaryVerbDropDownCount == AuxiliaryVerbDropdown.options.Count)
            {
                AuxiliaryVerbDropdown.value = auxiliaryVerbDropDownValue;
            }
            if (auxiliaryVerb2DropDownCount == AuxiliaryVerbDropdown2.options.Count)
            {
                AuxiliaryVerbDropdown2.value = auxiliaryVerb2DropDownValue;
            }
            if (verbDropDownCount != VerbDropdown.options.Count)
            {
                DoingToggle.gameObject.SetActive(false);
                DoingToggle.isOn = false;
            }
        }
        else if (interrogative == "Who" && SubjectDropdown.value == 0)
        {
            isChangeWho = true;
            List<string> verbModels = new List<string>();
            List<string> auxiliaryVerbModels = new List<string>();
            verbModels = GetVerbList(Common.SUBJECTTYPE.THIRDPARSON);
            auxiliaryVerbModels = GetAuxiliaryVerbList(Common.SUBJECTTYPE.THIRDPARSON , true);
            int verbDropDownValue = VerbDropdown.value;
            int auxiliaryVerbDropDownValue = AuxiliaryVerbDropdown.value;
            VerbDropdown.ClearOptions();
            VerbDropdown.AddOptions(verbModels);
            VerbDropdown.value = verbDropDownValue;
            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(auxiliaryVerbModels);
            AuxiliaryVerbDropdown.value = auxiliaryVerbDropDownValue;

        }
        else if (isChangeWho && interrogative != "Who")
        {
            isChangeWho = false;
            string subject = SubjectDropdown.options[SubjectDropdown.value].text;
            SuperQuickSubjectModel[] subjectModelList = SuperQuickAppManager.Instance.SubjectList.Where(s => s.EnText.Equals(subject)).ToArray();

            if (subjectModelList.Length == 0)
            {
                subjectModelList = new SuperQuickSubjectModel[] {
                SuperQuickAppManager.Instance.SubjectList[2]
            };
            }
            var auxiliaryVerbModels = GetAuxiliaryVerbList(subjectModelList[0].PersonalType);
            AuxiliaryVerbDropdown.ClearOptions();
            AuxiliaryVerbDropdown.AddOptions(auxiliaryVerbModels);
        }

        // The fixed "How ..." questions do not use TextList. Subject, auxiliary and verb are cut
        // down to "-----", and a model holding only the brace-annotated JpText becomes
        // NowtextModel so ChangeType can re-render it. The English line is written directly.
        if (interrogative == "How much -1")
        {

            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);

            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "それはいくらですか？";
            NowtextModel = textModel;
            MainInput.text = "How much is it?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);

        }
        else if (interrogative == "How much -2")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "それはいくらかかりますか？";
            NowtextModel = textModel;
            MainInput.text = "How much does it cost?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How old -1")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたは何才{なんさい}ですか？";
            NowtextModel = textModel;
            MainInput.text = "How old are you ?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);

        }
        else if (interrogative == "How old -2")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "この食{た}べ物{もの}はどのくらいの時間{じかん}が経{た}っていますか？";
            NowtextModel = textModel;
            MainInput.text = "How old is this food?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How tall")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたはどのくらい背{せ}が高{たか}いのですか？";
            NowtextModel = textModel;
            MainInput.text = "How tall are you ?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How fast")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたはどのくらい速{はや}く走{はし}ることができますか？";
            NowtextModel = textModel;
            MainInput.text = "How fast can you run ?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How far -1")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたはどこまですることができるのですか？";
            NowtextModel = textModel;
            MainInput.text = "How far can you go?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How far -2")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたはどのくらい遠{とお}くへ歩{ある}きますか？";
            NowtextModel = textModel;
            MainInput.text = "How far do you walk?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How far -3")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "ここから駅{えき}まではどのくらい離{はな}れていますか？";
            NowtextModel = textModel;
            MainInput.text = "How far is it from here to the station?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        else if (interrogative == "How late")
        {
            List<string> MainDropDown = new List<string>();
            List<string> SubDropDown = new List<string>();
            List<string> ThreeDropDown = new List<string>();
            MainDropDown.Add("-----");
            SubDropDown.Add("-----");
            ThreeDropDown.Add("-----");
            SubjectDropdown.ClearOptions();
            AuxiliaryVerbDropdown.ClearOptions();
            VerbDropdown.ClearOptions();
            SubjectDropdown.AddOptions(MainDropDown);
            AuxiliaryVerbDropdown.AddOptions(SubDropDown);
            VerbDropdown.AddOptions(ThreeDropDown);
            SuperQuickTextModel textModel = new SuperQuickTextModel();
            textModel.JpText = "あなたは学校{がっこう}にはどのくらいの時間{じかん}遅刻{ちこく}しましたか？";
            NowtextModel = textModel;
            MainInput.text = "How late were you for school?";
            SubInput.text = Common.ExtractText(textModel.JpText, SuperQuickAppManager.Instance.texttype);
        }


    }


    #endregion


    #region [Load File method]

    /// <summary>
    /// テキストファイル読み込みメソッド
    /// </summary>
    public IEnumerator LoadTextFiles(string fullpathName, string[] fileNames, string copyFolder)
    {
        // Copies each named CSV from fullpathName into internal storage under copyFolder.
        string[] files = new string[] { };
        // The copies run one after another, since each AssetLoader coroutine is yielded before the
        // next starts. A file that fails is only logged, and the loop moves on.
        foreach (string fileName in fileNames)
        {
            string filePath = fullpathName + "/" + fileName + ".csv";
            yield return StartCoroutine(AssetLoader(filePath, copyFolder));
        }
    }

    /// <summary>
    /// ロードメソッド
    /// </summary>
    /// <param name="findFile"></param>
    /// <param name="copyFolder"></param>
    /// <returns></returns>
    private static IEnumerator AssetLoader(string findFile, string copyFolder)
    {
        // A path that parses as an absolute URI (a URL-style streaming-assets location) is fetched
        // with UnityWebRequest; a plain file path is read with File.ReadAllBytes.
        bool isFileURL = System.Uri.IsWellFormedUriString(findFile, System.UriKind.Absolute);
        byte[] loadData = new byte[] { };
        string[] split = findFile.Split("/");
        // Only the last path segment is kept, so the copy goes to internal storage under the given
        // copyFolder with the same file name, for example ".../Verb.csv" becomes
        // "<internal>/StreamingAssets/Datas/Csv/SuperQuick/Stg/Verb.csv".
        string toPath = SuperQuickFileUtils.GetInternalStrageDirectory() + "/" + copyFolder + "/" + split[split.Length - 1];
        if (isFileURL)
        {
            using UnityWebRequest request = UnityWebRequest.Get(findFile);
            yield return request.SendWebRequest();
            // A failed request writes nothing and ends this copy, so any earlier copy at toPath
            // stays as it was.
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("ERROR");
                yield break;
            }
            loadData = request.downloadHandler.data;
            // WriteAllBytes overwrites an existing file but does not create folders, so the
            // copyFolder path must already exist. An exception here is not caught on this branch.
            File.WriteAllBytes(toPath, loadData);
        }
        else
        {
            // Any read or write exception on the file-path branch is logged and swallowed.
            // CreateModel later reads whatever is on disk.
            try
            {
                Debug.LogError(toPath);
                loadData = File.ReadAllBytes(findFile);
                File.WriteAllBytes(toPath, loadData);
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    #endregion


    #region [GetModel methode]

    /// <summary>
    /// 主語タイプから助動詞リストを取得するメソッド
    /// </summary>
    /// <param name="subjecttype">主語のタイプ</param>
    /// <returns>助動詞のドロップダウン情報</returns>
    private List<string> GetAuxiliaryVerbList(Common.SUBJECTTYPE subjecttype, bool isWho = false)
    {
        // "-----" always comes first, which keeps index 0 as the "nothing picked" option in every
        // list these helpers build.
        var list = new List<string>();
        list.Add("-----");
        // The Who list is fixed text in third-person forms. It ignores subjecttype and the CSV
        // data entirely.
        if (isWho)
        {
            list.Add("will");
            list.Add("can");
            list.Add("could");
            list.Add("should");
            list.Add("is going to");
            list.Add("was going to");
            list.Add("wants to");
            list.Add("wanted to");
            list.Add("has to");
            list.Add("had to");
        }
        else
        {
            // The subject's person type picks the column: _1stPerson, _3rdPersonSingler or
            // wordMultiple, with duplicates dropped. A person type with no case here gives a list
            // holding only "-----".
            switch (subjecttype)
            {
                case Common.SUBJECTTYPE.FARSTPARSON:
                    foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0)
                        {
                            list.Add(model._1stPerson);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.THIRDPARSON:
                    foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model._3rdPersonSingler)).ToArray().Length == 0)
                        {
                            list.Add(model._3rdPersonSingler);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.EORDMULTIPLE:
                    foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model.wordMultiple)).ToArray().Length == 0)
                        {
                            list.Add(model.wordMultiple);
                        }
                    }
                    break;
            }
        }
        // 選択リスト作成、作成したリストを返却

        return list;
    }

    /// <summary>
    /// 主語タイプから助動詞2リストを取得するメソッド
    /// </summary>
    /// <param name="subjecttype">主語のタイプ</param>
    /// <returns>助動詞2のドロップダウン情報</returns>
    private List<string> GetAuxiliaryVerbList2(Common.SUBJECTTYPE subjecttype)
    {
        var list = new List<string>();
        list.Add("-----");
        // Mirrors GetAuxiliaryVerbList over AuxiliaryVerbList2, with no Who variant.
        switch (subjecttype)
        {
            case Common.SUBJECTTYPE.FARSTPARSON:
                foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList2)
                {
                    if (list.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0)
                    {
                        list.Add(model._1stPerson);
                    }
                }
                break;
            case Common.SUBJECTTYPE.THIRDPARSON:
                foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList2)
                {
                    if (list.ToArray().Where(s => s.Equals(model._3rdPersonSingler)).ToArray().Length == 0)
                    {
                        list.Add(model._3rdPersonSingler);
                    }
                }
                break;
            case Common.SUBJECTTYPE.EORDMULTIPLE:
                foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList2)
                {
                    if (list.ToArray().Where(s => s.Equals(model.wordMultiple)).ToArray().Length == 0)
                    {
                        list.Add(model.wordMultiple);
                    }
                }
                break;
        }
        // 選択リスト作成、作成したリストを返却

        return list;
    }

    /// <summary>
    /// 主語タイプから動詞リストを取得するメソッド
    /// </summary>
    /// <param name="subjecttype">主語のタイプ</param>
    /// <returns>動詞のドロップダウン情報</returns>
    private List<string> GetVerbList(Common.SUBJECTTYPE subjecttype, bool isAuxiliaryVerb = false)
    {
        var list = new List<string>();
        list.Add("-----");
        // After an auxiliary, every case reads zyodousi with isShow set, so the person type does
        // not change the result.
        if (isAuxiliaryVerb)
        {
            switch (subjecttype)
            {
                case Common.SUBJECTTYPE.FARSTPARSON:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model.zyodousi)).ToArray().Length == 0 && model.isShow)
                        {
                            list.Add(model.zyodousi);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.THIRDPARSON:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model.zyodousi)).ToArray().Length == 0 && model.isShow)
                        {
                            list.Add(model.zyodousi);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.EORDMULTIPLE:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model.zyodousi)).ToArray().Length == 0 && model.isShow)
                        {
                            list.Add(model.zyodousi);
                        }
                    }
                    break;
            }
        }
        else
        {
            // Without an auxiliary, the person column is used, and any entry equal to "do" is
            // skipped.
            switch (subjecttype)
            {
                case Common.SUBJECTTYPE.FARSTPARSON:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model._1stPerson)).ToArray().Length == 0 && model._1stPerson != "do")
                        {
                            list.Add(model._1stPerson);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.THIRDPARSON:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model._3rdPersonSingler)).ToArray().Length == 0 && model._3rdPersonSingler != "do")
                        {
                            list.Add(model._3rdPersonSingler);
                        }
                    }
                    break;
                case Common.SUBJECTTYPE.EORDMULTIPLE:
                    foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
                    {
                        if (list.ToArray().Where(s => s.Equals(model.wordMultiple)).ToArray().Length == 0 && model.wordMultiple != "do")
                        {
                            list.Add(model.wordMultiple);
                        }
                    }
                    break;
            }
        }
        // 選択リスト作成、作成したリストを返却
        return list;
    }

    /// <summary>
    /// 文字列から助動詞のモデルを取得する処理
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private SuperQuickAuxiliaryVerbModel GetSuperQuickAuxiliaryVerbModel(string text)
    {
        // Matches the text against any of the three person forms, so one model is found whichever
        // form the dropdown shows. The first match wins.
        foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList)
        {
            if (model._1stPerson == text || model._3rdPersonSingler == text || model.wordMultiple == text)
            {
                return model;
            }
        }
        // An unmatched text such as "-----" falls back to AuxiliaryVerbList[2], so the list must
        // have at least three entries.
        return SuperQuickAppManager.Instance.AuxiliaryVerbList[2];
    }

    /// <summary>
    /// 文字列から助動詞2のモデルを取得する処理
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private SuperQuickAuxiliaryVerbModel GetSuperQuickAuxiliaryVerbModel2(string text)
    {
        // Unlike GetSuperQuickAuxiliaryVerbModel, this returns null when nothing matches, so a
        // caller has to check before dereferencing.
        foreach (SuperQuickAuxiliaryVerbModel model in SuperQuickAppManager.Instance.AuxiliaryVerbList2)
        {
            if (model._1stPerson == text || model._3rdPersonSingler == text || model.wordMultiple == text)
            {
                return model;
            }
        }
        return null;
    }

    /// <summary>
    /// 文字列から動詞のモデルを取得する処理
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private SuperQuickVerbModel GetVerbModel(string text)
    {
        // The zyodousi column is also checked, so verbs shown after an auxiliary still map back to
        // their model.
        foreach (SuperQuickVerbModel model in SuperQuickAppManager.Instance.VerdList)
        {
            if (model._1stPerson == text || model._3rdPersonSingler == text || model.wordMultiple == text || model.zyodousi == text)
            {
                return model;
            }
        }
        // An unmatched text, "-----" included, returns the first verb.
        return SuperQuickAppManager.Instance.VerdList[0];
    }

    /// <summary>
    /// 文字列から疑問詞のモデルを取得する処理
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private SuperQuickInterrogativeModel GetInterrogativeModel(string text)
    {
        // Exact EnText match. Labels missing from InterrogativeList fall back to its first entry.
        foreach (SuperQuickInterrogativeModel model in SuperQuickAppManager.Instance.InterrogativeList)
        {
            if (model.EnText == text)
            {
                return model;
            }
        }
        return SuperQuickAppManager.Instance.InterrogativeList[0];
    }


    #endregion


    #region [Change type method]

    /// <summary>
    /// 話す日地下漢字のタイプ変更イベントの処理
    /// </summary>
    public void ChangeType()
    {
        // The label shows the other choice. Pressing while it reads "ひらがな" switches to Hiragana
        // and relabels the button "漢字".
        if (TypeButtonText.text == "ひらがな")
        {
            TypeButtonText.text = "漢字";
            SuperQuickAppManager.Instance.texttype = Common.TextTypes.Hiragana;
        }
        else
        {
            TypeButtonText.text = "ひらがな";
            SuperQuickAppManager.Instance.texttype = Common.TextTypes.Kanji;
        }

        // NowtextModel is null after a failed match. The empty catch then leaves SubInput showing
        // its old text.
        try
        {
            SubInput.text = Common.ExtractText(NowtextModel.JpText, SuperQuickAppManager.Instance.texttype);
        }
        catch
        {

        }
    }

    /// <summary>
    /// 話す日地下漢字の変更イベントの処理
    /// </summary>
    public void ChangeLanguage()
    {
        // Pressing while the label reads "日本語" switches to English, and the reverse; the label
        // always names the language that is now spoken.
        if (SpeakLunText.text == "日本語")
        {
            SpeakLunText.text = "英語";
            isSpeakEnglish = true;
        }
        else
        {
            SpeakLunText.text = "日本語";
            isSpeakEnglish = false;
        }
    }

    /// <summary>
    /// ふきだしクリックイベント処理
    /// </summary>
    public void OnFukidasiClickFunc()
    {
        // This blocks repeat presses for the fixed two seconds set by SpeakButtonDisableCoroutine,
        // however long the speech actually lasts.
        if (isSpeaking)
        {
            Debug.LogWarning("OnFukidasiClickFunc() : しゃべり中なので何もしない.");
            return;
        }

        if (fukidasiAnimator != null)
        {
            fukidasiAnimator.SetTrigger("click");
        }

        string uttr = "";

        if (isSpeakEnglish)
        {
            // MainInput is spoken as it is, so "UNAVAILABLE" is spoken when nothing matched.
            uttr = MainInput.text;
            if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // speak.
                TextToSpeech tts = TextToSpeech.Instance;
                // The locale strings differ in form ("en-US" here, "ja_JP" below) and are passed
                // to the plugin exactly as written.
                tts.Setting("en-US", 1, speakSpeed);
                tts.StartSpeak(uttr);
            }
            else
            {
                // Off mobile, nothing is spoken here. A ShareData record holding the counter,
                // language id, rate and text is saved through DataShareUtils.
                ShareData sa = new ShareData()
                {
                    updateCount = DataShareUtils.Counter,
                    languageIdNum = (int)SuperQuickLanguageIds.English,
                    rate = speakSpeed,
                    speechText = uttr
                };
                DataShareUtils.Instance.SaveShareData(sa);
            }

        }
        else
        {
            uttr = SubInput.text;

            // speak.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // speak.
                var tts = TextSpeech.TextToSpeech.Instance;
                tts.Setting("ja_JP", 1, speakSpeed);
                tts.StartSpeak(uttr);
            }
            else
            {
                ShareData sa = new ShareData()
                {
                    updateCount = DataShareUtils.Counter,
                    languageIdNum = (int)SuperQuickLanguageIds.Japanese,
                    rate = speakSpeed,
                    speechText = uttr
                };
                DataShareUtils.Instance.SaveShareData(sa);
            }

        }

        // The lockout starts on every platform, even when the text only went into ShareData.
        StartCoroutine(SpeakButtonDisableCoroutine());

        Debug.Log("OnFukidasiClickFunc() : ふきだしクリック → Speak!(" + uttr + ")");
    }

    /// <summary>
    /// インプットを表示/非表示変更処理
    /// </summary>
    public void OnClickMainInputActiv()
    {
        // Pressing while the label reads "ON" shows the input and relabels it "OFF", and the
        // reverse.
        if (MainInputText.text == "ON")
        {
            MainInputText.text = "OFF";
            MainInput.gameObject.SetActive(true);
        }
        else
        {
            MainInputText.text = "ON";
            MainInput.gameObject.SetActive(false);
        }
    }
    public void OnClickSubnputActiv()
    {
        // Same toggle for SubInput, using its own label as the state.
        if (SubInputText.text == "ON")
        {
            SubInputText.text = "OFF";
            SubInput.gameObject.SetActive(true);
        }
        else
        {
            SubInputText.text = "ON";
            SubInput.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// スライダー変更イベント処理
    /// </summary>
    public void OnSpeakSpeedSliderValueChanged()
    {
        // The value is truncated toward zero, so a slider at 1.9 gives a rate of 1.
        speakSpeed = (int)settingSpeakSpeedSlider.value;
    }

    public void onSettings()
    {
        // Flips the settings panel between shown and hidden.
        if (Setting.activeSelf)
        {
            Setting.SetActive(false);
        }
        else
        {
            Setting.SetActive(true);
        }
    }

    /// <summary>
    /// URLを開くイベント処理
    /// </summary>
    public void OnUrlButtonClickFunc()
    {
        // Opens a fixed web page through Application.OpenURL.
        Application.OpenURL("https://www.learning-site.example/");
    }

    /// <summary>
    /// プルダウンメニューのオンオフ機能
    /// </summary>
    public void DropdownOnOff()
    {
        // A label reading "OFF" means the next press hides the interrogative dropdown and relabels
        // it "ON".
        if (TropDownOnoffText.text == "OFF")
        {
            TropDownOnoffText.text = "ON";
            InterrogativeDropdown.gameObject.SetActive(false);
        }
        else
        {
            TropDownOnoffText.text = "OFF";
            InterrogativeDropdown.gameObject.SetActive(true);
        }
    }
    public void DropdownOnOff2()
    {
        // Same toggle for the subject dropdown.
        if (TropDownOnoffText2.text == "OFF")
        {
            TropDownOnoffText2.text = "ON";
            SubjectDropdown.gameObject.SetActive(false);
        }
        else
        {
            TropDownOnoffText2.text = "OFF";
            SubjectDropdown.gameObject.SetActive(true);
        }
    }
    public void DropdownOnOff3()
    {
        // This one toggles the auxiliary dropdown's parent object, so everything under that parent
        // is shown or hidden with it.
        if (TropDownOnoffText3.text == "OFF")
        {
            TropDownOnoffText3.text = "ON";
            AuxiliaryVerbDropdown.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            TropDownOnoffText3.text = "OFF";
            AuxiliaryVerbDropdown.transform.parent.gameObject.SetActive(true);
        }
    }
    public void DropdownOnOff4()
    {
        // Same toggle for the verb dropdown.
        if (TropDownOnoffText4.text == "OFF")
        {
            TropDownOnoffText4.text = "ON";
            VerbDropdown.gameObject.SetActive(false);
        }
        else
        {
            TropDownOnoffText4.text = "OFF";
            VerbDropdown.gameObject.SetActive(true);
        }
    }

    #endregion


    #region [Other method]

    /// <summary>
    /// SpeakButton連続クリック防止処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator SpeakButtonDisableCoroutine()
    {
        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを禁止");
        // Set before the wait and cleared after it, so OnFukidasiClickFunc refuses clicks for two
        // seconds.
        isSpeaking = true;

        yield return new WaitForSeconds(2.0f);

        isSpeaking = false;
        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを許可");
    }

    #endregion
}
