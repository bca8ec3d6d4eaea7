/*
 * Builds paired English and Japanese sentence lists from CSV data and speaks the sentence the user
 * has picked. Start prepares the CSV files on mobile, SetModele reads them into the shared
 * QuickQuestionsAppManager singleton, and then four SVO controllers are filled: an English and a
 * Japanese subject, and an English and a Japanese rest-of-sentence. SetEnOtherText and
 * SetJpOtherText rebuild the predicate lists from the chosen verb or adjective and the phrase
 * index, so they must run again whenever either changes. OnChangeIndexFunc copies each pick onto
 * the partner controller in the other language. A click on the speech bubble joins subject and
 * predicate and either speaks the text on the device or hands it to DataShareUtils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.IO;

/// <summary>
/// Main クラス
/// </summary>
public class QuickQuestionsMain : MonoBehaviour
{

    #region --- inspector パラメータ ---

    /// <summary>
    /// The English and Japanese controllers come in pairs that share index positions, because every
    /// row they list comes from the same singleton list. The change handlers copy each new index to
    /// the partner, so either language can be used to read the current selection.
    /// </summary>
    [Header("英語主語")]
    [SerializeField] QuickQuestionsUiSvoPartsController En_Subjesk;
    [Header("日本語主語")]
    [SerializeField] QuickQuestionsUiSvoPartsController Jp_Subjesk;
    [Header("英語主語以外")]
    [SerializeField] QuickQuestionsUiSvoPartsController En_Object;
    [Header("日本語主語以外")]
    [SerializeField] QuickQuestionsUiSvoPartsController Jp_Object;

    /// <summary>
    /// The dropdown value is zero-based and the LV column of the text rows is one-based. The code
    /// adds 1 when it reads the dropdown and subtracts 1 when it writes it, so option 0 stands for
    /// LV 1.
    /// </summary>
    [Header("レベルドロップダウン")]
    public Dropdown LevelDropDown;

    [Header("敬語ボタンテキスト")]
    public Text KeigoButtonText;
    /// <summary>
    /// The label text also serves as state. ChangeType compares it with "ひらがな" to decide which text
    /// type to switch to.
    /// </summary>
    [Header("漢字ボタンテキスト")]
    public Text TypeButtonText;
    /// <summary>
    /// This label also holds the panel mode. ChangeType2, ChangeLevelDropDown2 and
    /// OnClickKeigoHyouzyun2 branch on whether it reads "ひらがな", "漢字" or anything else, so changing
    /// these strings changes the behaviour.
    /// </summary>
    [Header("漢字ボタンテキスト2")]
    public Text TypeButtonText2;
    [Header("漢字ボタン2")]
    public GameObject TypeButton2;
    /// <summary>
    /// The label is kept in step with isSpeakEnglish by ChangeLanguage. It shows the language the
    /// next click will switch to, not the language currently spoken.
    /// </summary>
    [Header("話す言語")]
    public Text SpeakLunText;
    [Header("インプット表示/非表示")]
    public Text MainInputText;
    [Header("話す言語")]
    public Text SubInputText;

    /// <summary>
    /// The verb and phrase menu objects are closed by the panel-opening methods so that only one
    /// menu layer shows at a time.
    /// </summary>
    [Header("動詞選択")]
    public GameObject VerdLunObj;
    [Header("フレーズ選択")]
    public GameObject PhraseLunObj;
    [Header("フレーズ選択2")]
    public GameObject PhraseLunObj2;
    /// <summary>
    /// The panel is rebuilt by destroying every child of VerdPanelContents and instantiating
    /// VerdPanelPrefav once per verb or adjective, so the prefab must carry a
    /// QuickQuestionsVertPrefav component.
    /// </summary>
    [Header("動詞のパネル")]
    public GameObject VerdPanel;
    [Header("動詞のパネルプレハブ追加用")]
    public GameObject VerdPanelContents;
    [Header("動詞のパネルに使うプレハブ")]
    public GameObject VerdPanelPrefav;

    /// <summary>
    /// The four phrase-menu labels are filled by onPhreseEn and onPhreseJp. Labels three and four
    /// match onPhrese3 (both phrases) and onPhrese4 (no phrase).
    /// </summary>
    [Header("フレーズ選択")]
    public Text PhraseButtonText;
    [Header("フレーズ選択2")]
    public Text PhraseButtonText2;
    [Header("フレーズ選択3")]
    public Text PhraseButtonText3;
    [Header("フレーズ選択4")]
    public Text PhraseButtonText4;

    /// <summary>
	/// 吹き出しのアニメータ（任意）
	/// </summary>
	[SerializeField]
    Animator fukidasiAnimator;
    /// <summary>
    /// しゃべるボタンの操作禁止フラグ
    /// </summary>
    bool isSpeaking = false;

    /// <summary>
    /// Start sets the slider range per platform, and OnSpeakSpeedSliderValueChanged turns the value
    /// into speakSpeed.
    /// </summary>
    [SerializeField] Slider settingSpeakSpeedSlider;
    [SerializeField] GameObject Setting;

    /// <summary>
    /// LoginPanel is made visible at the end of the token coroutine once a token exists in
    /// PlayerPrefs.
    /// </summary>
    [SerializeField] GameObject LoginPanel;
    [SerializeField] InputField LoginPanelID;
    [SerializeField] InputField LoginPanelPass;
    [SerializeField] Text LoginPanelErrorText;
    [SerializeField] GameObject LoginButton_;

    /// <summary>
    /// The on/off labels name the action the next click will take. When the label reads "Off", a
    /// click hides the text and the label becomes "On".
    /// </summary>
    [Header("日本語オン/オフ")]
    public Text JpOnoffText;
    [Header("英語オン/オフ")]
    public Text EnOnoffText;
    [Header("日本語")]
    public GameObject JpText;
    [Header("英語")]
    public GameObject EnText;

    /// <summary>
    /// This label is always written together with KeigoButtonText, so both buttons show the same
    /// speech style.
    /// </summary>
    [Header("敬語/標準")]
    public Text KeigoButtonText2;
    [Header("レベルドロップダウン")]
    public Dropdown LevelDropDown2;

    /// <summary>
    /// csvの名前
    /// </summary>
    private string[] CsvName = { "Adjectiv", "Subject", "Text", "Text2", "Verb" };

    #endregion

    #region --- メンバ変数 ---

    /// <summary>
	/// テキスト読み上げ機能
	/// </summary>
	TextSpeech.TextToSpeech textToSpeech;

    // スピーチ機能
    private bool isSpeakEnglish = true;
    /// <summary>
    /// The value is passed as the rate both to the device speech engine and to ShareData.rate. It
    /// starts at 1 until the slider is moved.
    /// </summary>
    private int speakSpeed = 1;
    #endregion
    /// <summary>
    /// The scene is loaded by name, so a scene called "TOP" must be in the build settings.
    /// </summary>
    public void BackTOP() {
        SceneManager.LoadScene("TOP");

    }
    #region --- unity イベント ---

    // プログラム開始
    [RuntimeInitializeOnLoadMethod]
    private static void OnRuntimeMethodLoad()
    {
        // The method is static and marked RuntimeInitializeOnLoadMethod, so Unity runs it once at
        // startup without any instance of this component.
        Debug.Log("After Scene is loaded and game is running");

        // This fixes a 1280x720 window (the false argument means not fullscreen) each time the app
        // starts, whatever scene comes first.
        Screen.SetResolution(1280, 720, false);
    }


    /// <summary>
    /// The key "NOTOKEN" is used as a default meaning "no token stored". The request therefore runs
    /// only when PlayerPrefs has no "TOKEN" entry, and a stored token is reused on later runs.
    /// </summary>
    private IEnumerator GetExmentToken() {
		 if(PlayerPrefs.GetString("TOKEN", "NOTOKEN").Equals("NOTOKEN")) {

			var getToken = ExmentAPI.GetAccessToken();
			// Yielding on StartCoroutine waits until the token coroutine finishes. After that,
			// Current holds the last value it yielded, which is the value saved as the token.
			yield return StartCoroutine(getToken);
			// If the last yielded value is null, ToString throws, the coroutine stops there, and
			// the login panel is not shown.
			PlayerPrefs.SetString("TOKEN",getToken.Current.ToString());
		}
		LoginPanel.SetActive(true);
    }

    // ゲーム開始
    IEnumerator Start()
    {
        // Start is a coroutine, so the yield on CSV loading below delays every later step,
        // including SetModele, until the files have been copied.
        List<JpObject> JpList;
        List<EnObject> EnList;

        // Android の場合、
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            // ファイルを内部ストレージに書き込み
            QuickQuestionsFileUtils.CheckFile();
            string strPath = Application.streamingAssetsPath;
            // A missing LOGINDATA entry gives the default "{}". Together with APP_2 this chooses
            // the data folder: "{}" or APP_2 == 0 gives "stg", any other APP_2 gives "prod". For
            // example, a fresh install reads Datas/Csv/QuickQuestions/stg. SetModele repeats this
            // rule, and both must agree or the files read are not the files copied.
            var loginDataJson = PlayerPrefs.GetString("LOGINDATA", "{}");
            var loginData = JsonUtility.FromJson<LoginData>(loginDataJson);
            var prodFlg = loginDataJson == "{}" || loginData.APP_2 == 0 ? "stg" : "prod";
            strPath = System.IO.Path.Combine(strPath, "Datas", "Csv/QuickQuestions/" + prodFlg);
            // csvファイルを読み込み
            yield return LoadTextFiles(strPath, CsvName, "StreamingAssets/Datas/Csv/QuickQuestions/" + prodFlg + "/");

        }
        // Mobile gets a 1..3 rate range, which goes to the device speech engine. Other platforms
        // get -10..10, which travels in ShareData to whatever consumes it.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            settingSpeakSpeedSlider.maxValue = 3;
            settingSpeakSpeedSlider.minValue = 1;
        } else {
            settingSpeakSpeedSlider.maxValue = 10;
            settingSpeakSpeedSlider.minValue = -10;
        }
        // Singleton インスタンスを参照 (インスタンスは初回アクセス時に生成される)
        textToSpeech = TextSpeech.TextToSpeech.Instance;


        // ***************************************
        // 右側のボタンのアクションを割り当て (処理用と表示用のモデルを変換)
        // ***************************************
        Jp_Subjesk.Setup(QuickQuestionsCommon.Types.JpSubject, 1, false);
        // All four controllers report index changes to OnChangeIndexFunc, which dispatches on the
        // controller type passed with the event.
        Jp_Subjesk.OnChangeIndex.AddListener(OnChangeIndexFunc);
        Jp_Object.Setup(QuickQuestionsCommon.Types.JpObject, 1, false);
        Jp_Object.OnChangeIndex.AddListener(OnChangeIndexFunc);
        En_Subjesk.Setup(QuickQuestionsCommon.Types.EnSubject, 1, true);
        En_Subjesk.OnChangeIndex.AddListener(OnChangeIndexFunc);
        En_Object.Setup(QuickQuestionsCommon.Types.EnObject, 1, true);
        En_Object.OnChangeIndex.AddListener(OnChangeIndexFunc);


        // The subject type and the text style are reset to first person and the standard style
        // each time the scene starts, whatever was selected before.
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.subjectType =Common.SUBJECTTYPE.FARSTPARSON;
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ = QuickQuestionsCommon.TEXTTYPE.HYOUZYUN;

        // SetModele must run before the loop below, which reads SubjectList. The CSV readers have
        // to have filled that list by the time they return.
        SetModele();

        // ***************************************
        // ボタンの初期設定
        // ***************************************
        JpList = new List<JpObject>();
		// Each subject row becomes one display item. Both Japanese styles get the same text, and
		// all three English person forms get the same text, with every space removed. Subjects
		// therefore look the same whatever the politeness or person setting.
		EnList = new List<EnObject>();

		foreach (QuickQuestionsSubjectModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList)
		{
			JpObject jpitem = new JpObject();
			jpitem.Hyouzyun = item.JpText.Replace(" ","");
			jpitem.Keigo = item.JpText.Replace(" ", "");
            JpList.Add(jpitem);

			EnObject enitem = new EnObject();
			enitem._1stPerson = item.EnText.Replace(" ", "");
			enitem._3rdPersonSingler = item.EnText.Replace(" ", "");
			enitem.wordMultiple = item.EnText.Replace(" ", "");
			EnList.Add(enitem);
		}

        // SetObjects receives the raw SubjectList in the same order as the display items. This
        // keeps controller indexes valid as SubjectList indexes in ChangeEnSubject, GetEnglishText
        // and GetJapaneseText.
        Jp_Subjesk.SetTexts(0, JpList.ToArray(), null);
        Jp_Subjesk.SetObjects(0, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList.ToArray());
        En_Subjesk.SetTexts(0, null, EnList.ToArray());
        En_Subjesk.SetObjects(0, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList.ToArray());

        // The predicate lists are built after the subjects because the adjective branch of
        // SetEnOtherText reads the English subject's current index.
        SetEnOtherText();
        SetJpOtherText();
	}
	/// <summary>
	/// Builds the English predicate list with one EnObject per text row, each holding first-person,
	/// third-person-singular and plural forms. If neither isVerd nor isAdjectiv is set, the list
	/// stays empty and En_Object receives an empty array.
	/// </summary>
	public void SetEnOtherText() {
		List<EnObject> list = new List<EnObject>();

        // 動詞の場合
        if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd) {
			// The verb branch combines NowVerd with every row of TextList, in list order.
			QuickQuestionsVerbModel verb = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd;
			foreach (QuickQuestionsTextModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList) {
				EnObject enitem = new EnObject();
				string beforeEn_1stPerson = item.BeforeEn_1stPerson;
				string beforeEn_3rdPersonSingler = item.BeforeEn_3rdPersonSingler;
				string beforeEn_wordMultiple = item.BeforeEn_wordMultiple;
				string Phrase = "";


				// Phreseindex selects the phrase. 1 gives Phrase1, 2 gives Phrase2, and 3 gives
				// both joined by a space, leaving out whichever is empty. 0 or any other value
				// gives no phrase. With index 1 and an empty Phrase1_En the result is
				// "<size=50></size>", which is not "", so the ending code takes its "has phrase"
				// branch.
				if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1) {
					Phrase = "<size=50>" + verb.Phrase1_En + "</size>";
				}
				else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2) {
					Phrase = "<size=50>" + verb.Phrase2_En + "</size>";
				} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3) {
					if (verb.Phrase1_En != "" && verb.Phrase2_En != "") {
						Phrase = "<size=50>" + verb.Phrase1_En + " " + verb.Phrase2_En + "</size>";
					} else if (verb.Phrase1_En == "" && verb.Phrase2_En != "") {
						Phrase = "<size=50>" + verb.Phrase2_En + "</size>";
					} else if (verb.Phrase1_En != "" && verb.Phrase2_En == "") {
						Phrase = "<size=50>" + verb.Phrase1_En + "</size>";
					}
				}

				string afterEn = item.AfterEn;
				bool addFlg = true;
				// VType selects the verb form. 0 uses the base form for all persons, 1 uses the
				// person-specific forms, 2 the past tense, 3 the progressive with per-verb rules,
				// and 4 the past participle. Any other VType leaves every form null.
				switch (item.VType) {
					case 0:
						// The single Replace pass turns one double space into one space. For
						// example, "do not " + " " + "go" becomes "do not go". An empty prefix
						// still leaves a leading space: " go".
						enitem._1stPerson = (beforeEn_1stPerson + " " + verb._1stPerson).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + verb._1stPerson).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + verb._1stPerson).Replace("  ", " ");
						break;
					case 1:
						var enSubject = En_Subjesk.GetCurrentWordIndex(0);
						var subject = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject];
						var type = subject.PersonalType;
						enitem._1stPerson = (beforeEn_1stPerson + " " + verb._1stPerson).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + verb._3rdPersonSingler).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + verb.wordMultiple).Replace("  ", " ");
						break;
					case 2:
						enitem._1stPerson = (beforeEn_1stPerson + " " + verb.past).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + verb.past).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + verb.past).Replace("  ", " ");
						break;
					case 3:
						// For progressive rows, "keep", "have" and "remember" accept only the four
						// perfect-progressive prefixes and add an -ing word. "know" and "like"
						// accept only "have been". "succeed", "fail" and "go on" are never
						// available. Any other verb uses its ProgressiveForm.
						if(verb._1stPerson == "keep") {
							if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been" ) {
								enitem._1stPerson = (beforeEn_1stPerson + " keeping").Replace("  ", " ");
								enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " keeping").Replace("  ", " ");
								enitem.wordMultiple = (beforeEn_wordMultiple + " keeping").Replace("  ", " ");
							} else {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
							}
						}else if(verb._1stPerson == "know") {
							if (beforeEn_1stPerson == "have been") {
								// For "know" the prefix is not used. A fixed perfect phrase
								// replaces it, with "has" only in the third-person-singular form.
								enitem._1stPerson = "have known".Replace("  ", " ");
								enitem._3rdPersonSingler = "has known".Replace("  ", " ");
								enitem.wordMultiple = "have known".Replace("  ", " ");
								// Clearing addFlg sends this row to the second ending block below,
								// which adds only the phrase and a period and drops afterEn.
								addFlg = false;
							} else {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
							}
						} else if(verb._1stPerson == "have") {
							if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been") {
								// The trailing space in " having " survives the Replace. When a
								// phrase or afterEn follows, the text therefore gets two spaces
								// before it.
								enitem._1stPerson = (beforeEn_1stPerson + " having ").Replace("  ", " ");
								enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " having ").Replace("  ", " ");
								enitem.wordMultiple = (beforeEn_wordMultiple + " having ").Replace("  ", " ");
							} else {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
							}
						} else if(verb._1stPerson == "remember") {
							if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been") {
								enitem._1stPerson = (beforeEn_1stPerson + " remembering ").Replace("  ", " ");
								enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " remembering ").Replace("  ", " ");
								enitem.wordMultiple = (beforeEn_wordMultiple + " remembering ").Replace("  ", " ");
							} else {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
							}
						} else if(verb._1stPerson == "like") {
							if (beforeEn_1stPerson == "have been") {
								enitem._1stPerson = "have always liked".Replace("  ", " ");
								enitem._3rdPersonSingler = "has always liked".Replace("  ", " ");
								enitem.wordMultiple = "have always liked".Replace("  ", " ");
								addFlg = false;
							} else {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
							}
						} else if(verb._1stPerson == "succeed") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						} else if (verb._1stPerson == "fail") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						} else if (verb._1stPerson == "go on") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						} else {
							enitem._1stPerson = (beforeEn_1stPerson + " " + verb.ProgressiveForm).Replace("  ", " ");
							enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + verb.ProgressiveForm).Replace("  ", " ");
							enitem.wordMultiple = (beforeEn_wordMultiple + " " + verb.ProgressiveForm).Replace("  ", " ");
						}
						break;
					case 4:
						// For the two listed Japanese prefixes, a participle of "gone" is replaced
						// by "been". The break inside the if leaves the switch, so the general
						// participle lines are skipped.
						if (item.BeforeJp == "前{まえ}に" || item.BeforeJp == "その前{まえ}に") {
							if (verb.PastParticiple == "gone") {
								enitem._1stPerson = (beforeEn_1stPerson + " been").Replace("  ", " ");
								enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " been").Replace("  ", " ");
								enitem.wordMultiple = (beforeEn_wordMultiple + " been").Replace("  ", " ");
								break;
							}

						}
						enitem._1stPerson = (beforeEn_1stPerson + " " +  verb.PastParticiple).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + verb.PastParticiple).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + verb.PastParticiple).Replace("  ", " ");
						break;
				}
				// The ending depends on whether a phrase and afterEn exist. afterEn is always
				// wrapped in a size tag and every result ends with a period. For example, "have
				// eaten" with phrase "<size=50>today</size>" and no afterEn becomes "have eaten
				// <size=50>today</size>.". UNAVAILABLE rows get no period.
				if (enitem._1stPerson != "UNAVAILABLE" & addFlg) {
					if (Phrase == "" && afterEn == "") {
						enitem._1stPerson = enitem._1stPerson + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + ".";
						enitem.wordMultiple = enitem.wordMultiple + ".";
					} else if (Phrase != "" && afterEn == "") {
						enitem._1stPerson = enitem._1stPerson + " " + Phrase + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " " + Phrase + ".";
						enitem.wordMultiple = enitem.wordMultiple + " " + Phrase + ".";
					} else if (Phrase == "" && afterEn != "") {
						enitem._1stPerson = enitem._1stPerson + " <size=50>" + afterEn + "</size>.";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " <size=50>" + afterEn + "</size>.";
						enitem.wordMultiple = enitem.wordMultiple + " <size=50>" + afterEn + "</size>.";
					} else {
						enitem._1stPerson = enitem._1stPerson + " " + Phrase + " <size=50>" + afterEn + "</size>.";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " " + Phrase + " <size=50>" + afterEn + "</size>.";
						enitem.wordMultiple = enitem.wordMultiple + " " + Phrase + " <size=50>" + afterEn + "</size>.";
					}
				}

				// The fixed "know"/"like" sentences get the phrase, if there is one, and a period.
				// afterEn is never added to them.
				if (addFlg == false ) {
					if (Phrase != "") {
						enitem._1stPerson = enitem._1stPerson + " " + Phrase + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " " + Phrase + ".";
						enitem.wordMultiple = enitem.wordMultiple + " " + Phrase + ".";
					} else {
						enitem._1stPerson = enitem._1stPerson + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + ".";
						enitem.wordMultiple = enitem.wordMultiple + ".";
					}
				}

				//文章が存在しない場合はなしになる処理
				switch (verb.JpType) {
					case "P-13":
						if (item.Tyoe_13 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
					case "P-14":
						if (item.Tyoe_14 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
					case "P-15":
						if (item.Tyoe_15 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
					case "P-16":
						if (item.Tyoe_16 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
					case "P-17":
						if (item.Tyoe_17 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
					case "P-18":
						if (item.Tyoe_18 == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
						}
						break;
				}
				// Every row is added, including UNAVAILABLE ones, so list position N always
				// matches TextList row N. ChangeEnOther and ChangeJpOther rely on this when they
				// look up LV.
				list.Add(enitem);
			}
        // 形容詞の場合
        } else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv)
        {
			QuickQuestionsAdjectivModel Adjectiv = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv;
			// The adjective branch combines NowAdjectiv with TextList2 and branches on the row's
			// Type column, not VType.
			foreach (QuickQuestionsTextModel2 item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2) {
				EnObject enitem = new EnObject();
				string beforeEn_1stPerson = item.BeforeEn_1stPerson;
				string beforeEn_3rdPersonSingler = item.BeforeEn_3rdPersonSingler;
				string beforeEn_wordMultiple = item.BeforeEn_wordMultiple;
				string Phrase = "";
				// The phrase is chosen by the same rule as in the verb branch, using the
				// adjective's English phrases.
				if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1)
				{
					Phrase = "<size=50>" + Adjectiv.Phrase1_En + "</size>";
				}
				else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2)
				{
					Phrase = "<size=50>" + Adjectiv.Phrase2_En + "</size>";
				}
				else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3)
				{
					if (Adjectiv.Phrase1_En != "" && Adjectiv.Phrase2_En != "") {
						Phrase = "<size=50>" + Adjectiv.Phrase1_En + " " + Adjectiv.Phrase2_En + "</size>";
					}else if (Adjectiv.Phrase1_En == "" && Adjectiv.Phrase2_En != "") {
						Phrase = "<size=50>" + Adjectiv.Phrase2_En + "</size>";
					} else if (Adjectiv.Phrase1_En != "" && Adjectiv.Phrase2_En == "") {
						Phrase = "<size=50>" + Adjectiv.Phrase1_En + "</size>";
					}
				}
				string afterEn = item.AfterEn;
				// Type 0 puts genkei after the prefix. Types 1 to 4 put a form column before
				// genkei: person forms, past forms, the progressive form or the past participle.
				// Type 5 uses person forms, with a fallback to "be". Any other Type leaves the
				// forms null.
				switch (item.Type)
				{
					case 0:
						enitem._1stPerson = (beforeEn_1stPerson + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + Adjectiv.genkei).Replace("  ", " ");
						break;
					case 1:
						var enSubject = En_Subjesk.GetCurrentWordIndex(0);
						var subject = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject];
						var type = subject.PersonalType;
							// If any of the three person forms is empty, the row becomes
							// UNAVAILABLE, and the break skips the concatenation below.
							if (Adjectiv._1stPerson == "" || Adjectiv._3rdPersonSingler == "" || Adjectiv.wordMultiple == "") {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
								break;
							}
							enitem._1stPerson = (beforeEn_1stPerson + " " + Adjectiv._1stPerson + " " + Adjectiv.genkei).Replace("  ", " ");
							enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + Adjectiv._3rdPersonSingler + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + Adjectiv.wordMultiple + " " + Adjectiv.genkei).Replace("  ", " ");
						break;
					case 2:
						if (Adjectiv.past_3rdPersonSingler == "" || Adjectiv.past_wordMultiple == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
							break;
						}
						// The first-person and third-person forms both take past_3rdPersonSingler.
						// The plural form takes past_wordMultiple.
						enitem._1stPerson = (beforeEn_1stPerson + " " + Adjectiv.past_3rdPersonSingler + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + Adjectiv.past_3rdPersonSingler + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem.wordMultiple = (beforeEn_wordMultiple + " " + Adjectiv.past_wordMultiple + " " + Adjectiv.genkei).Replace("  ", " ");
						break;
					case 3:
						if (Adjectiv.ProgressiveForm == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
							break;
						}
						enitem._1stPerson = ( beforeEn_1stPerson + " " + Adjectiv.ProgressiveForm + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem._3rdPersonSingler = ( beforeEn_3rdPersonSingler + " " + Adjectiv.ProgressiveForm + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem.wordMultiple = ( beforeEn_wordMultiple + " " + Adjectiv.ProgressiveForm + " " + Adjectiv.genkei).Replace("  ", " ");
						break;
					case 4:
						if (Adjectiv.PastParticiple == "") {
							enitem._1stPerson = "UNAVAILABLE";
							enitem._3rdPersonSingler = "UNAVAILABLE";
							enitem.wordMultiple = "UNAVAILABLE";
							break;
						}
						enitem._1stPerson = ( beforeEn_1stPerson + " " + Adjectiv.PastParticiple + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem._3rdPersonSingler = ( beforeEn_3rdPersonSingler + " " + Adjectiv.PastParticiple + " " + Adjectiv.genkei).Replace("  ", " ");
						enitem.wordMultiple = ( beforeEn_wordMultiple + " " + Adjectiv.PastParticiple + " " + Adjectiv.genkei).Replace("  ", " ");
						break;
					case 5:
						// When a person form is missing, the "do not"/"did not" prefixes make the
						// row UNAVAILABLE. Any other prefix inserts "be" before genkei, so "will"
						// plus an adjective becomes "will be <adjective>".
						if (Adjectiv._1stPerson == "" || Adjectiv._3rdPersonSingler == "" || Adjectiv.wordMultiple == "")
						{
							if(beforeEn_1stPerson == "do not" || beforeEn_1stPerson == "did not") {
								enitem._1stPerson = "UNAVAILABLE";
								enitem._3rdPersonSingler = "UNAVAILABLE";
								enitem.wordMultiple = "UNAVAILABLE";
								break;
							} else {
								//友たち言葉
								enitem._1stPerson = (beforeEn_1stPerson + " be " + Adjectiv.genkei).Replace("  ", " ");
								enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " be " + Adjectiv.genkei).Replace("  ", " ");
								enitem.wordMultiple = (beforeEn_wordMultiple + " be " + Adjectiv.genkei).Replace("  ", " ");
								break;
							}
                        }
                        else
                        {
                            // When all person forms exist, this line and the two after it build
                            // all three persons from _1stPerson followed by genkei.
                            enitem._1stPerson = (beforeEn_1stPerson + " " + Adjectiv._1stPerson + " " + Adjectiv.genkei).Replace("  ", " ");

                        }
                            enitem._3rdPersonSingler = (beforeEn_3rdPersonSingler + " " + Adjectiv._1stPerson + " " + Adjectiv.genkei).Replace("  ", " ");
                        enitem.wordMultiple = (beforeEn_wordMultiple + " " + Adjectiv._1stPerson + " " + Adjectiv.genkei).Replace("  ", " ");
                        break;
				}

				// The ending is built as in the verb branch, but without addFlg, so afterEn always
				// applies to rows that are available.
				if (enitem._1stPerson != "UNAVAILABLE")
				{
					if (Phrase == "" && afterEn == "")
					{
						enitem._1stPerson = enitem._1stPerson + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + ".";
						enitem.wordMultiple = enitem.wordMultiple  + ".";
                    }
                    else if (Phrase != "" && afterEn == "")
                    {
						enitem._1stPerson = enitem._1stPerson + " " + Phrase + ".";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " " + Phrase + ".";
						enitem.wordMultiple = enitem.wordMultiple  + " " + Phrase + ".";
                    }
                    else if (Phrase == "" && afterEn != "")
                    {
						enitem._1stPerson = enitem._1stPerson + " <size=50>" + afterEn + "</size>.";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " <size=50>" + afterEn + "</size>.";
						enitem.wordMultiple = enitem.wordMultiple  + " <size=50>" + afterEn + "</size>.";
					}
                    else 
                    {
						enitem._1stPerson = enitem._1stPerson + " " + Phrase + " <size=50>" + afterEn + "</size>.";
						enitem._3rdPersonSingler = enitem._3rdPersonSingler + " " + Phrase + " <size=50>" + afterEn + "</size>.";
						enitem.wordMultiple = enitem.wordMultiple + " " + Phrase + " <size=50>" + afterEn + "</size>.";
					}
				}
				list.Add(enitem);
			}
		}

		// SetTexts gets a null Japanese array because this controller shows only English. The same
		// call pattern appears in SetJpOtherText with the arrays the other way round.
		En_Object.SetTexts(0, null, list.ToArray());
		En_Object.SetObjects(0, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList.ToArray());
	}

	/// <summary>
	/// Builds the Japanese predicate list with a standard (Hyouzyun) and a polite (Keigo) version
	/// per row. Each one is BeforeJp, then the phrase or phrases, then the word's JpText, then the
	/// ending column chosen by JpType, then "。". One entry is added per row so indexes match the
	/// English list.
	/// </summary>
	public void SetJpOtherText() {
		List<JpObject> list = new List<JpObject>();


        // 動詞の場合
        if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd)
        {
			QuickQuestionsVerbModel verb = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd;
			foreach (QuickQuestionsTextModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList) {
				// The brace markup such as "知{し}" is stored as is. GetJapaneseText and onPhreseJp
				// pass texts through Common.ExtractText before use.
				string Hyouzyun = "<size=50>" + item.BeforeJp + "</size>";
				string Keigo = "<size=50>" + item.BeforeJp + "</size>";

				if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1) {
					Hyouzyun = Hyouzyun + "<size=50>" +  verb.Phrase1_Jp + "</size>";
					Keigo = Keigo + "<size=50>" + verb.Phrase1_Jp + "</size>" ;
				} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2) {
					Hyouzyun = Hyouzyun + "<size=50>" + verb.Phrase2_Jp + "</size>";
					Keigo = Keigo + "<size=50>" + verb.Phrase2_Jp + "</size>";
				} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3) {
						// Unlike the English side, index 3 adds both phrase tags even when one
						// phrase is empty. The empty tag then adds no visible text.
						Hyouzyun = Hyouzyun + "<size=50>" + verb.Phrase1_Jp + "</size>" + "<size=50>" + verb.Phrase2_Jp +"</size>";
						Keigo = Keigo + "<size=50>" + verb.Phrase1_Jp + "</size>" + "<size=50>" + verb.Phrase2_Jp + "</size>";
				}
				Hyouzyun += verb.JpText;
				Keigo += verb.JpText;

				// JpType selects which Tyoe_N column supplies the standard ending and which
				// Tyoe_N_Keigo column supplies the polite ending. A JpType outside P-1 to P-18
				// adds no ending.
				switch (verb.JpType) {
					case "P-1":
						Hyouzyun += item.Tyoe_1;
						Keigo += item.Tyoe_1_Keigo;
						break;
					case "P-2":
						Hyouzyun += item.Tyoe_2;
						Keigo += item.Tyoe_2_Keigo;
						break;
					case "P-3":
						Hyouzyun += item.Tyoe_3;
						Keigo += item.Tyoe_3_Keigo;
						break;
					case "P-4":
						Hyouzyun += item.Tyoe_4;
						Keigo += item.Tyoe_4_Keigo;
						break;
					case "P-5":
						Hyouzyun += item.Tyoe_5;
						Keigo += item.Tyoe_5_Keigo;
						break;
					case "P-6":
						Hyouzyun += item.Tyoe_6;
						Keigo += item.Tyoe_6_Keigo;
						break;
					case "P-7":
						Hyouzyun += item.Tyoe_7;
						Keigo += item.Tyoe_7_Keigo;
						break;
					case "P-8":
						Hyouzyun += item.Tyoe_8;
						Keigo += item.Tyoe_8_Keigo;
						break;
					case "P-9":
						Hyouzyun += item.Tyoe_9;
						Keigo += item.Tyoe_9_Keigo;
						break;
					case "P-10":
						Hyouzyun += item.Tyoe_10;
						Keigo += item.Tyoe_10_Keigo;
						break;
					case "P-11":
						Hyouzyun += item.Tyoe_11;
						Keigo += item.Tyoe_11_Keigo;
						break;
					case "P-12":
						Hyouzyun += item.Tyoe_12;
						Keigo += item.Tyoe_12_Keigo;
						break;
					case "P-13":
						if (item.Tyoe_13 == "") {
							// An empty P-13 to P-18 column replaces the whole sentence with the
							// "no combination" message. The "。" added after the switch then gives
							// the same text the other branches assign directly.
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
                            break;
						} else {
							Hyouzyun += item.Tyoe_13;
							Keigo += item.Tyoe_13_Keigo;
						}
						break;
					case "P-14":
						if (item.Tyoe_14 == "") {
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
                            break;
						} else {
							Hyouzyun += item.Tyoe_14;
							Keigo += item.Tyoe_14_Keigo;
						}
						break;
					case "P-15":
						if (item.Tyoe_15 == "") {
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
                            break;
						} else {
							Hyouzyun += item.Tyoe_15;
							Keigo += item.Tyoe_15_Keigo;
						}
						break;
					case "P-16":
						if (item.Tyoe_16 == "") {
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
							break;
						} else {
							Hyouzyun += item.Tyoe_16;
							Keigo += item.Tyoe_16_Keigo;
						}
						break;
					case "P-17":
						if (item.Tyoe_17 == "") {
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
                            break;
						} else {
							Hyouzyun += item.Tyoe_17;
							Keigo += item.Tyoe_17_Keigo;
						}
						break;
					case "P-18":
						if (item.Tyoe_18 == "") {
							Hyouzyun = "組み合わせがありません";
							Keigo = "組み合わせがありません";
						} else {
							Hyouzyun += item.Tyoe_18;
							Keigo += item.Tyoe_18_Keigo;
						}
						break;
				}
				Hyouzyun += "。";
				Keigo += "。";
				// Progressive rows repeat the English special-verb rules so that both languages
				// mark the same rows unavailable. For keep, have and remember, a valid prefix
				// leaves the built text unchanged, which is why those if-blocks are empty.
				if (item.VType == 3) {
					string beforeEn_1stPerson = item.BeforeEn_1stPerson;

					if (verb._1stPerson == "keep") {
						if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been") {
						} else {
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
					}else if(verb._1stPerson == "know") {
						if (beforeEn_1stPerson == "have been") {
							// For "know" with "have been", the sentence is rebuilt from the raw
							// phrase text and a fixed ending, with no size tags and without
							// BeforeJp. For example, Phreseindex 1 with phrase X gives
							// "X知{し}っている。" and its polite form "X知{し}っています。". Phreseindex 0 leaves
							// only the ending.
							if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1) {
								Hyouzyun = verb.Phrase1_Jp;
								Keigo = verb.Phrase1_Jp;
							} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2) {
								Hyouzyun = verb.Phrase2_Jp;
								Keigo = verb.Phrase2_Jp;
							} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3) {
								Hyouzyun = verb.Phrase1_Jp;
								Hyouzyun += verb.Phrase2_Jp;
								Keigo = verb.Phrase1_Jp;
								Keigo += verb.Phrase2_Jp;
							}else {
								Hyouzyun = "";
								Keigo = "";
							}
							Hyouzyun += "知{し}っている。";
							Keigo += "知{し}っています。";
						} else {
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
					} else if (verb._1stPerson == "have") {
						if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been") {
						} else {
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
					} else if (verb._1stPerson == "remember") {
						if (beforeEn_1stPerson == "have been" || beforeEn_1stPerson == "have not been" || beforeEn_1stPerson == "had been" || beforeEn_1stPerson == "had not been") {
						} else {
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
					} else if (verb._1stPerson == "like") {
						if (beforeEn_1stPerson == "have been") {
							// "like" with "have been" follows the same rebuild as "know", using
							// its own fixed plain and polite endings.
							if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1) {
								Hyouzyun = verb.Phrase1_Jp;
								Keigo = verb.Phrase1_Jp;
							} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2) {
								Hyouzyun = verb.Phrase2_Jp;
								Keigo = verb.Phrase2_Jp;
							} else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3) {
								Hyouzyun = verb.Phrase1_Jp;
								Hyouzyun += verb.Phrase2_Jp;
								Keigo = verb.Phrase1_Jp;
								Keigo += verb.Phrase2_Jp;
							} else {
								Hyouzyun = "";
								Keigo = "";
							}
							Hyouzyun += "いつも気{き}に入{い}っている。";
							Keigo += "いつも気{き}に入{い}っています。";
						} else {
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
					} else if (verb._1stPerson == "succeed") {
						Hyouzyun = "組み合わせがありません。";
						Keigo = "組み合わせがありません。";
					} else if (verb._1stPerson == "fail") {
						Hyouzyun = "組み合わせがありません。";
						Keigo = "組み合わせがありません。";
					} else if (verb._1stPerson == "go on") {
						Hyouzyun = "組み合わせがありません。";
						Keigo = "組み合わせがありません。";
					}
				}
				// The entry is added even when it holds the no-combination message, so indexes
				// stay aligned with the English list.
				JpObject jpitem = new JpObject();
				jpitem.Hyouzyun = Hyouzyun;
				jpitem.Keigo = Keigo;
				list.Add(jpitem);
			}
        // 形容詞の場合
        } else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv)
        {
			// The adjective branch handles only JpType P-1 to P-11. Any other JpType gets no
			// ending.
			QuickQuestionsAdjectivModel Adjectiv = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv;
			foreach (QuickQuestionsTextModel2 item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2) {
				string Hyouzyun = "<size=50>" + item.BeforeJp + "</size>";
				string Keigo = "<size=50>" + item.BeforeJp + "</size>";
				if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 1)
				{
					Hyouzyun = Hyouzyun + "<size=50>" + Adjectiv.Phrase1_Jp + "</size>";
					Keigo = Keigo + "<size=50>" + Adjectiv.Phrase1_Jp + "</size>";
				}
				else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 2)
				{
					Hyouzyun = Hyouzyun + "<size=50>" + Adjectiv.Phrase2_Jp + "</size>";
					Keigo = Keigo + "<size=50>" + Adjectiv.Phrase2_Jp + "</size>";
				}
				else if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex == 3)
				{
						Hyouzyun = Hyouzyun + "<size=50>" + Adjectiv.Phrase1_Jp + "</size>" + "<size=50>" + Adjectiv.Phrase2_Jp + "</size>";
						Keigo = Keigo + "<size=50>" + Adjectiv.Phrase1_Jp + "</size>" + "<size=50>" + Adjectiv.Phrase2_Jp + "</size>";
				}
				Hyouzyun += Adjectiv.JpText;
				Keigo += Adjectiv.JpText;
				switch (Adjectiv.JpType)
				{
					case "P-1":
						Hyouzyun += item.Tyoe_1;
						Keigo += item.Tyoe_1_Keigo;
						break;
					case "P-2":
						Hyouzyun += item.Tyoe_2;
						Keigo += item.Tyoe_2_Keigo;
						break;
					case "P-3":
						Hyouzyun += item.Tyoe_3;
						Keigo += item.Tyoe_3_Keigo;
						break;
					case "P-4":
						Hyouzyun += item.Tyoe_4;
						Keigo += item.Tyoe_4_Keigo;
						break;
					case "P-5":
						Hyouzyun += item.Tyoe_5;
						Keigo += item.Tyoe_5_Keigo;
						break;
					case "P-6":
						Hyouzyun += item.Tyoe_6;
						Keigo += item.Tyoe_6_Keigo;
						break;
					case "P-7":
						Hyouzyun += item.Tyoe_7;
						Keigo += item.Tyoe_7_Keigo;
						break;
					case "P-8":
						Hyouzyun += item.Tyoe_8;
						Keigo += item.Tyoe_8_Keigo;
						break;
					case "P-9":
						Hyouzyun += item.Tyoe_9;
						Keigo += item.Tyoe_9_Keigo;
						break;
					case "P-10":
						Hyouzyun += item.Tyoe_10;
						Keigo += item.Tyoe_10_Keigo;
						break;
					case "P-11":
						Hyouzyun += item.Tyoe_11;
						Keigo += item.Tyoe_11_Keigo;
						break;
				}
				Hyouzyun += "。";
				Keigo += "。";

				// These checks use the same empty-column tests as the adjective branch of
				// SetEnOtherText, so a row that is UNAVAILABLE in English shows the no-combination
				// message in Japanese. Type 5 shows the message only for the "do not"/"did not"
				// prefixes, matching the English fallback to "be".
				switch (item.Type)
				{
					case 1:
						if (Adjectiv._1stPerson == "" || Adjectiv._3rdPersonSingler == "" || Adjectiv.wordMultiple == "")
						{
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
						break;
					case 2:
						if (Adjectiv.past_3rdPersonSingler == "" || Adjectiv.past_wordMultiple == "")
						{
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
						break;
					case 3:
						if (Adjectiv.ProgressiveForm == "")
						{
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
						break;
					case 4:
						if (Adjectiv.PastParticiple == "")
						{
							Hyouzyun = "組み合わせがありません。";
							Keigo = "組み合わせがありません。";
						}
						break;
					case 5:
						if (Adjectiv._1stPerson == "" || Adjectiv._3rdPersonSingler == "" || Adjectiv.wordMultiple == "")
						{
                            //友たち言葉
                            if(item.BeforeEn_1stPerson == "do not" || item.BeforeEn_1stPerson == "did not")
                            {
                                Hyouzyun = "組み合わせがありません。";
                                Keigo = "組み合わせがありません。";
							}
						}
						break;
				}
				JpObject jpitem = new JpObject();
				jpitem.Hyouzyun = Hyouzyun;
				jpitem.Keigo = Keigo;
				list.Add(jpitem);
			}
		}

		// Japanese texts are passed in the first array slot with null for English, the reverse of
		// SetEnOtherText.
		Jp_Object.SetTexts(0, list.ToArray(), null);
		Jp_Object.SetObjects(0, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList.ToArray());
	}
    /// <summary>
    /// Reads the five CSV files from the folder Start prepared. On Android and iPhone that folder
    /// is internal storage plus "/StreamingAssets", where LoadTextFiles copied the files. Elsewhere
    /// the files are read straight from streamingAssetsPath.
    /// </summary>
    public void SetModele() {
		string strPath = "";
		// Android の場合、
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			strPath = QuickQuestionsFileUtils.GetInternalStrageDirectory() + "/StreamingAssets";
		}
		else
		{
			strPath = Application.streamingAssetsPath;
		}

		var loginDataJson = PlayerPrefs.GetString("LOGINDATA", "{}");
		var loginData = JsonUtility.FromJson<LoginData>(loginDataJson);
		// This must choose the same "stg"/"prod" folder as Start, or mobile reads a folder that
		// was never copied.
		var prodFlg = loginDataJson == "{}" || loginData.APP_2==0 ? "stg" : "prod";
		strPath = System.IO.Path.Combine(strPath, "Datas", "Csv/QuickQuestions/" + prodFlg);
		// Each reader takes a full file path. The five names match CsvName, so adding a CSV means
		// updating both places.
		QuickQuestionsFileUtils.ReadSubjectCsvFile(strPath + "/Subject.csv");
		QuickQuestionsFileUtils.ReadAdjectiveCsvFile(strPath + "/Adjectiv.csv");
		QuickQuestionsFileUtils.ReadVerbCsvFile(strPath + "/Verb.csv");
		QuickQuestionsFileUtils.ReadTextCsvFile(strPath + "/Text.csv");
		QuickQuestionsFileUtils.ReadTextCsvFile2(strPath + "/Text2.csv");

	}

    /// <summary>
     /// csvファイルの読み込み
     /// </summary>
    public IEnumerator LoadTextFiles(string fullpathName, string[] fileNames, string copyFolder)
    {
        //拡張子csvファイルの用意 
        foreach (var fileName in fileNames)
        {
            // Builds "<folder>/<name>.csv". Each copy is awaited before the next starts, so the
            // copies run one at a time in CsvName order.
            string strPath = fullpathName + "/" + fileName + ".csv";
            yield return StartCoroutine(QuickQuestionsCommon.AssetLoader(strPath, copyFolder));

        }

    }
    /// <summary>
    /// 日本語主語変更
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <param name="newIndex"></param>
    public void ChangeJpSubject(int areaIndex, int newIndex)
    {
		// Records the PersonalType of the English subject selection in the shared subjectType,
		// then copies the new index to the English controller so both subject lists show the same
		// row.
		var enSubject = En_Subjesk.GetCurrentWordIndex(0);
		Common.SUBJECTTYPE type = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject].PersonalType;
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.subjectType = type;

		En_Subjesk.SetCurrentWordIndex(0, newIndex);

    }
	public string GetEnglishText() {
        // The subject's PersonalType tells En_Object which of the three stored forms to return.
        // For example, a third-person-singular subject gets the _3rdPersonSingler text.
        var enSubject = En_Subjesk.GetCurrentWordIndex(0);
        Common.SUBJECTTYPE type = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject].PersonalType;
		var subject = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject].EnText;
        var enIndex = En_Object.GetCurrentWordIndex(0);
		string obj = En_Object.GetEnText(0, enIndex, type);
		// The size tags are removed so the speech engine reads only the words. For example, "He" +
		// "runs <size=50>fast</size>." becomes "He runs fast.".
		return subject + " " + obj.Replace("<size=50>", "").Replace("</size>", "");
	}
    public string GetJapaneseText()
    {
		// The Japanese subject and predicate are joined with no separator. ExtractText with Kanji
		// is applied to each, whatever texttype the screen uses. texttype_ selects the standard or
		// polite predicate.
		var subjectIndex = Jp_Subjesk.GetCurrentWordIndex(0);
		var subjectText = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[subjectIndex].JpText;
        subjectText = Common.ExtractText(subjectText, Common.TextTypes.Kanji);
		var index = Jp_Object.GetCurrentWordIndex(0);
		var textLine = Jp_Object.GetJpText(0, index, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_);
        textLine = Common.ExtractText(textLine , Common.TextTypes.Kanji);
		return subjectText + textLine.Replace("<size=50>", "").Replace("</size>", "");
	}
    /// <summary>
    /// 英語主語変更
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <param name="newIndex"></param>
    public void ChangeEnSubject(int areaIndex, int newIndex)
    {
        // The English-side counterpart of ChangeJpSubject. It copies the new index to the Japanese
        // subject controller.
        var enSubject = En_Subjesk.GetCurrentWordIndex(0);
        Common.SUBJECTTYPE type = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.SubjectList[enSubject].PersonalType;
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.subjectType = type;
        Jp_Subjesk.SetCurrentWordIndex(0, newIndex);
    }

    /// <summary>
    /// 日本語その他変更
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <param name="newIndex"></param>
    public void ChangeJpOther(int areaIndex, int newIndex)
    {
        int selectLv = 0;
        var index = Jp_Object.GetCurrentWordIndex(0);
        // The selected row's LV comes from TextList in verb mode and from TextList2 otherwise. It
        // is shown in the dropdown as LV - 1, so LV 2 selects option 1. Setting Dropdown.value
        // from code fires onValueChanged when the value changes.
        selectLv = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd ?SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList[index].LV : SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2[index].LV;

        LevelDropDown.value = selectLv - 1;
        // NowIndex is the row shared with the rest of the scene. It is updated before the English
        // controller is moved to the same row.
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex = index;

        En_Object.SetCurrentWordIndex(0, newIndex);
    }

    /// <summary>
    /// 英語その他変更
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <param name="newIndex"></param>
    public void ChangeEnOther(int areaIndex, int newIndex)
    {

        int selectLv = 0;
        var index = En_Object.GetCurrentWordIndex(0);
        // Same steps as ChangeJpOther, with the Japanese controller receiving the mirrored index.
        selectLv = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd ? SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList[index].LV : SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2[index].LV;

        LevelDropDown.value = selectLv - 1;
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex = index;
        Jp_Object.SetCurrentWordIndex(0, newIndex);
    }

    /// <summary>
    /// Jumps both predicate controllers to the first row whose LV equals the chosen level. Nothing
    /// happens when neither a verb nor an adjective is active.
    /// </summary>
    public void ChangeLevelDropDown() {

		if (!SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd && !SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv) { return; }
		var level = LevelDropDown.value+1;
		var index = 0;
		if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd) {
			// The index counts the rows before the first match. For example, LVs [1,1,2,3] with
			// level 3 give index 3. If no row has that level, the index ends equal to the row
			// count.
			foreach (QuickQuestionsTextModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList) {
				if (item.LV == level) {
					break;
				}
				index++;
			}
		} else {
			// In adjective mode, level 4 returns before any index changes.
			if(level == 4) {
				return;
			}
			foreach (QuickQuestionsTextModel2 item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2) {
				if (item.LV == level) {
					break;
				}
				index++;
			}
		}

		En_Object.SetCurrentWordIndex(0, index);
		Jp_Object.SetCurrentWordIndex(0, index);

		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex = index;
	}

	
	/// <summary>
	/// Same level jump as ChangeLevelDropDown, driven by the panel's own dropdown. It acts only
	/// while VerdPanel is open, and it also rebuilds the panel contents.
	/// </summary>
	public void ChangeLevelDropDown2() {
		if (!SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd && !SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv) { return; }

		if (!VerdPanel.activeSelf) { return; }
		var level = LevelDropDown2.value + 1;
		var index = 0;
		if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd) {
			foreach (QuickQuestionsTextModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList) {
				if (item.LV == level) {
					break;
				}
				index++;
			}
		} else {
			if (level == 4) {
				return;
			}
			foreach (QuickQuestionsTextModel2 item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2) {
				if (item.LV == level) {
					break;
				}
				index++;
			}
		}
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex = index;

		//動詞のパネルを削除
		foreach (Transform n in VerdPanelContents.gameObject.transform) {
			Destroy(n.gameObject);
		}

		// The third Init argument is true only when the label reads "ひらがな", the same rule
		// ChangeType2 follows. The fourth argument is true for verb panels and false for adjective
		// panels.
		if (TypeButtonText2.text == "ひらがな") {
			//ひらがなに変換
			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, true, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, true, false);
				}
			}
		} else if (TypeButtonText2.text == "漢字") {
			//漢字に変換
			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			}
			else
			{
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		} else {
			//Looma
			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		}
		// The controllers move after the panel is rebuilt. NowIndex was already set above.
		En_Object.SetCurrentWordIndex(0, index);
		Jp_Object.SetCurrentWordIndex(0, index);

	}

	/// <summary>
	/// Routes each controller's index change to the handler for its type. The four checks are
	/// separate ifs, but each type matches only one.
	/// </summary>
	void OnChangeIndexFunc(QuickQuestionsCommon.Types svoType, int areaIndex, int newIndex)
    {
        if (svoType == QuickQuestionsCommon.Types.EnSubject)
        {
            ChangeEnSubject(areaIndex, newIndex);
        }
        if (svoType == QuickQuestionsCommon.Types.JpSubject)
        {
            ChangeJpSubject(areaIndex, newIndex);
        }
        if (svoType == QuickQuestionsCommon.Types.EnObject)
        {
            ChangeEnOther(areaIndex, newIndex);
        }
        if (svoType == QuickQuestionsCommon.Types.JpObject)
        {
            ChangeJpOther(areaIndex, newIndex);
        }
    }
    /// <summary>
    /// 日本語オン/オフ
    /// </summary>
    public void OnClick_Jp_ShowOn_Off() {
        // The label names the next action. "Off" means the text is visible, so this click hides
        // it.
        if (JpOnoffText.text == "Off")
        {
            JpOnoffText.text = "On";
            JpText.SetActive(false);
        }
        else
        {
            JpOnoffText.text = "Off";
            JpText.SetActive(true);
        }
    }
    /// <summary>
    /// 英語オン/オフ
    /// </summary>
    public void OnClick_En_ShowOn_Off()
    {
        if (EnOnoffText.text == "Off")
        {
            EnOnoffText.text = "On";
            EnText.SetActive(false);
        }
        else
        {
            EnOnoffText.text = "Off";
            EnText.SetActive(true);
        }
    }
    /// <summary>
    /// ひらがな/漢字変換
    /// </summary>
    public void ChangeType() {
		// Both phrase menus are closed before the text type changes, because their labels were
		// made with the old text type.
		PhraseLunObj.SetActive(false);
		PhraseLunObj2.SetActive(false);
		// A two-state toggle: label "ひらがな" switches to Hiragana and the label becomes "漢字", and
		// the reverse switches to Kanji.
		if (TypeButtonText.text == "ひらがな")
		{
			//ひらがなに変換
			TypeButtonText.text = "漢字";
			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype = Common.TextTypes.Hiragana;
        }
        else
        {
			//漢字に変換
			TypeButtonText.text = "ひらがな";
			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype = Common.TextTypes.Kanji;
		}
	}
	
	/// <summary>
	/// A three-step cycle on the panel label: "ひらがな" to "漢字" (texttype Hiragana), "漢字" to "English"
	/// (texttype Kanji), anything else back to "ひらがな" (texttype unchanged). The panel is rebuilt
	/// each time, with the third Init argument true only after the last step.
	/// </summary>
	public void ChangeType2() {
		foreach (Transform n in VerdPanelContents.gameObject.transform) {
			Destroy(n.gameObject);
		}
		if (TypeButtonText2.text == "ひらがな")
		{
			//ひらがなに変換
			TypeButtonText2.text = "漢字";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype = Common.TextTypes.Hiragana;
			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		}else if (TypeButtonText2.text == "漢字"){
			//漢字に変換
			TypeButtonText2.text = "English";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype = Common.TextTypes.Kanji;
			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			}
			else
			{
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		}else{
			//Looma
			TypeButtonText2.text = "ひらがな";

			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, true, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, true, false);
				}
			}
		}
	}
	/// <summary>
	/// Does nothing while the panel label reads "ひらがな". Otherwise it switches between standard and
	/// polite style and rebuilds the panel.
	/// </summary>
	public void OnClickKeigoHyouzyun2() {
		if (TypeButtonText2.text == "ひらがな")
		{
            return;
        }
        //動詞のパネルを削除
        foreach (Transform n in VerdPanelContents.gameObject.transform)
        {
            Destroy(n.gameObject);
        }
		// The label shows the style the next click switches to. "丁寧語" selects KEIGO and changes
		// both labels to "普段語".
		if (KeigoButtonText2.text == "丁寧語") {
			KeigoButtonText.text = "普段語";
			KeigoButtonText2.text = "普段語";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ = QuickQuestionsCommon.TEXTTYPE.KEIGO;

			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		} else {
			//丁寧語に変換
			KeigoButtonText.text = "丁寧語";
			KeigoButtonText2.text = "丁寧語";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ = QuickQuestionsCommon.TEXTTYPE.HYOUZYUN;

			if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd) {
				foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
				}
			} else {
				foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
					GameObject Panel_;
					Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
					Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
				}
			}
		}
	}

	/// <summary>
	/// 話す言語の切り替え（日本語/英語）
	/// </summary>
	public void ChangeLanguage()
    {
        // The label and isSpeakEnglish change together. The label names the language the next
        // click selects.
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
	/// 吹き出しクリック
	/// </summary>
	public void OnFukidasiClickFunc()
    {
        // 吹き出しがクリックされた
        if (isSpeaking == true)
        {
            // 前回の音声の再生が間に合っていないので何もしない
            Debug.LogWarning("OnFukidasiClickFunc() : しゃべり中なので何もしない.");
            // isSpeaking is cleared by a fixed timer, not by the end of speech, so long sentences
            // can be interrupted after two seconds.
            return;
        }

        // The animator is optional. Without one, the click still speaks.
        if (fukidasiAnimator != null)
        {
            fukidasiAnimator.SetTrigger("click");
        }

        string text = "";

        // 言語が英語
        if (isSpeakEnglish == true)
        {
            text = GetEnglishText();
            // Only Android and iPhone speak on the device, using the locale string given here.
            // Other platforms package the text, language id and rate into ShareData and pass it to
            // DataShareUtils.SaveShareData.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                // 引数の言語でのしゃべりを設定
                textToSpeech.Setting("en-US", 1, speakSpeed);
                // しゃべる
                textToSpeech.StartSpeak(text);
            } else {
				// updateCount takes DataShareUtils.Counter when the data is built.
				ShareData data = new ShareData() {
					updateCount = DataShareUtils.Counter,
					languageIdNum = (int)LanguageIds.English,
					rate = speakSpeed,
					speechText = text
				};
				SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(data);
            }
        }
        // 言語が日本語
        else
        {
            text = GetJapaneseText();

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                // 引数の言語でのしゃべりを設定
                textToSpeech.Setting("ja_JP", 1, speakSpeed);
                // しゃべる
                textToSpeech.StartSpeak(text);

            } else {
				ShareData data = new ShareData() {
					updateCount = DataShareUtils.Counter,
					languageIdNum = (int)LanguageIds.Japanese,
					rate = speakSpeed,
					speechText = text
				};
				SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(data);
			}
		}
        // しゃべり開始と終了待ち
        StartCoroutine(SpeakButtonDisableCoroutine());

        Debug.Log("OnFukidasiClickFunc() : ふきだしクリック → Speak!(" + text + ")");
    }

    public void OnClickMainInputActiv() {
		// This only flips the label between "ON" and "OFF".
		if (MainInputText.text == "ON")
		{
			MainInputText.text = "OFF";
		}
		else
		{
			MainInputText.text = "ON";
		}
	}

	public void OnClickSubnputActiv() {
		// The same label flip as OnClickMainInputActiv, for the second input label.
		if (SubInputText.text == "ON") {
			SubInputText.text = "OFF";
		} else {
			SubInputText.text = "ON";
		}
	}
	public void OnClickKeigoHyouzyun() {
		// Switches the speech style the same way as OnClickKeigoHyouzyun2, without touching the
		// panel, and keeps both style labels in sync.
		if (KeigoButtonText.text == "丁寧語") {
			KeigoButtonText.text = "普段語";
			KeigoButtonText2.text = "普段語";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ = QuickQuestionsCommon.TEXTTYPE.KEIGO;
		}
		else
		{
			//丁寧語に変換
			KeigoButtonText.text = "丁寧語";
			KeigoButtonText2.text = "丁寧語";

			SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ = QuickQuestionsCommon.TEXTTYPE.HYOUZYUN;
		}


	}

	public void OnPhraseButton() {
		// Closes the verb menu, then toggles the first phrase menu. Closing it also closes the
		// second-level phrase menu.
		VerdLunObj.SetActive(false);

		//フレーズボタンが押された
		if (PhraseLunObj.activeSelf == true)
		{
			PhraseLunObj.SetActive(false);
			PhraseLunObj2.SetActive(false);
		}
		else
		{
			PhraseLunObj.SetActive(true);
		}
	}

	public void OnSpeakSpeedSliderValueChanged() {
		// The cast drops the fraction toward zero, so 2.7 becomes 2 and -1.5 becomes -1.
		speakSpeed = (int)settingSpeakSpeedSlider.value;
	}

	public void onSettings() {

		// Toggles the settings panel each time it is called.
		if (Setting.activeSelf) {
			Setting.SetActive(false);

		} else {

			Setting.SetActive(true);
		}
	}

    public void OnCloseVerdPanel() {
        // Resets the panel label so the next ChangeType2 cycle starts from "ひらがな". texttype is
        // left as it was.
        TypeButtonText2.text = "ひらがな";
        VerdPanel.SetActive(false);
    }

	public void OnUrlButtonClickFunc() {
		// Opens a fixed address in the platform's default browser.
		Application.OpenURL("https://learning-app.example/");
	}

	/// <summary>
	/// ShowVerd tells the panel rebuild methods to list verbs instead of adjectives. The panel's
	/// dropdown is synced to the main level before the panel is rebuilt.
	/// </summary>
	public void OnjapaneseVerd() {
        PhraseLunObj.SetActive(false);
        PhraseLunObj2.SetActive(false);
		//動詞のパネルを開く
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd = true;
        TypeButton2.SetActive(true);
		LevelDropDown2.value = LevelDropDown.value;
		//動詞のパネルを削除
		foreach (Transform n in VerdPanelContents.gameObject.transform) {
			Destroy(n.gameObject);
		}
		//動詞のパネルを生成
		foreach (QuickQuestionsVerbModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.VerdList) {
			GameObject Panel_;
			Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
			// The verb panel is always built with the third Init argument false, whatever the
			// current panel label says.
			Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(item, null, false, true);
		}
		VerdLunObj.SetActive(false);

		VerdPanel.SetActive(true);


	}
	/// <summary>
	/// The adjective counterpart of OnjapaneseVerd. It clears ShowVerd and fills the panel from
	/// adjectivModelsList.
	/// </summary>
	public void OnjapaneseAdjectiv() {
        PhraseLunObj.SetActive(false);
        PhraseLunObj2.SetActive(false);
		//動詞のパネルを開く
		LevelDropDown2.value = LevelDropDown.value;
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.ShowVerd = false;
        TypeButton2.SetActive(true);
        //動詞のパネルを削除
        foreach (Transform n in VerdPanelContents.gameObject.transform) {
			Destroy(n.gameObject);
		}
		//動詞のパネルを生成
		foreach (QuickQuestionsAdjectivModel item in SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.adjectivModelsList) {
			GameObject Panel_;
			Panel_ = Instantiate(VerdPanelPrefav, VerdPanelContents.transform.position, Quaternion.identity, VerdPanelContents.transform);
			Panel_.GetComponent<QuickQuestionsVertPrefav>().Init(null, item, false, false);
		}
		VerdLunObj.SetActive(false);
		VerdPanel.SetActive(true);

	}
	/// <summary>
	/// Fills the second phrase menu with the current verb's or adjective's English phrases, then
	/// toggles that menu. It returns early when nothing is selected, because NowVerd or NowAdjectiv
	/// would be read.
	/// </summary>
	public void onPhreseEn() {
		if (!SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd && !SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv) { return; }
		//フレーズボタンが押された
		if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd) {
			PhraseButtonText.text = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd.Phrase1_En;
			PhraseButtonText2.text = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd.Phrase2_En;

			PhraseButtonText3.text = "P-1+P-2";
			PhraseButtonText4.text = "Delite";
		} else {
			PhraseButtonText.text = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv.Phrase1_En;
			PhraseButtonText2.text = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv.Phrase2_En;

			PhraseButtonText3.text = "P-1+P-2";
			PhraseButtonText4.text = "Delite";
		}

		if (PhraseLunObj2.activeSelf == true)
		{
			PhraseLunObj2.SetActive(false);
		}
		else
		{
			PhraseLunObj2.SetActive(true);
		}
	}
	public void onPhreseJp() {
		if (!SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd && !SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv) { return; }
		//フレーズボタンが押された
		if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd) {
			// The Japanese phrases pass through Common.ExtractText with the current texttype, so
			// the labels follow the hiragana/kanji setting in force when the menu opens.
			PhraseButtonText.text = Common.ExtractText(SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd.Phrase1_Jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
			PhraseButtonText2.text = Common.ExtractText(SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd.Phrase2_Jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);

			PhraseButtonText3.text = "P-1+P-2";
			PhraseButtonText4.text = "Delite";
		} else {
			PhraseButtonText.text = Common.ExtractText(SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv.Phrase1_Jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
			PhraseButtonText2.text = Common.ExtractText(SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv.Phrase2_Jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);

			PhraseButtonText3.text = "P-1+P-2";
			PhraseButtonText4.text = "Delite";
		}
		if (PhraseLunObj2.activeSelf == true)
		{
			PhraseLunObj2.SetActive(false);
		}
		else
		{
			PhraseLunObj2.SetActive(true);
		}
	}
	public void onPhrese1() {
		// Sets the phrase index read by both list builders, closes the menus and rebuilds both
		// languages so they stay aligned.
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex = 1;

		PhraseLunObj.SetActive(false);
		PhraseLunObj2.SetActive(false);

		SetEnOtherText();
		SetJpOtherText();
    }
	public void onPhrese2() {
		// Index 2 selects Phrase2 in both list builders.
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex = 2;

		PhraseLunObj.SetActive(false);
		PhraseLunObj2.SetActive(false);

		SetEnOtherText();
		SetJpOtherText();
	}
	public void onPhrese3() {
		// Index 3 selects both phrases. English leaves out an empty phrase, while Japanese appends
		// both tags.
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex = 3;

		PhraseLunObj.SetActive(false);
		PhraseLunObj2.SetActive(false);

		SetEnOtherText();
		SetJpOtherText();
	}
	public void onPhrese4() {
		// Index 0 matches none of the phrase branches, so the rebuilt lists carry no phrase.
		SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.Phreseindex = 0;

		PhraseLunObj.SetActive(false);
		PhraseLunObj2.SetActive(false);

		SetEnOtherText();
		SetJpOtherText();
	}
	private IEnumerator SpeakButtonDisableCoroutine()
    {
        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを禁止");

        isSpeaking = true;

        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the flag is never cleared
        // and speech stays blocked.
        yield return new WaitForSeconds(2.0f);
        
        isSpeaking = false;

        Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを許可");
    }

	#endregion
}
