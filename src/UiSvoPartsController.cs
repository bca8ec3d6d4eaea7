/*
 * Builds a column of word areas for one sentence part and acts as their single point of contact.
 * Setup titles and colours the column through SetSvoType and instantiates the requested number of
 * UiWordPartsAreaController copies. It subscribes to each copy's index-change and arrow events and
 * re-raises them on its own events, adding the part type to index changes. Calls that take an area
 * index pass straight to areaControllers, so Setup must run first. ResizeWordPartsArea shares the
 * configured height among the visible areas, and SetActive runs it again whenever it shows or
 * hides an area.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// SVOワードパーツコントローラ
/// </summary>
public class UiSvoPartsController : MonoBehaviour {
    
	/// <summary>
	/// Listeners receive the part type, the area index and the new word index.
	/// </summary>
	UnityEvent<SvoTypes, int, int> onChangeIndexEvent = new UnityEvent<SvoTypes, int, int>();
    UnityEvent onNextArrowClickEvent = new UnityEvent();
    UnityEvent onPrevArrowClickEvent = new UnityEvent();

	public Image titleImage;
	public Text titleText;

	public UiWordPartsAreaController wordPartsAreaPrefab;

    public GameObject wordPartsAreaParent;
     
    /// <summary>
    /// This is null until Setup runs; its length is the area count, and every method that takes an
    /// area index uses it without a range check.
    /// </summary>
    private UiWordPartsAreaController[] areaControllers;

	/// <summary>
	/// The top edge of the stacked areas sits at half of wordPartsAreaTotalHeight plus this value.
	/// </summary>
	[HeaderAttribute("ワードパーツエリア開始Ｙ")]
 
    public float wordPartsAreaStartY = -40f;

    [HeaderAttribute("ワードパーツエリア高さ")]

    public float wordPartsAreaTotalHeight = 580f;

    SvoTypes currentSvoType;

    /// <summary>
    /// Each area reads this while laying out its rows, so a change shows on the next frame.
    /// </summary>
    public string additionalText;

    // アクセサ

    public UnityEvent<SvoTypes, int, int> OnChangeIndex
    {
        get{ return onChangeIndexEvent; }
    }
    public UnityEvent OnNextArrowClick
    {
        get{ return onNextArrowClickEvent; }
    }
    public UnityEvent OnPrevArrowClick
    {
        get{ return onPrevArrowClickEvent; }
    }


    // Use this for initialization
    void Start () {
        // Listeners added to OnChangeIndex before this Start runs are removed, so subscribers must
        // register after it.
        onChangeIndexEvent.RemoveAllListeners();
    }
	
	// Update is called once per frame
	void Update () {
    }

    void OnDestroy()
    {
        if(onChangeIndexEvent != null)
        {
            // After this, OnChangeIndex returns null and the relay below skips invoking.
            onChangeIndexEvent.RemoveAllListeners();
            onChangeIndexEvent = null;
        }
    }
     
    /// <summary>
    /// セットアップ
    /// </summary>
    /// <param name="numOfArea">エリアの数</param>
    public void Setup(SvoTypes type, int numOfArea)
    {
         
        SetSvoType(type);
        
        areaControllers = new UiWordPartsAreaController[numOfArea];

        for (int i= 0; i< numOfArea; i++)
        {
            areaControllers[i] = Instantiate(wordPartsAreaPrefab, wordPartsAreaParent.transform);
            // Each area keeps this controller as its parent so it can read additionalText, and it
            // keeps its own index, which comes back in its index-change events.
            areaControllers[i].SetParent(this);
            areaControllers[i].SetAreaIndex(i);
            areaControllers[i].OnChangeIndex.AddListener(OnChangeIndexFunc);
            areaControllers[i].OnNextClick.AddListener(OnNextArrowClickFunc);
            areaControllers[i].OnPrevClick.AddListener(OnPrevArrowClickFunc);
        }
        ResizeWordPartsArea();
    }


    /// <summary>
    /// SVOタイプ設定
    /// </summary>
    /// <param name="svoType"></param>
    public void SetSvoType(SvoTypes svoType)
    {
        currentSvoType = svoType;

        // Each part type gets its own title text and colours; any other value shows ??? followed
        // by the enum name on black.
        switch (svoType)
        {
            case SvoTypes.Subject:

                titleText.text = "Subjects";
                titleText.color = new Color(1f, 1f, 1f);
                titleImage.color = new Color(0.54f, 0f,0.54f);
                break;
            case SvoTypes.Object:

                titleText.text = "Words and Phrases";
                titleText.color = new Color(0f, 0f, 0f);
                titleImage.color = new Color(0f, 1f, 1f);
                break;
            case SvoTypes.Verb:

                titleText.text ="Verbs";
                titleText.color = new Color(0f, 0f, 0f);
                titleImage.color = new Color(1f, 1f, 0f);
                break;
            default:
                titleText.text = "???" + svoType.ToString();
                titleText.color = new Color(1f, 1f, 1f);
                titleImage.color = new Color(0f, 0f, 0f);
                break;
        }
    }

    public void SetAdditionalText(string text)
    {
        additionalText = text;
    }

    /// <summary>
    /// 文字列リスト設定
    /// </summary>
    /// <param name="index"></param>
    /// <param name="texts"></param>
    public void SetTexts(int index, string[] texts = null,V[] verbForms = null,bool isVerbForms = false)
    {
        // テキスト設定
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE" || !isVerbForms)
        {
            // Plain texts are used in Japanese mode, or whenever verb forms are not requested;
            // otherwise only the verb forms are passed and texts is ignored.
            areaControllers[index].SetTexts(texts);
        }
        else
        {
            areaControllers[index].SetTexts(null,verbForms,true);
        }
       
    }

    public void SetObjects(int index, object[] objs)
    {
        areaControllers[index].SetObjects(objs);
    }

    /// <summary>
    /// オブジェクトリスト取得
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <returns></returns>
    public object[] GetObjects(int areaIndex)
    {
        return areaControllers[areaIndex].GetObjects();

    }

    /// <summary>
    /// Returns null when the area has no objects or when its current word index falls outside them.
    /// </summary>
    public object GetCurrentObject(int areaIndex)
    {
        object obj = null;
        
        object[] objs = GetObjects(areaIndex);
        if (objs != null)
        {
            int currIdx = GetCurrentWordIndex(areaIndex);
            if(0<=currIdx && currIdx < objs.Length)
            {
                obj = objs[currIdx];
            }
        }

        return obj;
    }


    /// <summary>
    /// 指定エリアの現在単語インデックス取得
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <returns></returns>
    public int GetCurrentWordIndex(int areaIndex)
    {
        return areaControllers[areaIndex].centerWordIndex;
    }

    /// <summary>
    /// 指定エリアのカレントインデックスを設定する
    /// </summary>
    /// <param name="areaIndex">指定エリア</param>
    /// <param name="index"></param>
    public void SetCurrentWordIndex(int areaIndex, int index)
    {
        areaControllers[areaIndex].SetCurrentWordIndex(index);
    }


    /// <summary>
    /// アクティブなパーツのみ表示にする
    /// </summary>
    public void ResizeWordPartsArea()
    {
        // アクティブ数カウント
        int numOfActiveArea = 0;
        for (int i = 0; i < areaControllers.Length; i++)
        {
            if (areaControllers[i].gameObject.activeSelf)
            {
                numOfActiveArea++;
            }
        }

        // With no active area, the divisor is held at 1 so the division is never by zero; the loop
        // below then places nothing.
        if(numOfActiveArea < 1)
        {
            numOfActiveArea = 1;
        }

        // 座標算出
        float panelH = wordPartsAreaTotalHeight/numOfActiveArea;
        // With the defaults and two active areas, panelH is 290 and py starts at 250, so the first
        // area is centred at 105 and the second at -185, both 290 high.
        float py =  wordPartsAreaTotalHeight/2 + wordPartsAreaStartY;   // ワードパーツエリア開始Ｙ座標

        for (int i = 0; i < areaControllers.Length; i++)
        {
            if (areaControllers[i].gameObject.activeSelf)
            {
                Debug.Log("[" + i + "] : h=" + panelH +", y=" + py );
                // py is each area's top edge, so the area's centre sits half a panel below it;
                // inactive areas keep their old position and height.
                areaControllers[i].SetPosyAndHeight(py- panelH/2,panelH);
                py -= panelH;
            }
        }
    }

    public bool IsActiveArea(int areaIndex)
    {
        return areaControllers[areaIndex].gameObject.activeSelf;
    }

    public void SetActive(int areaIndex, bool flag)
    {
        areaControllers[areaIndex].gameObject.SetActive(flag);
        // Laying out again right away keeps the remaining visible areas filling the full height.
        ResizeWordPartsArea();
    }

    public bool GetActive()
    {
        // This reports only the first area, so Setup must have made at least one.
        return areaControllers[0].gameObject.activeSelf;
    }


    public void SetActiveNextArrow(int areaIndex, bool flag)
    {
        areaControllers[areaIndex].SetActiveNextArrow(flag);
    }
    public void SetActivePrevArrow(int areaIndex, bool flag)
    {
        areaControllers[areaIndex].SetActivePrevArrow(flag);
    }



    /// <summary>
    /// 現在位置移動
    /// </summary>
    /// <param name="areaIndex"></param>
    /// <param name="newIndex"></param>
    private void OnChangeIndexFunc(int areaIndex, int newIndex)
    {
        // The sentence part last set by SetSvoType is added, so one listener can serve several
        // columns.
        onChangeIndexEvent?.Invoke(currentSvoType, areaIndex, newIndex);
    }

    // 次の単語ボタン押下
    private void OnNextArrowClickFunc()
    {
        onNextArrowClickEvent?.Invoke();
    }
    // 前の単語ボタン押下
    private void OnPrevArrowClickFunc()
    {
        onPrevArrowClickEvent?.Invoke();
    }

}
