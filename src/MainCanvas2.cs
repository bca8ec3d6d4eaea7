/*
 * Runs a picture-matching round: ten rows are chosen, their images are dealt in random order onto
 * ContentPearent's cards, and their texts, in Japanese or English, onto ContentPearent2's cards.
 * OnEnable resets the QuickQuizAppManager state, shows the level's best time and labels, and
 * starts the timer coroutines. It then calls SetModele, which sets imagePath and loads the level's
 * CSV before SetQuestion deals. Each ButtonQustion2 card receives a text or image path, a flag
 * marking it as an image card, and its Question. Tapping the speech bubble reads the current
 * Question aloud or passes it to DataShareUtils, followed by a two-second lockout.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using UnityEngine.UI;

public class MainCanvas2 : MonoBehaviour
{
	/// <summary>
	/// Holds the image cards and needs at least ten children with ButtonQustion2, filled by index.
	/// </summary>
	public GameObject     ContentPearent;
	/// <summary>
	/// Holds the text cards, filled by index in the same way.
	/// </summary>
	public GameObject     ContentPearent2;
	public Dropdown       Leveldrop;
	public Text           level;
	public Text           SubTitle;
	public Text           Timer;

	public Text FastestTime;
	public GameObject Main;
	public GameObject Clera;
	public GameObject Fild;

	[SerializeField] private Slider settingSpeakSpeedSlider;
	[SerializeField] private GameObject Setting;
	private bool isCountDown;

	[SerializeField, Header("話す言語")] public Text SpeakLunText;
	/// <summary>
	/// The label text is the state being tested, so any label other than the Japanese one switches
	/// to Japanese on the first click. isSpeakEnglish starts true, so the scene's initial label
	/// should be English.
	/// </summary>
	public void ChangeLanguage()
	{
		if(SpeakLunText.text == "日本語")
		{
			SpeakLunText.text = "English";
			isSpeakEnglish = true;
		}else
		{
			SpeakLunText.text = "日本語";
			isSpeakEnglish = false;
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


		// SetQuestion clears NowText and NowImage, so nothing is spoken until a card sets one of
		// them. The spoken text still comes from nowquestion.
		if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText == "" &&
		    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage == "")
		{
			return;
		}
        
        if (fukidasiAnimator != null)
        {
            fukidasiAnimator.SetTrigger("click");
        }

        string speechText  = "";
		var updateCount = DataShareUtils.Counter;
		if (isSpeakEnglish)
		{
			speechText = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion.EnText;

			// On Android and iOS the text is spoken on this device at the chosen rate. On any
			// other platform it is handed to DataShareUtils.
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
				var shareData = new ShareData()
				{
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
		// Best times here use the TIME_KEI_ prefix, e.g. TIME_KEI_4 for level 4. A value of 0
		// means nothing is saved and is shown as --.
		var fastTime = PlayerPrefs.GetInt("TIME_KEI_" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV, 0);
		if (fastTime==0) {
			FastestTime.text = "--";
		}
		else
		{
			FastestTime.text = fastTime.ToString();
		}
		// The subtitle alternates by level, while each pair of levels (1-2, 3-4, 5-6) shares a
		// heading and, in SetModele, a CSV. Any other level leaves the labels unchanged.
		switch (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV)
		{
			case 1:
				SubTitle.text = "日本語";
				level.text     = "形容詞";
				break;
			case 2:
					SubTitle.text = "English";
				level.text     = "形容詞";
				break;
			case 3:
					SubTitle.text = "日本語";
				level.text     = "副詞";
				break;
			case 4:
					SubTitle.text = "English";
				level.text     = "副詞";
				break;
			case 5:
					SubTitle.text = "日本語";
				level.text     = "文章";
				break;
			case 6:
					SubTitle.text = "English";
				level.text     = "文章";
				break;
		}

		// A SelectTime of 0 means no limit: only CountUp runs and the timer text is blank.
		// Otherwise CountDown shows the remaining seconds while CountUp keeps TimeCount.
		if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectTime == 0)
		{
			Timer.text    = "";
			isCountDown   = false;
			StartCoroutine(CountUp());
		}
		else
		{
			Timer.text    = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectTime.ToString();
			isCountDown   = true;
			StartCoroutine(CountDown());
			StartCoroutine(CountUp());
		}

		textToSpeech = TextSpeech.TextToSpeech.Instance;
		SetModele();
	}

	/// <summary>
	/// Set by SetModele and read by SetQuestion to build full image paths. onClickReset therefore
	/// relies on an earlier SetModele call.
	/// </summary>
	string imagePath = "";
	public void SetModele()
	{
        var internalStorageDirectory = QuickQuizFileUtils.GetInternalStrageDirectory() + "/StreamingAssets";
        var quickQuizPath            = System.IO.Path.Combine(internalStorageDirectory, "Datas", "Csv/QuickQuiz");

        var jsonLoginData = PlayerPrefs.GetString("LOGINDATA", "{}");
        var loginData = JsonUtility.FromJson<LoginData>(jsonLoginData);
        // Uses Stg when no login is stored (the default {}) or APP_4 is 0, and Prod otherwise.
        var dir       = jsonLoginData == "{}" || loginData.APP_4 == 0 ? "Stg" : "Prod";
        
        quickQuizPath = quickQuizPath + "/" + dir + "/";
		
        
        //imageparh
        imagePath = System.IO.Path.Combine(internalStorageDirectory, "Datas", "Images");

		// Levels 1-2 read Keiyoushi.csv and 3-4 read fukushi.csv. Every other level, including 5
		// and 6, reads Sentence.csv.
		switch (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV)
		{
			case 1:
			case 2:
				QuickQuizFileUtils.ReadQuestionCsvFile(quickQuizPath + "/Keiyoushi.csv");
				break;
			case 3:
			case 4:
				QuickQuizFileUtils.ReadQuestionCsvFile(quickQuizPath + "/fukushi.csv");
				break;
			default:
				QuickQuizFileUtils.ReadQuestionCsvFile(quickQuizPath + "/Sentence.csv");
				break;
		}

		SetQuestion();
	}

	/// <summary>
	/// Waits first, then adds one to TimeCount. A Clera activation during the wait still counts
	/// that second.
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
	/// Reads the remaining seconds from Timer.text on each tick. A limit of 3 shows 2, 1, 0, then
	/// Fild appears if Clera is still inactive.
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
		var textList  = new List<string>();
		var imageList = new List<string>();

		//20個ランダムにリスト作成
		SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList = new List<Question>();
		// 前に選んだカードを残さない
		QuickQuizAppManager.Instance.NowJp = QuickQuizAppManager.Instance.NowEn = QuickQuizAppManager.Instance.NowText = QuickQuizAppManager.Instance.NowImage = "";
		QuickQuizAppManager.Instance.nowquestion = null;
		foreach (var index in GenerateUniqueRandomNumbers(0,
			         SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList.Count - 1, 10)){

			// isJapanese picks the language shown on the text cards, while the Question keeps both
			// texts.
			if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.isJapanese)
			{
				textList.Add(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList[index]);
			}else
			{
				textList.Add(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.EnTextList[index]);
			}
			// The path is imagePath plus the trimmed CSV entry. It is built the same way for
			// imageList and for the Question, so the equality test below can match them.
			imageList.Add(imagePath+"/" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.ImagePathList[index].Trim());

			var question = new Question();                                                                            // Questionクラスのインスタンスを初期化
			question.JpText    = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.JpTextList[index];              // リストから値をセット
			question.EnText    = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.EnTextList[index];              // リストから値をセット
			question.ImagePath = imagePath + "/" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.ImagePathList[index].Trim(); // リストから値をセット
			SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList.Add(question); // Questionをリストに追加
		}

		// 画像をセット
		var n = 0;
		// Images and texts are shuffled independently, so cards at the same position in the two
		// groups usually belong to different rows.
		var imgNumbers = GenerateUniqueRandomNumbers(0, imageList.Count - 1, 10);
		foreach (var index in imgNumbers)
		{
			var question = new Question();                    // Questionクラスのインスタンスを初期化
			
			//リストから問題番号idに対応するquestionlistのQuestionのデータをquestionクラスに詰める
			foreach (var q in SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList)
			{
				// Matching by path means rows that share one image file resolve to the first of
				// them.
				if (q.ImagePath == imageList[index])
				{
					question = q;
					break;
				}

			}
			// true marks an image card; the text cards below pass false.
			ContentPearent.transform.GetChild(n).GetComponent<ButtonQustion2>().init(imageList[index],true, question);
			n++;
		}
		// 文章をセットする
		n = 0;
		var randomNumbers = GenerateUniqueRandomNumbers(0, textList.Count - 1, 10);
		foreach (var index in randomNumbers)
		{
			var question = new Question();                    // Questionクラスのインスタンスを初期化
			//リストから問題番号idに対応するquestionlistのQuestionのデータをquestionクラスに詰める
			foreach (var q in SingletonMonoBehaviour<QuickQuizAppManager>.Instance.QuestionList)
			{
				// Either language is checked because textList holds only the language chosen by
				// isJapanese.
				if (q.JpText == textList[index]||q.EnText == textList[index])
				{
					question = q;
					break;
				}
			}
			ContentPearent2.transform.GetChild(n).GetComponent<ButtonQustion2>().init(textList[index],false, question);
			n++;
		}
	}

	/// <summary>
	/// Redeals from the lists already loaded, reusing imagePath, and sets nowSeikaiCount back to
	/// zero. The timers keep running.
	/// </summary>
	public void onClickReset()
	{
        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount = 0;
        SetQuestion();
	}
	/// <summary>
	/// Returns count distinct integers from min to max inclusive, in random order, by drawing from
	/// a shrinking pool. A count above the range is clamped, and a max below min gives an empty
	/// list.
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
		// The slider's float value is truncated, so 2.7 becomes 2.
		SingletonMonoBehaviour<QuickQuizAppManager>.Instance.speakSpeed = (int)settingSpeakSpeedSlider.value;
	}

	public void onSettings()
	{
		if (Setting.activeSelf) Setting.SetActive(false);
		else Setting.SetActive(true);

	}

}
