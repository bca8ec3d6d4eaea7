/*
 * Runs a timed matching round: ten rows of Japanese and English text are dealt as twenty shuffled
 * cards, and the chosen card's text is read aloud on request. OnEnable resets the shared
 * QuickQuizAppManager state, shows the level's best time and labels, and starts the timer
 * coroutines. It then calls SetModele, which loads the level's CSV and calls SetQuestion to deal
 * the cards. The current selection lives in the manager singleton, and OnFukidasiClickFunc reads
 * it when the speech bubble is tapped. Both timer coroutines stop once Clera is active.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class MainCanvas : MonoBehaviour
{
	/// <summary>
	/// Parent of the card objects. SetQuestion fills its children by index, so it needs at least 20
	/// children, each with a ButtonQustion.
	/// </summary>
	public GameObject     ContentPearent;
	public Dropdown       Leveldrop;
	public Text           level;
	public Text           SubTitle;
	public Text           Timer;

    public Text           FastestTime;
    public GameObject     Main;
	public GameObject     Clera;
	public GameObject     Fild;

	[SerializeField] private Slider settingSpeakSpeedSlider;
	[SerializeField] private GameObject Setting;
	private bool isCountDown;

	[SerializeField, Header("話す言語")] public Text SpeakLunText;
	/// <summary>
	/// The label text itself is the state being tested, so any label other than the Japanese one
	/// switches to Japanese on the first click. isSpeakEnglish starts true, so the scene's initial
	/// label should be English to stay in step.
	/// </summary>
	public void ChangeLanguage()
	{
		if (SpeakLunText.text == "日本語")
		{
			SpeakLunText.text =  "English";
			isSpeakEnglish    =  true;
		}
		else
		{
			SpeakLunText.text =  "日本語";
			isSpeakEnglish    =  false;
		}
	}

	private bool isSpeakEnglish = true;

	// 前回 2 秒以内にしゃべりの操作があったらしゃべらない.

	private bool isSpeaking;

	[SerializeField] private Animator fukidasiAnimator;

	private TextSpeech.TextToSpeech textToSpeech;

	// ふきだしがクリックされたときに現在の単語を話す.
	public void OnFukidasiClickFunc()
	{
        if (isSpeaking)
        {
            Debug.LogWarning("OnFukidasiClickFunc() : しゃべり中なので何もしない.");
            return;
        }


        // SetQuestion clears NowJp and NowEn, so nothing is spoken until a card sets one of them.
        // The spoken text itself comes from nowquestion.
        if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowEn == "" &&
            SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowJp == "")
	    {
		    return;
	    }
        
        if (fukidasiAnimator != null)
        {
            fukidasiAnimator.SetTrigger("click");
        }


        string speechText = "";
		var updateCount = DataShareUtils.Counter;
		if (isSpeakEnglish)
		{
			speechText = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion.EnText;

			// On Android and iOS the text is spoken on this device at the chosen rate. On any
			// other platform it is handed to DataShareUtils instead.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				var language = "en-US";
				var volume   = 1.0f;
				var rate     = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed;
				textToSpeech.Setting(language, volume, rate);
				textToSpeech.StartSpeak(speechText);
			}
			else
			{
				// ShareData を使ってスマホにデータを渡してスマホでしゃべってもらう.
				var shareData = new ShareData(){
					updateCount   = updateCount,
					languageIdNum = (int)LanguageIds.English, // 英語
					rate          = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed,
					speechText    = speechText,
				};
				SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(shareData);
			}
		}
		else
		{
			speechText = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion.JpText;

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				var language = "ja_JP";
				var volume   = 1.0f;
				var rate     = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed;
				textToSpeech.Setting(language, volume, rate);
				textToSpeech.StartSpeak(speechText);
			}
			else
			{
				// ShareData を使ってスマホにデータを渡してスマホでしゃべってもらう.
				var shareData = new ShareData(){
					updateCount   = updateCount,
					languageIdNum = (int)LanguageIds.Japanese, // 日本語
					rate          = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed,
					speechText    = speechText,
				};
				SingletonMonoBehaviour<DataShareUtils>.Instance.SaveShareData(shareData);
			}
		}

		// The lockout starts on both paths, so repeat taps within two seconds are dropped on every
		// platform.
		StartCoroutine(SpeakButtonDisableCoroutine());

		Debug.Log("OnFukidasiClickFunc() : ふきだしクリック → Speak!(" + speechText + ")");
	}

	/// <summary>
	/// Holds isSpeaking true for two seconds. Unity stops coroutines when the object is disabled,
	/// which could leave the flag set, so OnEnable clears it.
	/// </summary>
	private IEnumerator SpeakButtonDisableCoroutine()
	{
		Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを禁止");
		isSpeaking = true;
		yield return new WaitForSeconds(2.0f);
		isSpeaking = false;
		Debug.Log(">>>> SpeakButtonDisableCoroutine() : しゃべりを許可");
	}


    public void Update()
    {
    }
	void OnEnable()
	{
		isSpeaking = false;
        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount = 0;
		Clera.SetActive(false);
		Fild.SetActive(false);
		SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount = 0;
		// The best time per level is stored under TIME plus the level number, e.g. TIME3 for level
		// 3. A value of 0 means nothing is saved and is shown as --.
		var fastTime = PlayerPrefs.GetInt("TIME" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV, 0);
		if (fastTime == 0)
		{
			FastestTime.text = "--";
		}
		else
		{
			FastestTime.text = fastTime.ToString();
		}
		// Levels 1 to 5 each have their own CSV. Level 6 (Mixed) loads all five files in
		// SetModele. Any other value leaves the labels as they were.
		switch (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV)
		{
			case 1:
				SubTitle.text = "be, do, - to";
				level.text     = "L-1";

				break;
			case 2:
				SubTitle.text = "助動詞";
				level.text     = "L-2";


				break;
			case 3:
					SubTitle.text = "be able to";
				level.text     = "L-3";
				break;
			case 4:
				SubTitle.text = "完了";
				level.text     = "L-4";
				break;
			case 5:
				SubTitle.text = "過去助動詞, 仮定";
				level.text     = "L-5";
				break;
			case 6:
				SubTitle.text = "全パターン";
				level.text     = "Mixed";
				break;
		}

		// A SelectTime of 0 means no limit: only CountUp runs and the timer text is blank.
		// Otherwise CountDown shows the remaining seconds while CountUp still records elapsed time
		// in TimeCount.
		if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectTime == 0)
		{
			Timer.text     = "";
			isCountDown = false;
			StartCoroutine(CountUp());
		}
		else
		{
			Timer.text     = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectTime.ToString();
			isCountDown = true;
			StartCoroutine(CountDown());
			StartCoroutine(CountUp());
		}

		textToSpeech = TextSpeech.TextToSpeech.Instance;
		SetModele();
	}

	public void SetModele()
	{
        var quickQuizPath = Path.Combine(QuickQuizFileUtils.GetInternalStrageDirectory()+"/StreamingAssets", "Datas", "Csv/QuickQuiz");

        var jsonLoginData = PlayerPrefs.GetString("LOGINDATA", "{}");
        var loginData = JsonUtility.FromJson<LoginData>(jsonLoginData);
        // Uses the Stg folder when no login is stored (the default {}) or APP_4 is 0, and Prod
        // otherwise. For example, saved data with APP_4 = 1 reads from QuickQuiz/Prod.
        var dir       = jsonLoginData == "{}" || loginData.APP_4 == 0 ? "Stg" : "Prod";
        
        quickQuizPath = quickQuizPath + "/" + dir + "/";
		
		var selectLv = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV;
        
        if (selectLv == 6) 
        {
	        string[] filePaths = {
		        quickQuizPath + "/L-1.csv",
		        quickQuizPath + "/L-2.csv",
		        quickQuizPath + "/L-3.csv",
		        quickQuizPath + "/L-4.csv",
		        quickQuizPath + "/L-5.csv",
	        };
	        QuickQuizFileUtils.ReadAllQuestionCsvFile(filePaths);
        }else
        {
	        QuickQuizFileUtils.ReadQuestionCsvFile(quickQuizPath + "/L-" + selectLv + ".csv");
        }
        SetQuestion();

    }

	/// <summary>
	/// Waits first, then adds one to TimeCount. If Clera activates during a wait, that last second
	/// is still counted.
	/// </summary>
	IEnumerator CountUp()
	{
		while (!Clera.activeSelf)
		{
			yield return new WaitForSeconds(1f);
			SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount++;
		}
	}

	/// <summary>
	/// Reads the remaining seconds back from Timer.text on every tick. A limit of 3 shows 2, 1, 0
	/// over three seconds, then Fild appears if Clera is still inactive.
	/// </summary>
	IEnumerator CountDown()
	{
		while (int.Parse(Timer.text) > 0 && !Clera.activeSelf)
		{
			yield return new WaitForSeconds(1f);
			Timer.text = (int.Parse(Timer.text) - 1).ToString();
		}

		if (!Clera.activeSelf)
		{
			Fild.SetActive(true);
		}
	}

	private void SetQuestion()
	{
		// Holds each chosen row's Japanese text followed by its English text, so ten rows give 20
		// entries.
		var textList = new List<string>();

		// 和訳のリストから10個抽出する
		SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList = new List<Question>();
		// 前に選んだカードを残さない
		QuickQuizAppManager.Instance.NowJp = QuickQuizAppManager.Instance.NowEn = QuickQuizAppManager.Instance.NowText = QuickQuizAppManager.Instance.NowImage = "";
		QuickQuizAppManager.Instance.nowquestion = null;
		foreach (var index in GenerateUniqueRandomNumbers(0,
			         SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList.Count - 1, 10))
		{
			textList.Add(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList[index]);

			textList.Add(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.EnTextList[index]);

			var question = new Question(); // Questionクラスのインスタンスを初期化
			question.JpText = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList[index]; // リストから値をセット
			question.EnText = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.EnTextList[index]; // リストから値をセット
			SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList.Add(question); // Questionをリストに追加
		}

		// 既に抽出した配列から20個ランダムに抽出する
		var i = 0;
		// Drawing every index shuffles the whole textList. With fewer than ten source rows the
		// count is clamped and fewer cards are filled.
		var randomNumbers = GenerateUniqueRandomNumbers(0, textList.Count - 1, 20);
		foreach (var index in randomNumbers)
		{
			var question = new Question();                         // Questionクラスのインスタンスを初期化
			var isJp     = true;                                   // 日本文or英文
			// 問題番号idに対応するquestionlistのQuestionのデータをquestionクラスに詰める
			foreach (var q in SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList)
			{
				// The Question is found by comparing text, checking Japanese first. If two rows
				// have identical text, the earlier row in QuestionList wins.
				if (q.JpText == textList[index])
				{
					question = q;
					isJp     = true;
					break;
				}
				else if (q.EnText == textList[index])
				{
					question = q;
					isJp     = false;
					break;
				}
			}
			ContentPearent.transform.GetChild(i).GetComponent<ButtonQustion>().init(textList[index], isJp, question);
			i++;
		}
	}

	/// <summary>
	/// Redeals from the lists already loaded, without rereading the CSV, and sets nowSeikaiCount
	/// back to zero. The timers keep running.
	/// </summary>
	public void onClickReset()
	{
        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount = 0;
        SetQuestion();
	}
	/// <summary>
	/// Returns count distinct integers from min to max inclusive, in random order, by drawing and
	/// removing from a pool. A count larger than the range is clamped: min 0, max 4, count 7 gives
	/// all five values shuffled. A max below min gives an empty list.
	/// </summary>
	List<int> GenerateUniqueRandomNumbers(int min, int max, int count)
	{
		if (count > (max - min + 1))
		{
			Debug.LogWarning("生成するランダムな数の数が範囲を超えています。");
			count = (max - min + 1);
		}

		List<int> numbers = new List<int>();
		for (int i = min; i <= max; i++)
		{
			numbers.Add(i);
		}

		List<int> randomNumbers = new List<int>();
		while (randomNumbers.Count < count)
		{
			int randomIndex = Random.Range(0, numbers.Count);
			randomNumbers.Add(numbers[randomIndex]);
			numbers.RemoveAt(randomIndex);
		}

		return randomNumbers;
	}

	public void OnUrlButtonClickFunc()
	{
		Application.OpenURL("https://lessons.example/");
	}
	public void OnClickTop()
	{
		Main.SetActive(false);
	}

	public void OnSpeakSpeedSliderValueChanged()
	{
		// The slider's float value is truncated, so 1.9 becomes 1.
		SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed = (int)settingSpeakSpeedSlider.value;
	}
    public void onSettings()
    {
        if (Setting.activeSelf) Setting.SetActive(false);
        else Setting.SetActive(true);

    }
}
