/*
 * Drives a sentence-building screen. The player picks a subject, a verb (a base word, then one of
 * its variations) and an object from scrollable lists, and the controller builds English and
 * Japanese sentences from them, shows them and speaks one of them. On Android and iPhone, Start
 * copies the CSV data from streaming assets into internal storage using coroutines.
 * GameMainCoroutine waits for those copies, lets a SentencePatternManager load the data, then
 * wires the three parts controllers. Every selection change goes through OnChangeIndexFunc, which
 * swaps in the next compatible subject, verb or object when a choice conflicts, then rebuilds the
 * sentence. State is shared through Commons (category, Japanese text type, person type) and
 * through the PlayerPrefs "LANGAGE" key, which switches most methods between a Japanese and an
 * English branch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using SentenceCreatorUtils;
using static ModelCommons;
using SentenceCreatorModels;

using TextSpeech;


public class GameMainController : MonoBehaviour
{
    /// <summary>
    /// The verb parts controller has two areas, set up with 2 in GameMainCoroutine. Area 0 lists
    /// verbs by their base word; area 1 lists the variations of the current verb that belong to
    /// Commons.currentCategory.
    /// </summary>
    public const int VERB_WORD_INDEX = 0;
    public const int VERB_VARIATION_INDEX = 1;

    [SerializeField, Header("タイトル")]
    private UiTitleTextController svoTitleController;

    [SerializeField, Header("SVOパックコントローラー")]
    private UiSvoPacController svoPacController;

    [SerializeField, Header("文章テキスト表示コントローラー")]
    private UiSentenceAreaController uiSentenceAreaController;

    [SerializeField, Header("ふりがな／漢字切り替えボタン")]
    private Text kanjiModeButtonText;

    [SerializeField, Header("カテゴリーボタンのテキスト")]
    private Text categoriesButtonText;

    [SerializeField, Header("オーバーレイメニュー")]
    private UiOverlayMenuController overlayMenuController;

    [SerializeField, Header("EnglishVoice/JapaneseVoiceボタン")]
    private Button voiceSelectButton;

    [SerializeField, Header("表示／非表切り替えボタン")]
    private Text ViewButtonText;

    [SerializeField]
    private Text voiceSelectButtonText;

    /// <summary>
    /// Toggled by OnSpeakButtonClickFunc. It decides which sentence text and which speech language
    /// OnFukidasiClickFunc uses, and which label the voice button shows.
    /// </summary>
    bool isSpeakEnglish = true;


    //オーバーレイメニュー用パラメータ辞書
    private Dictionary<UiOverlayMenuController.MenuParamIds, object> menuParamsDic = new Dictionary<UiOverlayMenuController.MenuParamIds, object>();

    /// <summary>
    /// Passed as the rate to TextToSpeech.Setting on mobile or to ShareData elsewhere. It is sent
    /// to and read back from the settings menu through menuParamsDic.
    /// </summary>
    int speakSpeed = 1;

    /// <summary>
    /// JapaneseText is refreshed by DecideSpeakTextJp_2 and handed to the pencil menu; EnglishText
    /// is refreshed by DecideSpeakTextEn. InputText holds typed text from OnChangeInput. When it is
    /// not empty it replaces the generated sentence for speech. UpdateSentenceArea and
    /// OnClickSelectKanjiMode clear it.
    /// </summary>
    string JapaneseText = "";
    string EnglishText = "";
    string InputText = "";

    /// <summary>
    /// Starts at SVO and is advanced by a title click. It decides which verbs
    /// GetValidVerbModelsFromSentencePattern returns.
    /// </summary>
    private ModelCommons.SentencePatterns currentSentencePattern { get; set; } = ModelCommons.SentencePatterns.SVO;

    [SerializeField]
    private Image speakImage;

    [SerializeField]
    private Animator fukidasiAnimator;

    /// <summary>
    /// Assigned in GameMainCoroutine. The three model arrays below are replaced together with it.
    /// The parts controllers' word indices point into these arrays, so an array must not be
    /// replaced without also resetting its controller's texts and objects, as OnTitleTextClickFunc
    /// does through ReflectModelToView.
    /// </summary>
    private SentencePatternManager sentenceMan;
    private SubjectModel[] subjectModels;
    private VerbModel[] verbModels;
    private ObjectModel[] objectModels;
    /// <summary>
    /// Index into verbModels of the verb shown in verb area 0. The handlers keep it in step with
    /// VerbPartsController's area-0 index, and SetVerbVariationUiTexts is called with it.
    /// </summary>
    private int currentVerbIndex;

    /// <summary>
    /// Set for two seconds by SpeakButtonDisableCoroutine. While it is true, OnFukidasiClickFunc
    /// returns without speaking.
    /// </summary>
    bool isSpeaking;
    bool isChangeV;
    ModelCommons.SubjectPersonTypes personType_befor;

    /// <summary>
    /// Names are given without extension; LoadTextFiles appends ".csv". Each name starts one copy
    /// coroutine, so on mobile 1 subject, 24 verb and 1 object file are copied.
    /// </summary>
    private string[] subjectFileNames = new string[] { "Subjects" };
    private string[] objectFileNames = new string[] { "Objects" };
    private string[] verbFileNames = new string[] { "VerbBeNounPerson01", "VerbBeNounPerson02", "VerbBePerson00", "VerbBePerson01",
                                            "VerbBePerson02", "VerbBeThings00", "VerbBeThings01", "VerbBeThings02", "VerbDo01",
                                            "VerbDrink", "VerbEat", "VerbGet01", "VerbGet02", "VerbGo", "VerbHave01", "VerbLike01",
                                            "VerbLive01","VerbLook01", "VerbTake01", "VerbThink01",
                                            "VerbWait01", "VerbWalk01", "VerbWant01","VerbWatch01" };

    /// <summary>
    /// Fetched from TextToSpeech.Instance at the end of GameMainCoroutine and used only on Android
    /// and iPhone.
    /// </summary>
    private TextToSpeech textToSpeech;

    private List<string> mPermissionsList = new List<string>();
    /// <summary>
    /// Handles of the copy coroutines started in Start. GameMainCoroutine yields on each one before
    /// it builds the SentencePatternManager.
    /// </summary>
    private List<Coroutine> copyCoroutines = new List<Coroutine>();
    static readonly string[] PERMISSIONS = new string[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" };

    /// <summary>
    /// Wires the sentence-area and title click callbacks, starts the file copies on mobile, and
    /// then starts GameMainCoroutine. The copies must be started first because GameMainCoroutine
    /// reads copyCoroutines after waiting one frame.
    /// </summary>
    private void Start()
    {
        // UI初期化
        uiSentenceAreaController.PencilClickAction = () =>
        {
            OnPencilClickFunc();
        };

        uiSentenceAreaController.ClipClickAction = () =>
        {
            OnClipClickFunc();
        };

        svoTitleController.TitleTextClickAction = () =>
        {
            OnTitleTextClickFunc();
        };

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //文章パターン取得
            FileUtils.CheckFile();
            string loginText = PlayerPrefs.GetString("LOGINDATA", "{}");
            LoginData loginData = JsonUtility.FromJson<LoginData>(loginText);
            string stg_prod;
            // With no saved login, the default "{}" selects the "Stg" folder, as does a login
            // whose APP_1 is 0. Any other APP_1 value, for example 1, selects "Prod".
            if (loginText == "{}" || loginData.APP_1 == 0) stg_prod = "Stg"; else stg_prod = "Prod";

            // AssetLoader tells a web request from a plain file read by whether the source path
            // parses as an absolute URI, so the same call handles both forms of streaming assets
            // path.
            string svoStreamingAssets = Path.Combine(Application.streamingAssetsPath, "Datas", "Csv/QuickBasics/" + stg_prod);
            string SStreamingAssets = Path.Combine(svoStreamingAssets, "Subjects");
            string VStreamingAssets = Path.Combine(svoStreamingAssets, "Verbs");
            string OStreamingAssets = Path.Combine(svoStreamingAssets, "Objects");

            // The third argument is the destination folder inside internal storage. It repeats the
            // source layout under "StreamingAssets", the folder GameMainCoroutine gives to
            // SentencePatternManager as its root on mobile.
            LoadTextFiles(SStreamingAssets, subjectFileNames, "StreamingAssets/Datas/Csv/QuickBasics/" + stg_prod + "/Subjects/");
            LoadTextFiles(VStreamingAssets, verbFileNames, "StreamingAssets/Datas/Csv/QuickBasics/" + stg_prod + "/Verbs/");
            LoadTextFiles(OStreamingAssets, objectFileNames, "StreamingAssets/Datas/Csv/QuickBasics/" + stg_prod + "/Objects/");
        }

        StartCoroutine(GameMainCoroutine());
    }

    /// <summary>
    /// 必要となる権限をまとめてリクエストする
    /// </summary>
    /// <param name="permissions"></param>
    public void RequestPermissions(string[] permissions)
    {
        // Collects each permission that RuntimePermissionHelper reports as not granted, then asks
        // for all collected ones in a single request. If every permission is already held, no
        // request is made.
        foreach (var permission in permissions)
        {
            if (!RuntimePermissionHelper.HasPermission(permission))
            {
                mPermissionsList.Add(permission);
            }
        }
        if (mPermissionsList.Count != 0)
        {
            RuntimePermissionHelper.RequestPermission(mPermissionsList.ToArray());
        }
    }

    /// <summary>
    /// For each name it starts one AssetLoader with the path
    /// "&lt;fullpathName&gt;/&lt;name&gt;.csv", for example ".../Verbs/VerbEat.csv", and stores the
    /// handle so the caller can wait on it. An empty name list starts nothing.
    /// </summary>
    public void LoadTextFiles(string fullpathName, string[] fileNames, string copyFolder)
    {
        foreach (var fileName in fileNames)
        {
            string filePath = fullpathName + "/" + fileName + ".csv";

            copyCoroutines.Add(StartCoroutine(AssetLoader(filePath, copyFolder)));
        }
    }

    /// <summary>
    /// Copies one file into internal storage. A URI source is fetched with UnityWebRequest;
    /// anything else is read with File.ReadAllBytes. On failure nothing is written and the
    /// coroutine ends, and GameMainCoroutine, which only waits for it, still goes on.
    /// </summary>
    static IEnumerator AssetLoader(string findFile, string copyFolder)
    {
        bool isUrl = Uri.IsWellFormedUriString(findFile, UriKind.Absolute);
        // Starts as an empty array and is filled only by a successful read or download.
        byte[] bytes = new byte[] { };
        string[] pathParts = findFile.Split("/");
        // The copy keeps only the last path segment as its file name. For example,
        // ".../Verbs/VerbEat.csv" with copyFolder "StreamingAssets/Datas/Csv/QuickBasics/Prod/Verbs/"
        // ends up as "<internal
        // dir>/StreamingAssets/Datas/Csv/QuickBasics/Prod/Verbs/VerbEat.csv".
        var toPath = FileUtils.GetInternalStrageDirectory() + "/" + copyFolder + "/" + pathParts[pathParts.Length - 1];

        if (isUrl)
        {
            // 通常の Web 通信の場合
            using var request = UnityWebRequest.Get(findFile);
            // Suspends the coroutine until the request finishes. The using declaration disposes
            // the request when the coroutine ends.
            yield return request.SendWebRequest();

            // Only a successful result is written. Any other result is logged and the coroutine
            // stops without creating the destination file.
            if (request.result == UnityWebRequest.Result.Success)
            {
                bytes = request.downloadHandler.data;

                // File.WriteAllBytes replaces an existing copy, so each launch refreshes the
                // internal files from streaming assets.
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
            //Android ローカルの場合
            try
            {
                Debug.LogError(toPath);
                // The whole source file is read into memory and then written in one call. Any
                // exception from either step lands in the catch below.
                bytes = File.ReadAllBytes(findFile);
                File.WriteAllBytes(toPath, bytes);
            }
            catch (Exception e)
            {
                // A failed copy is logged. That file is then missing for the SentencePatternManager
                // that reads the internal copy.
                Debug.LogError(e.Message);
                yield break;
            }
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Leaves this screen by loading the scene named "TOP".
    /// </summary>
    public void BackTOP()
    {
        SceneManager.LoadScene("TOP");
    }

    IEnumerator GameMainCoroutine()
    {
        // Waiting one frame gives the copy coroutines started in Start a chance to run first; each
        // is then awaited, so the files are complete when loading begins.
        yield return null;
        foreach (var copy in copyCoroutines) yield return copy;

        // On mobile the manager reads the copies in internal storage. Elsewhere Start copies
        // nothing, so copyCoroutines is empty and the manager reads streamingAssetsPath directly.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            sentenceMan = new SentencePatternManager(FileUtils.GetInternalStrageDirectory() + "/StreamingAssets");
        }
        else
        {
            sentenceMan = new SentencePatternManager(Application.streamingAssetsPath);
        }

        // Loading is started and then polled once per frame. Nothing below runs until isLoaded
        // becomes true.
        sentenceMan.StartLoadDatas();
        while (!sentenceMan.isLoaded)
        {
            yield return null;
        }

        // Order matters here: verbs are filtered by sentence pattern first, and the subjects and
        // objects are then derived from those verbs.
        verbModels = sentenceMan.GetValidVerbModelsFromSentencePattern(currentSentencePattern);
        subjectModels = sentenceMan.GetValidSubjectModelsFormVerbModels(verbModels);
        objectModels = sentenceMan.GetValidObjectModelsFromVerbModels(verbModels);

        // Subject and object each get one area (index 0) with both arrows hidden. They change only
        // through their own index changes, which are reported to OnChangeIndexFunc.
        svoPacController.SubjectPartsController.Setup(SvoTypes.Subject, 1);
        svoPacController.SubjectPartsController.SetActivePrevArrow(0, false);
        svoPacController.SubjectPartsController.SetActiveNextArrow(0, false);
        svoPacController.SubjectPartsController.OnChangeIndex.AddListener(OnChangeIndexFunc);

        svoPacController.ObjectPartsController.Setup(SvoTypes.Object, 1);
        svoPacController.ObjectPartsController.SetActivePrevArrow(0, false);
        svoPacController.ObjectPartsController.SetActiveNextArrow(0, false);
        svoPacController.ObjectPartsController.OnChangeIndex.AddListener(OnChangeIndexFunc);

        // Verb area 0 shows only its next arrow and area 1 shows only its prev arrow. The arrows
        // switch between word list and variation list through OnVerbNextArrowClickFunc and
        // OnVerbPrevArrowClickFunc.
        svoPacController.VerbPartsController.Setup(SvoTypes.Verb, 2);
        svoPacController.VerbPartsController.SetActivePrevArrow(VERB_WORD_INDEX, false);
        svoPacController.VerbPartsController.SetActiveNextArrow(VERB_WORD_INDEX, true);
        svoPacController.VerbPartsController.SetActivePrevArrow(VERB_VARIATION_INDEX, true);
        svoPacController.VerbPartsController.SetActiveNextArrow(VERB_VARIATION_INDEX, false);
        svoPacController.VerbPartsController.OnChangeIndex.AddListener(OnChangeIndexFunc);
        svoPacController.VerbPartsController.OnNextArrowClick.AddListener(OnVerbNextArrowClickFunc);
        svoPacController.VerbPartsController.OnPrevArrowClick.AddListener(OnVerbPrevArrowClickFunc);

        textToSpeech = TextToSpeech.Instance;

        // ReflectModelToView fills the lists and picks currentVerbIndex. SetVerbVariationUiTexts
        // then fills area 1, starting at its first entry. Both must run before UpdateSentenceArea,
        // because the sentence builders read the current variation object from area 1.
        ReflectModelToView();
        SetVerbVariationUiTexts(currentVerbIndex, true);

        svoTitleController.SetSentencePattern(verbModels[currentVerbIndex].sentencePattern);

        UpdateSentenceArea();
    }

    /// <summary>
    /// Loads subject, object and verb word labels and models into the parts controllers in the
    /// display language. It selects the first verb whose relation ID the current object has, hides
    /// the variation area, and moves the subject forward if that verb rejects it. The verb's
    /// variations are not filled here; callers follow with SetVerbVariationUiTexts.
    /// </summary>
    private void ReflectModelToView()
    {
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {           
            // 主語要素Ui
            string[] subjectTexts = subjectModels.Select(m => m.textJp.Replace(" ", "")).ToArray();
            // Half-width spaces are removed from the Japanese subject labels, while the object
            // labels keep theirs.
            svoPacController.SubjectPartsController.SetTexts(0, subjectTexts);
            svoPacController.SubjectPartsController.SetObjects(0, subjectModels);


            // 目的語要素Ui
            string[] objectTexts = objectModels.Select(m => m.textJp).ToArray();
            svoPacController.ObjectPartsController.SetTexts(0, objectTexts);
            svoPacController.ObjectPartsController.SetObjects(0, objectModels);

            // 動詞原形文字列
            string[] verbTexts = verbModels.Select(m => m.variations[0].verbTextJp).ToArray();
            // Each verb is labelled with the Japanese text of its first variation.
            svoPacController.VerbPartsController.SetTexts(VERB_WORD_INDEX, verbTexts);
            svoPacController.VerbPartsController.SetObjects(VERB_WORD_INDEX, verbModels);
            svoPacController.VerbPartsController.SetActive(VERB_WORD_INDEX, true);

            // Falls back to 0 when no verb matches the current object's relation IDs.
            currentVerbIndex = GetVerbIndexByRelationId(verbModels);
            svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
            svoPacController.VerbPartsController.SetActive(VERB_VARIATION_INDEX, false);

            // 主語<->動詞 チェック・補正
            int verbIndex = currentVerbIndex;
            SubjectModel currentSubject = svoPacController.SubjectPartsController.GetCurrentObject(0) as SubjectModel;
            if (!(verbModels[verbIndex].IsValidSubject(currentSubject)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** *** 主語(" + currentSubject.textJp + ")は動詞(" + verbModels[verbIndex].relationIdName + ")で使えない！");
                int svIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
                // Cyclic scan that starts one past the current subject and checks each subject at
                // most once. With 5 subjects and current index 3 it checks 4, 0, 1, 2, 3. If none
                // is valid for the verb, the subject selection is left as it was.
                for (int i = 0; i < subjectModels.Length; i++)
                {
                    svIndex = (svIndex + 1) % subjectModels.Length;
                    if (verbModels[verbIndex].IsValidSubject(subjectModels[svIndex]))
                    {
                        Debug.Log("OnChangeIndexFunc() : 主語を変更 " + subjectModels[svIndex].textJp + "(index=" + svIndex + ")");
                        svoPacController.SubjectPartsController.SetCurrentWordIndex(0, svIndex);
                        break;
                    }
                }
            }
        }
        else
        {
            // 主語要素Ui
            string[] subjectTexts = subjectModels.Select(m => m.textEn).ToArray();
            svoPacController.SubjectPartsController.SetTexts(0, subjectTexts);
            svoPacController.SubjectPartsController.SetObjects(0, subjectModels);

            // 目的語要素Ui
            string[] objectTexts = objectModels.Select(m => m.textEn1).ToArray();
            // Objects start with their textEn1 labels. ChangeSubjectIndex later switches to
            // textEn2 when the chosen subject is not single.
            svoPacController.ObjectPartsController.SetTexts(0, objectTexts);
            svoPacController.ObjectPartsController.SetObjects(0, objectModels);
            
            // 動詞原形文字列
            List<V> verbTexts1 = new List<V>();
            // Each English verb button gets three forms: first person, third person singular and
            // plural. Each form is the person word, plus the English complement only when the
            // AfterBe flag is set, plus nextTextEn when present. For example, word "am" with
            // AfterBe set, complement "happy" and no next text gives "am happy"; without AfterBe
            // it gives just "am".
            foreach (VerbModel m in verbModels)
            {
                VerbModelVariation v = m.variations[0];
                V buttonData = new V();
                string variationText = "?";
                string word1stPerson = v.word1stPerson;
                string word3rdPersonSingler = v.word3rdPersonSingler;
                string wordMultiple = v.wordMultiple;
                string complementText = v.complementTextEn;
                string complementText1 = "";
                if ((v.complementFlag & ComplementFlags.AfterBe) != 0) {
                    complementText1 = complementText;
                }

                variationText = word1stPerson + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                string variationText1 = word3rdPersonSingler + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                string variationText2 = wordMultiple + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                buttonData._1stPerson = variationText;
                buttonData._3rdPersonSingler = variationText1;
                buttonData.wordMultiple = variationText2;
       
                verbTexts1.Add(buttonData);

            }
            // Passes V records carrying all three person forms instead of a plain string array,
            // which is given as null.
            svoPacController.VerbPartsController.SetTexts(VERB_WORD_INDEX, null, verbTexts1.ToArray(), true);
            svoPacController.VerbPartsController.SetObjects(VERB_WORD_INDEX, verbModels);
            svoPacController.VerbPartsController.SetActive(VERB_WORD_INDEX, true);

            currentVerbIndex = GetVerbIndexByRelationId(verbModels);
            svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
            svoPacController.VerbPartsController.SetActive(VERB_VARIATION_INDEX, false);

            // 主語<->動詞 チェック・補正
            int verbIndex = currentVerbIndex;
            SubjectModel currentSubject = svoPacController.SubjectPartsController.GetCurrentObject(0) as SubjectModel;
            // Same forward search for a usable subject as in the Japanese branch, run after the
            // English labels are loaded.
            if (!(verbModels[verbIndex].IsValidSubject(currentSubject)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** *** 主語(" + currentSubject.textJp + ")は動詞(" + verbModels[verbIndex].relationIdName + ")で使えない！");
                int svIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
                for (int i = 0; i < subjectModels.Length; i++)
                {
                    svIndex = (svIndex + 1) % subjectModels.Length;
                    if (verbModels[verbIndex].IsValidSubject(subjectModels[svIndex]))
                    {
                        Debug.Log("OnChangeIndexFunc() : 主語を変更 " + subjectModels[svIndex].textJp + "(index=" + svIndex + ")");
                        svoPacController.SubjectPartsController.SetCurrentWordIndex(0, svIndex);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the first verb in the given array whose relationIdName the currently
    /// selected object has. It returns 0 when none matches, including for an empty array.
    /// </summary>
    private int GetVerbIndexByRelationId(VerbModel[] validVerbModels)
    {
        ObjectModel om = svoPacController.ObjectPartsController.GetCurrentObject(0) as ObjectModel;

        int ret = 0;
        for (int i = 0; i < validVerbModels.Length; i++)
        {
            if (om.HaveRelationIdName(validVerbModels[i].relationIdName))
            {
                ret = i;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Mirror of GetVerbIndexByRelationId. It returns the index of the first object that has the
    /// current verb's relation ID, or 0 when none does.
    /// </summary>
    private int GetObjectIndexByRelationId()
    {
        string relationIdName = (svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel).relationIdName;

        int ret = 0;
        for (int i = 0; i < objectModels.Length; i++)
        {
            if (objectModels[i].HaveRelationIdName(relationIdName))
            {
                ret = i;
                break;
            }
        }

        return ret;
    }

    /// <summary>
    /// Fills verb area 1 with those variations of verbModels[verbIndex] whose category equals
    /// Commons.currentCategory. It then sets the object area's additional text from the variation
    /// now selected. Without isResetVariationIndex, the area keeps whatever index it had before the
    /// list was replaced.
    /// </summary>
    private void SetVerbVariationUiTexts(int verbIndex, bool isResetVariationIndex = false)
    {
        if (verbIndex >= verbModels.Length)
        {
            Debug.LogError("SetVerbVariationUiTexts(" + verbIndex + ") : 引数(" + verbIndex + ")が配列の大きさ(" + verbModels.Length + ")より大きい.");
        }

        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            // Japanese labels use verbTextJpAddComplement, and the Japanese complement becomes the
            // object's additional text.
            VerbModelVariation[] variations = verbModels[verbIndex].variations.Where(v => v.category == Commons.currentCategory).ToArray();
            string[] vTexts = variations.Select(v => v.verbTextJpAddComplement).ToArray();
            svoPacController.VerbPartsController.SetTexts(VERB_VARIATION_INDEX, vTexts);
            svoPacController.VerbPartsController.SetObjects(VERB_VARIATION_INDEX, variations);
            Debug.Log("SetVerbVariationUiTexts(" + verbIndex + ") : テキスト数=" + vTexts.Length);

            if (isResetVariationIndex) svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_VARIATION_INDEX, 0);

            VerbModelVariation currentVerbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
            svoPacController.ObjectPartsController.SetAdditionalText(currentVerbVariation.complementTextJp);
        }
        else
        {
            VerbModelVariation[] variations = verbModels[verbIndex].variations.Where(v => v.category == Commons.currentCategory).ToArray();

            SubjectModel currentSubject = svoPacController.SubjectPartsController.GetCurrentObject(0) as SubjectModel;
            ModelCommons.SubjectPersonTypes personType = currentSubject.personType;
            List<V> verbTexts1 = new List<V>();

            // Same three-form construction as the English branch of ReflectModelToView, here
            // applied to every variation of the current category instead of only the first
            // variation.
            foreach (VerbModelVariation v in variations)
            {
                V buttonData = new V();
                string variationText = "?";
                string word1stPerson = v.word1stPerson;
                string word3rdPersonSingler = v.word3rdPersonSingler;
                string wordMultiple = v.wordMultiple;
                string complementText = v.complementTextEn;
                string complementText1 = "";

                //2020-12-29 be動詞補てん不要個所対応 start------------------------
                if ((v.complementFlag & ComplementFlags.AfterBe) != 0)
                {
                    complementText1 = complementText;
                }
                //2020-12-29 be動詞補てん不要個所対応 end--------------------------

                variationText = word1stPerson + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                string variationText1 = word3rdPersonSingler + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                string variationText2 = wordMultiple + (complementText1.Length > 0 ? " " + complementText1 : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                buttonData._1stPerson = variationText;
                buttonData._3rdPersonSingler = variationText1;
                buttonData.wordMultiple = variationText2;
            
                verbTexts1.Add(buttonData);            
            }
            svoPacController.VerbPartsController.SetTexts(VERB_VARIATION_INDEX, null, verbTexts1.ToArray(), true);
            svoPacController.VerbPartsController.SetObjects(VERB_VARIATION_INDEX, variations);

            if (isResetVariationIndex) svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_VARIATION_INDEX, 0);

            VerbModelVariation currentVerbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
            // A complement equal to "already" leaves the object's additional text empty in
            // English. Any other complement, including an empty one, is shown as it is.
            if(currentVerbVariation.complementTextEn != "already")
            {
                svoPacController.ObjectPartsController.SetAdditionalText(currentVerbVariation.complementTextEn);
            }
            else
            {
                svoPacController.ObjectPartsController.SetAdditionalText("");
            }
        }
    }

    /// <summary>
    /// Both branches pass the English sentence first and the Japanese one second. Japanese mode
    /// builds the Japanese text with DecideSpeakTextJp (kanji, space-separated); English mode uses
    /// DecideSpeakTextJp_2 (current text type, no spaces, ending in "。"). InputText is cleared so
    /// that a regenerated sentence, not stale typed text, is spoken next.
    /// </summary>
    private void UpdateSentenceArea()
    {
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            string sTextEn = DecideSpeakTextEn();
            string sTextJp = DecideSpeakTextJp();
            uiSentenceAreaController?.SetSentenceText(sTextEn, sTextJp);
        }
        else
        {
            string sTextJp = DecideSpeakTextJp_2();
            string sTextEn = DecideSpeakTextEn();
            uiSentenceAreaController?.SetSentenceText(sTextEn, sTextJp);
        }
        InputText = "";
    }

    /// <summary>
    /// Builds the Japanese sentence in subject, object, verb order, extracting each part with
    /// Commons.jpTextType. JapaneseText keeps the plain concatenation. The returned text adds "。"
    /// and drops all full-width and half-width spaces. For example, parts "A", "B" and "C" store
    /// "ABC" and return "ABC。".
    /// </summary>
    private string DecideSpeakTextJp_2()
    {
        int SIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
        string sText = CsvUtils.ExtractText(subjectModels[SIndex].textJp, Commons.jpTextType);

        VerbModelVariation verbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
        string vText = CsvUtils.ExtractText(verbVariation.verbTextJpAddComplement, Commons.jpTextType);

        int OIndex = svoPacController.ObjectPartsController.GetCurrentWordIndex(0);
        string oText = objectModels[OIndex].textJp;
        // A non-empty Japanese complement is put in front of the object text before extraction, so
        // ExtractText processes both as one string.
        if (!string.IsNullOrEmpty(verbVariation.complementTextJp))
        {
            oText = verbVariation.complementTextJp + oText;
        }
        string oText1 = CsvUtils.ExtractText(oText, Commons.jpTextType);

        JapaneseText = sText + oText1 + vText;
        return (sText + oText1 + vText + "。").Replace("　", "").Replace(" ", "");
    }

    /// <summary>
    /// Same parts and order as DecideSpeakTextJp_2, but always extracted as Kanji and joined with
    /// single spaces. It adds no "。" and does not update JapaneseText.
    /// </summary>
    private string DecideSpeakTextJp()
    {
        int SIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
        string sText = CsvUtils.ExtractText(subjectModels[SIndex].textJp, CsvUtils.TextTypes.Kanji);

        VerbModelVariation verbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
        string vText = CsvUtils.ExtractText(verbVariation.verbTextJpAddComplement, CsvUtils.TextTypes.Kanji);

        int OIndex = svoPacController.ObjectPartsController.GetCurrentWordIndex(0);
        string oText = objectModels[OIndex].textJp;
        if (!string.IsNullOrEmpty(verbVariation.complementTextJp))
        {
            oText = verbVariation.complementTextJp + oText;
        }
        string oText1 = CsvUtils.ExtractText(oText, CsvUtils.TextTypes.Kanji);

        string sentence = sText + " " + oText1 + " " + vText;
        Debug.Log("DecideSpeakTextJp() : '" + sentence + "'");

        return sentence;
    }

    private string DecideSpeakTextEn()
    {
        char c = ' ';
        int SIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
        ModelCommons.SubjectPersonTypes personType = subjectModels[SIndex].personType;
        string sText = subjectModels[SIndex].textEn;
        bool isSingle = subjectModels[SIndex].isSingleType;


        string vText = "?";
        VerbModelVariation verbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
        string verbWord = "?(be)";
        if (personType == ModelCommons.SubjectPersonTypes._1stPerson)
            verbWord = verbVariation.word1stPerson;
        if (personType == ModelCommons.SubjectPersonTypes._3rdPersonSingler)
            verbWord = verbVariation.word3rdPersonSingler;
        if (personType == ModelCommons.SubjectPersonTypes.wordMultiple)
            verbWord = verbVariation.wordMultiple;

        string verbComplement = verbVariation.complementTextEn;

        string verbComplementText1 = "";
        string verbComplementText2 = verbComplement;
        if ((verbVariation.complementFlag & ComplementFlags.AfterBe) != 0)
        {
            verbComplementText1 = verbComplement;
            verbComplementText2 = "";
        }
        vText = verbWord + (verbComplementText1.Length > 0 ? " " + verbComplementText1 : "") + (verbVariation.nextTextEn.Length > 0 ? " " + verbVariation.nextTextEn : "");

        // The object's English text depends on the current verb's relation ID and on whether the
        // subject is single. An empty result drops both the object and its leading space.
        VerbModel verbModel = svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel;
        int OIndex = svoPacController.ObjectPartsController.GetCurrentWordIndex(0);
        string oText = objectModels[OIndex].GetTextEnByRelationId(verbModel.relationIdName, isSingle);
        string speakText = sText + c + vText + (!string.IsNullOrEmpty(oText) ? c + oText : "") + (verbComplementText2.Length > 0 ? " " + verbComplementText2 : "") + ".";
        EnglishText = speakText;
        return speakText;
    }

    /// <summary>
    /// When the newly chosen subject is not valid for the current verb, the method scans forward
    /// cyclically for the next verb that accepts it, then refreshes the variation list without
    /// resetting its index. If no verb accepts the subject, the verb stays. The English branch also
    /// re-labels the objects by number and the verbs by person, and records the person type in
    /// Commons.
    /// </summary>
    private void ChangeSubjectIndex(int areaIndex, int newIndex)
    { 
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            // Validity is checked against the verb object held by verb area 0, the same one the
            // label refresh below keeps.
            if (!(svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel).IsValidSubject(subjectModels[newIndex]))
            {
                // 動詞を変更
                int vIndex = svoPacController.VerbPartsController.GetCurrentWordIndex(VERB_WORD_INDEX);
                for (int i = 0; i < verbModels.Length; i++)
                {
                    vIndex = (vIndex + 1) % verbModels.Length;
                    if (verbModels[vIndex].IsValidSubject(subjectModels[newIndex]))
                    {
                        Debug.Log("ChangeSubjectIndex() : 動詞を変更 " + verbModels[vIndex].variations[0].verbTextJp + "(index=" + vIndex + ")");
                        currentVerbIndex = vIndex;
                        svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
                        SetVerbVariationUiTexts(currentVerbIndex);
                        break;
                    }
                }
            }
        }
        else
        {
            // *** 動詞語頭切り替え
            if (!(svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel).IsValidSubject(subjectModels[newIndex]))
            {
                // 動詞を変更
                int vIndex = svoPacController.VerbPartsController.GetCurrentWordIndex(VERB_WORD_INDEX);
                for (int i = 0; i < verbModels.Length; i++)
                {
                    vIndex = (vIndex + 1) % verbModels.Length;
                    if (verbModels[vIndex].IsValidSubject(subjectModels[newIndex]))
                    {
                        Debug.Log("ChangeSubjectIndex() : 動詞を変更 " + verbModels[vIndex].variations[0].verbTextJp + "(index=" + vIndex + ")");
                        currentVerbIndex = vIndex;
                        svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
                        SetVerbVariationUiTexts(currentVerbIndex);
                        break;
                    }
                }
            }

            // The singular or plural choice reads the subject index now held by the controller.
            int sIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
            bool isSingle = subjectModels[sIndex].isSingleType;
            List<string> oTexts = new List<string>();
            foreach (ObjectModel m in objectModels)
            {
                if (isSingle)
                {
                    // Singular subjects get textEn1 object labels and the others get textEn2,
                    // while the object models stay the same.
                    oTexts.Add(m.textEn1);
                }
                else
                {
                    oTexts.Add(m.textEn2);
                }
            }

            // *** *** UI目的語文字列刷新
            svoPacController.ObjectPartsController.SetTexts(0, oTexts.ToArray());
            svoPacController.ObjectPartsController.SetObjects(0, objectModels);

            // Verb word labels are rebuilt with one form each, the one matching the subject's
            // person type, from the verb's first variation. Unmatched person types show "?(be)".
            ModelCommons.SubjectPersonTypes personType = (svoPacController.SubjectPartsController.GetCurrentObject(0) as SubjectModel).personType;
            List<string> vTexts = new List<string>();
            foreach (VerbModel m in verbModels)
            {
                VerbModelVariation v = m.variations[0];

                string verbWord = "?";
                string verbWord1 = "?(be)";
                if (personType == ModelCommons.SubjectPersonTypes._1stPerson)
                    verbWord1 = v.word1stPerson;
                if (personType == ModelCommons.SubjectPersonTypes._3rdPersonSingler)
                    verbWord1 = v.word3rdPersonSingler;
                if (personType == ModelCommons.SubjectPersonTypes.wordMultiple)
                    verbWord1 = v.wordMultiple;

                string verbComplement = v.complementTextEn;

                string verbComplementText = "";
                if ((v.complementFlag & ComplementFlags.AfterBe) != 0)
                {
                    verbComplementText = verbComplement;
                }

                verbWord = verbWord1 + (verbComplementText.Length > 0 ? " " + verbComplementText : "") + (v.nextTextEn.Length > 0 ? " " + v.nextTextEn : "");

                vTexts.Add(verbWord);
            }

            // *** *** UI動詞文字列刷新
            // Only the label texts are replaced. The objects attached to verb area 0 stay as they
            // were set in ReflectModelToView.
            svoPacController.VerbPartsController.SetTexts(VERB_WORD_INDEX, vTexts.ToArray());


            // Stored in Commons so that code outside this controller can read the current
            // subject's person type.
            Commons.subjectPersonTypes = personType;
            isChangeV = false;
        }
    }

    /// <summary>
    /// If the newly chosen object does not have the current verb's relation ID, the method scans
    /// forward cyclically from the current verb to the first verb whose relation ID that object
    /// has. It makes that verb current and refreshes its variations without resetting the index.
    /// Both language branches run the same logic.
    /// </summary>
    private void ChangeObjectIndex(int areaIndex, int newIndex)
    {
        isChangeV = true;
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            VerbModel currentVerb = svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel;
            if (!(objectModels[newIndex].HaveRelationIdName(currentVerb.relationIdName)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** 目的語(" + objectModels[newIndex].textJp + ")は動詞(" + currentVerb.relationIdName + ")の関係IDを持っていない！");
                int vIndex = svoPacController.VerbPartsController.GetCurrentWordIndex(VERB_WORD_INDEX);
                for (int i = 0; i < verbModels.Length; i++)
                {
                    vIndex = (vIndex + 1) % verbModels.Length;
                    if (objectModels[newIndex].HaveRelationIdName(verbModels[vIndex].relationIdName))
                    {
                        Debug.Log("OnChangeIndexFunc() : 動詞を変更 " + verbModels[vIndex].variations[0].verbTextJp + "(index=" + vIndex + ")");
                        currentVerbIndex = vIndex;
                        svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
                        SetVerbVariationUiTexts(currentVerbIndex);
                        break;
                    }
                }
            }
        }
        else
        {
            VerbModel currentVerb = svoPacController.VerbPartsController.GetCurrentObject(VERB_WORD_INDEX) as VerbModel;
            if (!(objectModels[newIndex].HaveRelationIdName(currentVerb.relationIdName)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** 目的語(" + objectModels[newIndex].textJp + ")は動詞(" + currentVerb.relationIdName + ")の関係IDを持っていない！");
                int vIndex = svoPacController.VerbPartsController.GetCurrentWordIndex(VERB_WORD_INDEX);
                for (int i = 0; i < verbModels.Length; i++)
                {
                    vIndex = (vIndex + 1) % verbModels.Length;
                    if (objectModels[newIndex].HaveRelationIdName(verbModels[vIndex].relationIdName))
                    {
                        Debug.Log("OnChangeIndexFunc() : 動詞を変更 " + verbModels[vIndex].variations[0].verbTextJp + "(index=" + vIndex + ")");
                        currentVerbIndex = vIndex;
                        svoPacController.VerbPartsController.SetCurrentWordIndex(VERB_WORD_INDEX, currentVerbIndex);
                        SetVerbVariationUiTexts(currentVerbIndex);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A change in area 0 repairs the subject and the object for the new verb, moves the category
    /// until the verb has it, updates the title and refreshes the variations. A change in area 1
    /// only refreshes the object's additional text from the chosen variation, which the final block
    /// does for both areas.
    /// </summary>
    private void ChangeVerbIndex(int areaIndex, int newIndex)
    {

        // *** 動詞語頭切り替え
        if (areaIndex == VERB_WORD_INDEX)
        {
            SubjectModel currentSubject = svoPacController.SubjectPartsController.GetCurrentObject(0) as SubjectModel;
            if (!(verbModels[newIndex].IsValidSubject(currentSubject)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** *** 主語(" + currentSubject.textJp + ")は動詞(" + verbModels[newIndex].relationIdName + ")で使えない！");
                int svIndex = svoPacController.SubjectPartsController.GetCurrentWordIndex(0);
                for (int i = 0; i < subjectModels.Length; i++)
                {
                    svIndex = (svIndex + 1) % subjectModels.Length;
                    if (verbModels[newIndex].IsValidSubject(subjectModels[svIndex]))
                    {
                        Debug.Log("OnChangeIndexFunc() : 主語を変更 " + subjectModels[svIndex].textJp + "(index=" + svIndex + ")");
                        svoPacController.SubjectPartsController.SetCurrentWordIndex(0, svIndex);
                        break;
                    }
                }
            }

            // Same cyclic forward search as for the subject, but over objects, keyed on the new
            // verb's relation ID.
            ObjectModel currentObject = svoPacController.ObjectPartsController.GetCurrentObject(0) as ObjectModel;
            if (!(currentObject.HaveRelationIdName(verbModels[newIndex].relationIdName)))
            {
                Debug.LogWarning("OnChangeIndexFunc() : *** *** 目的語(" + currentObject.textJp + ")は動詞(" + verbModels[newIndex].relationIdName + ")の関係IDを持っていない！");
                int oIndex = svoPacController.ObjectPartsController.GetCurrentWordIndex(0);
                for (int i = 0; i < objectModels.Length; i++)
                {
                    oIndex = (oIndex + 1) % objectModels.Length;
                    if (objectModels[oIndex].HaveRelationIdName(verbModels[newIndex].relationIdName))
                    {
                        Debug.Log("OnChangeIndexFunc() : 目的語を変更 " + objectModels[oIndex].textJp + "(index=" + oIndex + ")");
                        svoPacController.ObjectPartsController.SetCurrentWordIndex(0, oIndex);
                        break;
                    }
                }
            }

            // カテゴリ変更
            {
                Categories oldCategory = Commons.currentCategory;
                // Advances from the current category until the new verb has it, so that
                // SetVerbVariationUiTexts filters by a category the verb has. The button text is
                // rewritten only when the category actually moved.
                while (!verbModels[newIndex].ExistCategory(Commons.currentCategory))
                {
                    Commons.currentCategory = Commons.currentCategory.Next();
                }

                // カテゴリ文字列テキスト更新
                if (Commons.currentCategory != oldCategory)
                {
                    categoriesButtonText.text = Commons.currentCategory.ToShowString();
                }
            }

            // The title follows the selected verb's own sentence pattern.
            svoTitleController.SetSentencePattern(verbModels[newIndex].sentencePattern);

            currentVerbIndex = newIndex;
            SetVerbVariationUiTexts(currentVerbIndex);
        }

        {
            // The language rules match the end of SetVerbVariationUiTexts: Japanese shows the
            // Japanese complement, and English shows the English complement unless it is
            // "already".
            VerbModelVariation currentVerbVariation = svoPacController.VerbPartsController.GetCurrentObject(VERB_VARIATION_INDEX) as VerbModelVariation;
            if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
            {
                svoPacController.ObjectPartsController.SetAdditionalText(currentVerbVariation.complementTextJp);
            }
            else if(currentVerbVariation.complementTextEn != "already")
            {
                svoPacController.ObjectPartsController.SetAdditionalText(currentVerbVariation.complementTextEn);
            }
            else
            {
                svoPacController.ObjectPartsController.SetAdditionalText("");
            }


        }
    }

    /// <summary>
    /// One listener shared by all three parts controllers. It sends the change to the handler for
    /// its part, then always rebuilds the sentence, including any parts the handler moved.
    /// </summary>
    private void OnChangeIndexFunc(SvoTypes svoType, int areaIndex, int newIndex)
    {
        if (svoType == SvoTypes.Subject)
        {
            ChangeSubjectIndex(areaIndex, newIndex);
        }

        if (svoType == SvoTypes.Object)
        {
            ChangeObjectIndex(areaIndex, newIndex);
        }

        // 動詞部
        if (svoType == SvoTypes.Verb)
        {
            ChangeVerbIndex(areaIndex, newIndex);
        }

        UpdateSentenceArea();
    }

    /// <summary>
    /// Swaps verb area 0 for area 1 and refreshes the variations of the current verb, keeping the
    /// variation index. The sentence is not rebuilt here.
    /// </summary>
    private void OnVerbNextArrowClickFunc()
    {
        SimpleSoundManager.Instance.SePlay(SimpleSoundManager.SeIds.VerbSlide);
        Debug.Log("******** OnVerbNextArrowClickFunc()!!");
        svoPacController.VerbPartsController.SetActive(VERB_WORD_INDEX, false);
        svoPacController.VerbPartsController.SetActive(VERB_VARIATION_INDEX, true);
        SetVerbVariationUiTexts(currentVerbIndex);
    }

    /// <summary>
    /// Returns to the verb word list, resets the category to C1 and the variation index to 0, and
    /// rebuilds the category label and the sentence so that both match the reset.
    /// </summary>
    private void OnVerbPrevArrowClickFunc()
    {
        SimpleSoundManager.Instance.SePlay(SimpleSoundManager.SeIds.VerbSlide);
        Debug.Log("******** OnVerbPrevArrowClickFunc()!!");
        svoPacController.VerbPartsController.SetActive(VERB_WORD_INDEX, true);
        svoPacController.VerbPartsController.SetActive(VERB_VARIATION_INDEX, false);

        // 動詞カテゴリーを1に設定
        Commons.currentCategory = Categories.C1;
        SetVerbVariationUiTexts(currentVerbIndex, true);
        UpdateCategoryButtonText();

        UpdateSentenceArea();
    }

    /// <summary>
    /// Shows the variation list and advances the category at least once, continuing until the
    /// current verb has it, so each press moves to the verb's next category. The variations keep
    /// their index and the sentence is rebuilt.
    /// </summary>
    public void OnCategoryButtonClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        svoPacController.VerbPartsController.SetActive(VERB_WORD_INDEX, false);
        svoPacController.VerbPartsController.SetActive(VERB_VARIATION_INDEX, true);
        do
        {
            Commons.currentCategory = Commons.currentCategory.Next();
        } while (!verbModels[currentVerbIndex].ExistCategory(Commons.currentCategory));

        // カテゴリ文字列テキスト更新
        UpdateCategoryButtonText();

        SetVerbVariationUiTexts(currentVerbIndex);
        UpdateSentenceArea();
    }

    /// <summary>
    /// Writes the display string of Commons.currentCategory to the category button.
    /// </summary>
    private void UpdateCategoryButtonText()
    {
        categoriesButtonText.text = Commons.currentCategory.ToShowString();
    }

    /// <summary>
    /// Toggles Commons.jpTextType between Hiragana and Kanji. The button label names the other
    /// mode, the one the next press switches to.
    /// </summary>
    public void OnClickSelectKanjiMode()
    {
        // SVOテキスト漢字、ふりがな切り替え
        SimpleSoundManager.Instance.ButtonClickSePlay();
        if (Commons.jpTextType == CsvUtils.TextTypes.Hiragana)
        {
            Commons.jpTextType = CsvUtils.TextTypes.Kanji;
            kanjiModeButtonText.text = "ひらがな";
        }
        else
        {
            Commons.jpTextType = CsvUtils.TextTypes.Hiragana;
            kanjiModeButtonText.text = "漢字";
        }
        // This refreshes the text only. Unlike UpdateSentenceArea, it takes the English-mode
        // Japanese builder in both languages.
        uiSentenceAreaController?.SetSentenceText(DecideSpeakTextEn(), DecideSpeakTextJp_2());
        InputText = "";
    }


    /// <summary>
    /// Only flips the language for the next speech and relabels the voice button; nothing is spoken
    /// here.
    /// </summary>
    public void OnSpeakButtonClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();

        isSpeakEnglish = !isSpeakEnglish;
        voiceSelectButtonText.text = isSpeakEnglish ? "English Voice" : "Japanese Voice";
    }

    /// <summary>
    /// Opens a fixed web page through Application.OpenURL.
    /// </summary>
    public void OnUrlButtonClickFunc()
    {
        Application.OpenURL(@"https://app-site.example/");
    }

    /// <summary>
    /// Opens the simple input menu with the default text, the current speakable English and
    /// Japanese texts and a false Modified flag. In Japanese mode the default is the English
    /// sentence without tags; in English mode it is the Japanese sentence. The menu writes its
    /// results back into the same dictionary, which the close callback reads.
    /// </summary>
    private void OnPencilClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        menuParamsDic.Clear();
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextEn, uiSentenceAreaController.GetSentenceTextSpeakableEn());
        
        string defaultEnString = "";
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            defaultEnString = CsvUtils.GetTextWithoutTag(DecideSpeakTextEn());
        }
        else
        {
            defaultEnString = CsvUtils.GetTextWithoutTag(DecideSpeakTextJp_2());
        }
        menuParamsDic.Clear();
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextEnDefault, defaultEnString);
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextEn, uiSentenceAreaController.GetSentenceTextSpeakableEn());
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextJp, uiSentenceAreaController.GetSentenceTextSpeakableJp());
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SimpleInputModified, false);
        Debug.Log("------------------- えんぴつがクリックされた時");
        overlayMenuController.OpenMenu(UiOverlayMenuController.MenuIds.SimpleInputMenu, menuParamsDic,
        () =>
        {
            Debug.Log("------------------- 閉じる");
            // Unboxing cast: the menu must leave a bool under this key. Edited texts are applied
            // only when it is true and the English text is not empty.
            bool isModified = (bool)(menuParamsDic[UiOverlayMenuController.MenuParamIds.SimpleInputModified]);
            if (isModified)
            {
                string changedTextEn = menuParamsDic[UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextEn] as string;
                string changedTextJp = menuParamsDic[UiOverlayMenuController.MenuParamIds.SimpleInputSentenceTextJp] as string;
                if (!string.IsNullOrEmpty(changedTextEn))
                {
                    uiSentenceAreaController.SetSentenceText(changedTextEn, changedTextJp);
                }
            }

        }, null, JapaneseText);


    }

    /// <summary>
    /// Puts the same clipboard text into both the English and the Japanese slots. An empty
    /// clipboard changes nothing.
    /// </summary>
    private void OnClipClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        // クリップボードからペースト
        string clipText = GUIUtility.systemCopyBuffer;
        if (!string.IsNullOrEmpty(clipText))
        {
            uiSentenceAreaController.SetSentenceText(clipText, clipText);
        }
    }

    /// <summary>
    /// Moves to the next sentence pattern, skipping None, and reloads the three model arrays for
    /// it. It then rebuilds the lists, resets the category to C1 and the variation index to 0, and
    /// redraws the sentence and title. The arrays must be replaced before ReflectModelToView
    /// indexes them, and the category must be reset before SetVerbVariationUiTexts filters by it.
    /// </summary>
    private void OnTitleTextClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();

        // 文の型を切り替え
        currentSentencePattern = currentSentencePattern.Next();

        // SentencePatternsのZEROを飛ばす
        if (currentSentencePattern == SentencePatterns.None)
        {
            currentSentencePattern = currentSentencePattern.Next();
        }

        // SVO/MODELを再取得
        verbModels = sentenceMan.GetValidVerbModelsFromSentencePattern(currentSentencePattern);
        subjectModels = sentenceMan.GetValidSubjectModelsFormVerbModels(verbModels);
        objectModels = sentenceMan.GetValidObjectModelsFromVerbModels(verbModels);

        // Set to 0 here, but ReflectModelToView then replaces it with the first verb that matches
        // the current object.
        currentVerbIndex = 0;
        ReflectModelToView();

        // カテゴリを切り替え
        Commons.currentCategory = Categories.C1;
        UpdateCategoryButtonText();
        SetVerbVariationUiTexts(currentVerbIndex, true);

        UpdateSentenceArea();

        // Unlike ChangeVerbIndex, the title here comes from the pattern that was chosen, not from
        // the selected verb.
        svoTitleController.SetSentencePattern(currentSentencePattern);
    }

    /// <summary>
    /// Passes the current speed into the settings menu. On close, the callback unboxes the value as
    /// an int, so the menu must leave an int under that key.
    /// </summary>
    public void OnSettingsButtonClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        menuParamsDic.Clear();
        menuParamsDic.Add(UiOverlayMenuController.MenuParamIds.SettingSpeakSpeed, speakSpeed);

        Debug.Log("------------------- ギアがクリックされた時");
        overlayMenuController.OpenMenu(UiOverlayMenuController.MenuIds.SettingsMenu, menuParamsDic,
        () =>
        {
            // 再生速度取得
            speakSpeed = (int)(menuParamsDic[UiOverlayMenuController.MenuParamIds.SettingSpeakSpeed]);
        }, null);
    }

    /// <summary>
    /// Starts an external process on the PDF path that Resident provides.
    /// </summary>
    public void OnPdfButtonClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();

        System.Diagnostics.Process.Start(Resident.PdfFilePath);
    }

    /// <summary>
    /// Starts an external editor process on the text file path held by the Resident singleton.
    /// </summary>
    public void OnMemoButtonClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();

        System.Diagnostics.Process.Start("notepad.exe", SingletonMonoBehaviour<Resident>.Instance.TxtFilePath);

    }

    /// <summary>
    /// Ignored while the two-second lock is active. Typed InputText takes priority over the
    /// generated sentence. On Android and iPhone the text goes to TextToSpeech with "en-US" or
    /// "ja_JP" and the current speed. Elsewhere a ShareData record with DataShareUtils.Counter, the
    /// language and the speed is saved for another process to speak. The lock starts on every
    /// platform.
    /// </summary>
    public void OnFukidasiClickFunc()
    {
        if (this.isSpeaking)
        {
            Debug.LogWarning("OnFukidasiClickFunc() : しゃべり中なので何もしない.");
            return;
        }

        if (fukidasiAnimator != null)fukidasiAnimator.SetTrigger("click");

        string speakText = "";

        if (isSpeakEnglish)
        {
            // With no sentence area controller, the null-conditional call yields null as the text.
            speakText = InputText != "" ? InputText : (uiSentenceAreaController?.GetSentenceTextSpeakableEn());
            Debug.Log(speakSpeed);

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                textToSpeech.Setting("en-US", 1, speakSpeed);
                textToSpeech.StartSpeak(speakText);
            }
            else
            {
                ShareData shareData = new ShareData()
                {
                    updateCount = DataShareUtils.Counter,
                    languageIdNum = (int)LanguageIds.English,
                    rate = speakSpeed,
                    speechText = speakText
                };
                //PC用
                SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(shareData);
            }
        }
        else
        {
            speakText = InputText != "" ? InputText : (uiSentenceAreaController?.GetSentenceTextSpeakableJp());
            // The full-width parentheses are passed as control characters to
            // GetTextWithoutControlChar before Japanese speech.
            speakText = CsvUtils.GetTextWithoutControlChar(speakText, '（', '）');

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                textToSpeech.Setting("ja_JP", 1, speakSpeed);
                textToSpeech.StartSpeak(speakText);
            }
            else
            {
                ShareData shareData = new ShareData()
                {
                    updateCount = DataShareUtils.Counter,
                    languageIdNum = (int)LanguageIds.Japanese,
                    rate = speakSpeed,
                    speechText = speakText
                };
                //PC用
                SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(shareData);
            }
        }
        StartCoroutine(SpeakButtonDisableCoroutine());

        Debug.Log("OnFukidasiClickFunc() : ふきだしクリック → Speak!(" + speakText + ")");
    }

    /// <summary>
    /// A stored "ENGLISH" becomes "JAPANESE"; any other value, including the unset default "NULL",
    /// becomes "ENGLISH". The category is reset and the "Resident" scene is loaded, so the screen
    /// is rebuilt in the new language rather than updated in place.
    /// </summary>
    public void OnLanguageChangeClickFunc()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "ENGLISH")
        {
            PlayerPrefs.SetString("LANGAGE", "JAPANESE");
        }
        else
        {
            PlayerPrefs.SetString("LANGAGE", "ENGLISH");
        }
        Commons.currentCategory = Categories.C1;
        SceneManager.LoadScene("Resident");
    }

    public void OnChangeInput()
    {
        // Copies the sentence area's typed text so that the next speech uses it until a selection
        // change clears it.
        InputText = uiSentenceAreaController.GetInpuText();
    }

    public void OnCkickTextView()
    {
        // The label is the only record of this state. When it reads "表示", the area is turned on
        // with ChangeActiv(true) and the label becomes "非表示"; otherwise the reverse happens.
        if (ViewButtonText.text == "表示")
        {
            ViewButtonText.text = "非表示";
            uiSentenceAreaController.ChangeActiv(true);
        }
        else
        {
            ViewButtonText.text = "表示";
            uiSentenceAreaController.ChangeActiv(false);
        }
    }

    public void OnClickPaste()
    {
        SimpleSoundManager.Instance.ButtonClickSePlay();
        // Hands the raw clipboard text to the sentence area's Paste.
        uiSentenceAreaController.Paste(GUIUtility.systemCopyBuffer);
    }


    /// <summary>
    /// A time-based lock: it disables the voice select button and sets isSpeaking for two seconds
    /// of scaled game time, then releases both. It does not track when speech actually ends.
    /// </summary>
    IEnumerator SpeakButtonDisableCoroutine()
    {
        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを禁止");
        this.isSpeaking = true;
        voiceSelectButton.enabled = false;
        yield return new WaitForSeconds(2);
        voiceSelectButton.enabled = true;
        this.isSpeaking = false;
        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを許可");
    }
}
