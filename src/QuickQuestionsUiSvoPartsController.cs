/*
 * Builds a vertical stack of word-picker areas from one prefab and lays them out inside a fixed
 * band of the screen. Setup must run first: it sets the type tag, instantiates numOfArea areas
 * under wordPartsAreaParent, gives each its index and subscribes to their index changes, and every
 * other indexed method reads areaControllers, which is empty until then. Text, object and index
 * calls go to the area at the given index, and each area's change is raised again through
 * OnChangeIndex with the current type added.
 */
using UnityEngine;
using UnityEngine.Events;

public class QuickQuestionsUiSvoPartsController : MonoBehaviour
{
    [Header("ワードパーツエリア開始Ｙ")]
    public float wordPartsAreaStartY = -40.0f;
    [Header("ワードパーツエリア高さ")]
    public float wordPartsAreaTotalHeight = 580.0f;
    public QuickQuestionsUiWordPartsAreaController wordPartsAreaPrefab;
    public GameObject wordPartsAreaParent;
    /// <summary>
    /// Filled by Setup; position i here equals the areaIndex that area reports in its change
    /// events.
    /// </summary>
    QuickQuestionsUiWordPartsAreaController[] areaControllers;
    UnityEvent<QuickQuestionsCommon.Types, int, int> onChangeIndexEvent = new UnityEvent<QuickQuestionsCommon.Types, int, int>();
    UnityEvent onNextArrowClickEvent = new UnityEvent();
    UnityEvent onPrevArrowClickEvent = new UnityEvent();
    QuickQuestionsCommon.Types currentSvoType;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        if( onChangeIndexEvent != null ){
            onChangeIndexEvent.RemoveAllListeners();
            // Cleared and nulled, so OnChangeIndexFunc skips raising and OnChangeIndex returns
            // null from here on.
            onChangeIndexEvent = null;
        }
    }

    public void Setup(QuickQuestionsCommon.Types type, int numOfArea, bool isEnglish)
    {
        SetSvoType(type);

        areaControllers = new QuickQuestionsUiWordPartsAreaController[numOfArea];

        for( int i=0; i<numOfArea; i++ ){
            QuickQuestionsUiWordPartsAreaController controller = Instantiate(wordPartsAreaPrefab, wordPartsAreaParent.transform);
            areaControllers[i] = controller;
            areaControllers[i].SetParent(this, isEnglish);
            areaControllers[i].SetAreaIndex(i);
            areaControllers[i].OnChangeIndex.AddListener( OnChangeIndexFunc );
        }

        // Layout runs after every area exists, so the height is split across all areas that are
        // active at this point.
        ResizeWordPartsArea();
    }

    public void SetSvoType(QuickQuestionsCommon.Types svoType)
    {
        currentSvoType = svoType;
    }

    public string additionalText;

    public void SetAdditionalText(string text)
    {
        additionalText = text;
    }

    /// <summary>
    /// 表示するテキストをセットする
    /// </summary>
    /// <param name="index">パネル</param>
    /// <param name="texts">日本語テキスト</param>
    public void SetTexts(int index, JpObject[] texts = null, EnObject[] enObjects = null)
    {
        // Japanese texts win when both arrays are given; enObjects is used only when texts is
        // null.
        if (texts != null)
        {
            areaControllers[index].SetTexts(texts);
        }
        else
        {
            areaControllers[index].SetTexts(null, enObjects);
        }

    }

    public void SetObjects(int index, object[] objs)
    {
        areaControllers[index].SetObjects(objs);
    }

    public object[] GetObjects(int areaIndex)
    {
        return areaControllers[areaIndex].GetObjects();
    }

    public object GetCurrentObject(int areaIndex)
    {
        object obj = null;
        {
            object[] objs = GetObjects(areaIndex);
            if (objs != null)
            {
                // The current index wraps to the area's word count, which can differ from the
                // object array's length, so the range check keeps the lookup inside the objects.
                int index = GetCurrentWordIndex(areaIndex);
                if (0 <= index && index < objs.Length)
                {
                    obj = objs[index];
                }
            }
        }
        return obj;
    }

    public string GetEnText(int areaIndex, int index, Common.SUBJECTTYPE type)
    {
        return areaControllers[areaIndex].GetEnText(index, type);
    }

    public string GetJpText(int areaIndex, int index, QuickQuestionsCommon.TEXTTYPE type)
    {
        return areaControllers[areaIndex].GetJpText(index, type);
    }

    public int GetCurrentWordIndex(int areaIndex)
    {
        return areaControllers[areaIndex].centerWordIndex;
    }

    public void SetCurrentWordIndex(int areaIndex, int index)
    {
        areaControllers[areaIndex].SetCurrentWordIndex(index);
    }

    public void ResizeWordPartsArea()
    {
        // アクティブなエリア数を計算する.
        int areaNum = 0;
        for (int i = 0; i < areaControllers.Length; i++)
        {
            if( areaControllers[i].gameObject.activeSelf ){
                areaNum++;
            }
        }
        // With no active area the divisor stays 1 and nothing is divided by zero; no area is
        // positioned in that case.
        if (areaNum < 1)
        {
            areaNum = 1;
        }
        float areaHeight = wordPartsAreaTotalHeight / areaNum;

        // Layout runs from the top of the band downwards: with the defaults (580 high, start -40)
        // and three active areas, each is 193.33 high, currentY starts at 250, and the centres
        // land at 153.33, -40 and -233.33.
        float currentY = wordPartsAreaTotalHeight / 2 + wordPartsAreaStartY;

        for (int i = 0; i < areaControllers.Length; i++)
        {
            if (areaControllers[i].gameObject.activeSelf)
            {
                Debug.Log("[" + i + "] : h=" + areaHeight + ", y=" + currentY);
                // 中央で設定
                areaControllers[i].SetPosyAndHeight(currentY - (areaHeight / 2), areaHeight);

                // 上から設定
                currentY -= areaHeight;
            }
        }
    }

    /// <summary>
    /// 指定したエリアがアクティブかを返す.
    /// </summary>
    /// <param name="areaIndex">View動作させるエリア.</param>
    /// <returns>アクティブ状態.</returns>
    public bool IsActiveArea(int areaIndex)
    {
        return areaControllers[areaIndex].gameObject.activeSelf;
    }

    public void SetActive(int areaIndex, bool flag)
    {
        areaControllers[areaIndex].gameObject.SetActive(flag);
        // Relayout right after the toggle so the active areas share the full height again.
        ResizeWordPartsArea();
    }

    public bool GetActive()
    {
        // Only the first area is checked, so the result says nothing about the others.
        return areaControllers[0].gameObject.activeSelf;
    }

    void OnChangeIndexFunc(int areaIndex, int newIndex)
    {
        if( onChangeIndexEvent != null ){
            // Adds the current type to the area's pair of area index and new index.
            onChangeIndexEvent.Invoke(currentSvoType, areaIndex, newIndex);
        }
    }
    
    void OnNextArrowClickFunc()
    {
        if (onNextArrowClickEvent != null){
            onNextArrowClickEvent.Invoke();
        }
    }
    
    void OnPrevArrowClickFunc()
    {
        if (onPrevArrowClickEvent != null){
            onPrevArrowClickEvent.Invoke();
        }
    }

    public UnityEvent<QuickQuestionsCommon.Types, int, int> OnChangeIndex
    {
        get
        {
            return onChangeIndexEvent;
        }
    }
}
