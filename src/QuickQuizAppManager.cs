/*
 * A singleton holding the state both quiz canvases share: level and time choices, elapsed seconds,
 * the loaded text and image lists, the dealt questions and the current selection. Start sets
 * texttype to Hiragana.
 */
using static Common;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using UnityEngine;
using UnityEngine.UI;

public class QuickQuizAppManager : SingletonMonoBehaviour<QuickQuizAppManager>
{
	public bool isJapanese;
	public int TimeCount;
	public Text ClerTime;
	public Text ClerTime2;
	public GameObject CleargameObject;
	public GameObject CleargameObject2;
	public int nowSeikaiCount;
	void Start()
	{
		Instance.texttype = TextTypes.Hiragana;
	}
	public string NowJp = "";
	public string NowEn = "";
	public string NowText = "";
	public string NowImage = "";

	public int SelectLV;
	public int SelectTime;
	public int speakSpeed = 1;
	
	public Question nowquestion;
	
	// 動詞リスト
	public List<Question> QuestionList;
	/// <summary>
	/// These lists are read with one shared index, so entry i of JpTextList, EnTextList and
	/// ImagePathList all belong to the same row.
	/// </summary>
	public List<string>   JpTextList;
	public List<string>   EnTextList;
	
	public List<string>   ImagePathList;


	public TextTypes texttype;
	public Common.SUBJECTTYPE subjectType;

	public bool isVerd;
	public bool isAdjectiv;
	public string NowObject;
	public bool ShowVerd;
	public bool isNotting;
	public int NowIndex;

	public int Phreseindex;
}
