/*
 * Shows one scrolling, wrap-around column of words that the user drags vertically, and reports
 * which word sits in the centre. A float centre position in word steps, centerPointY, is the
 * shared state: drag handlers move it, CalcFromCenterPointY splits it into the nearest index and a
 * fractional offset, and each frame Update eases the offset toward zero and redraws. Drawing
 * reuses a fixed pool of panels made in Awake, placing the centre word first, then the words
 * below, then the words above, and hiding the rest. SetTexts must supply words before anything is
 * drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Linq;

public class QuickQuestionsUiWordPartsAreaController : MonoBehaviour, 
    IDragHandler,
    IBeginDragHandler,
    IEndDragHandler
{
    [SerializeField]
    [Header("ワードパーツの親（下にぶら下がる）")]
    GameObject parentGameObject;

    [SerializeField]
    [Header("ワードパーツのPrefab")]
    QuickQuestionsUiWordPartsController wordPartsControllerPrefab;

    [SerializeField]
    [Header("次のパネルまでの高さ（ピクセル）")]
    float stepH = 80f;
    
    QuickQuestionsUiSvoPartsController parent;

    List<QuickQuestionsUiWordPartsController> wordPartsControllers;

    float wordPanelHeight;  // ワードパネルの高さ[pixel]
    float areaHeight;       // ワードパーツエリアの高さ[pixel]

    /// <summary>
    /// Amount in word units by which the offset shrinks each frame when not dragging; being per
    /// frame, the settle speed follows the frame rate.
    /// </summary>
    const float hoseiY = 0.05f;

    /// <summary>
    /// Centre position in word units: the nearest integer is the index and the remainder the scroll
    /// offset. Drags can push it outside the word range until CalcFromCenterPointY folds it back.
    /// </summary>
    float centerPointY;
    public int centerWordIndex
    {
        get
        {
            return cwIndex;
        }
        private set
        {
            int oldIndex = cwIndex;
            cwIndex = value;
            // 値を今の文字列数に補正
            if (words != null && words.Length > 0)
            {
                // Wraps into 0..Length-1: with 5 words, -1 becomes 4 and 7 becomes 2. Without
                // words the raw value is kept.
                while (cwIndex < 0)
                {
                    cwIndex += words.Length;
                }
                while (cwIndex >= words.Length)
                {
                    cwIndex -= words.Length;
                }
            }
            // The event fires only when the wrapped index differs from the previous one, so each
            // frame's recalculation at the same word raises nothing.
            if (cwIndex != oldIndex)
            {
                onChangeIndexEvent?.Invoke(areaIndex, cwIndex);
            }
        }
    }
    /// <summary>
    /// Fractional offset of centerPointY from centerWordIndex, from -0.5 to 0.5 after
    /// CalcFromCenterPointY.
    /// </summary>
    float centerZureY;

    int areaIndex;
    private int cwIndex;
    private bool isEnglish;
    /// <summary>
    /// Later code uses only its length, for wrapping and guards; the drawn text comes from EnWords
    /// or JpWords, which SetTexts fills alongside it.
    /// </summary>
    string[] words;
    string[] kanjiWords;
    string[] furiganaWords;
    EnObject[] EnWords = null;
    JpObject[] JpWords = null;

    object[] wordObjects = null;

    UnityEvent<int, int> onChangeIndexEvent = new UnityEvent<int, int>();
    UnityEvent onNextClickEvent = new UnityEvent();
    UnityEvent onPrevClickEvent = new UnityEvent();

    void Awake()
    {
        wordPartsControllers = new List<QuickQuestionsUiWordPartsController>();
        // Sizes are read from the prefab and the area's own RectTransform here; a later
        // SetPosyAndHeight sets areaHeight again.
        wordPanelHeight = wordPartsControllerPrefab.GetComponent<RectTransform>().sizeDelta.y;
        areaHeight = gameObject.GetComponent<RectTransform>().sizeDelta.y;
        // The pool size caps how many panels a frame can show: the draw loops index the pool by
        // cnt with no bound check, so area height and stepH must keep the total at PANEL_COUNT_MAX
        // or fewer.
        for( int i=0; i<PANEL_COUNT_MAX; i++ ){
                QuickQuestionsUiWordPartsController controller = Instantiate(wordPartsControllerPrefab, parentGameObject.transform);
                wordPartsControllers.Add(controller);
                controller.SetText("?");      
                controller.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is drawn until SetTexts supplies words, which keeps the draw loops from indexing
        // an empty list.
        if( words == null || words.Length == 0 ){
            return;
        }

        UpdateWordPartsArea();
    }

    bool isDrag = false;

    public void UpdateWordPartsArea()
    {
        CalcFromCenterPointY();
        if( !isDrag ){
            // Easing trace: an offset of 0.12 becomes 0.07, then 0.02, then would cross zero, so
            // centerPointY snaps onto the index and the offset becomes 0.
            if( centerZureY > 0 ){
                centerPointY -= hoseiY;
                centerZureY -= hoseiY;
                if (centerZureY < 0 ){
                    centerPointY = centerWordIndex;
                }
                CalcFromCenterPointY();
            }
            else if( centerZureY < 0 ){
                centerPointY += hoseiY;
                centerZureY += hoseiY;
                if (centerZureY > 0 ){
                    centerPointY = centerWordIndex;
                }
                CalcFromCenterPointY();
            }
        }

        int cnt = 0;
        Vector3 panelPos = Vector3.zero;
        int i;
        i = centerWordIndex;
        Color highLightColor = new Color(1f, 1f, 0f, 1f);
        Color panelSelectColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        Color panelNormalColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        float colorCounter = 0.7f;

        panelPos = Vector3.zero;
        // The whole column shifts by the offset in pixels: an offset of 0.25 with stepH 80 moves
        // every panel 20 pixels up.
        panelPos = panelPos + new Vector3(0, centerZureY * stepH, 0);   // 補正値（0.05刻みの微調整分）
        // Walks down from the centre with indices i, i+1 and onwards, wrapping to 0, until a
        // panel's y falls below the area's bottom edge by more than half a panel height; with few
        // words the same word repeats.
        while ( panelPos.y >= -(areaHeight / 2) - (wordPanelHeight / 2) )
        {
            string dispTxt = "";
            if (isEnglish)
            {
                // English follows the global subject type; Japanese follows the register and,
                // through ExtractText, the kanji or reading form. A value that matches no case
                // leaves an empty string.
                switch (QuickQuestionsAppManager.Instance.subjectType)
                {

                    case Common.SUBJECTTYPE.FARSTPARSON:
                        dispTxt = EnWords[i]._1stPerson;
                        break;
                    case Common.SUBJECTTYPE.THIRDPARSON:
                        dispTxt = EnWords[i]._3rdPersonSingler;
                        break;
                    case Common.SUBJECTTYPE.EORDMULTIPLE:
                        dispTxt = EnWords[i].wordMultiple;
                        break;
                    default:
                        break;
                }
            }
            else{
                switch (QuickQuestionsAppManager.Instance.texttype_)
                {
                    case QuickQuestionsCommon.TEXTTYPE.HYOUZYUN:
                        dispTxt = (QuickQuestionsAppManager.Instance.texttype == Common.TextTypes.Kanji) ? Common.ExtractText(JpWords[i].Hyouzyun, Common.TextTypes.Kanji) : Common.ExtractText(JpWords[i].Hyouzyun, Common.TextTypes.Hiragana);
                        break;
                    case QuickQuestionsCommon.TEXTTYPE.KEIGO:
                        dispTxt = (QuickQuestionsAppManager.Instance.texttype == Common.TextTypes.Kanji) ? Common.ExtractText(JpWords[i].Keigo, Common.TextTypes.Kanji) : Common.ExtractText(JpWords[i].Keigo, Common.TextTypes.Hiragana);
                        break;
                    default:
                        break;
                }
            }
            wordPartsControllers[cnt].transform.SetLocalPositionAndRotation(panelPos, Quaternion.Euler(0f, 0f, 0f));
            wordPartsControllers[cnt].SetText(dispTxt);
            // Only the first panel drawn, the centre word, is yellow and bold; the rest fade by
            // colorCounter: 0.7, 0.5, 0.3, then 0.1 for all further panels.
            wordPartsControllers[cnt].SetWordColor((cnt == 0) ? highLightColor : new Color(1f, 1f, 1f, colorCounter));
            wordPartsControllers[cnt].SetPanelColor((cnt == 0) ? panelSelectColor : panelNormalColor);
            wordPartsControllers[cnt].SetFontStyle((cnt != 0) ? FontStyle.Normal : FontStyle.Bold);
            wordPartsControllers[cnt].SetActive(true);
            cnt++;
            i++;
            if (i >= words.Length)
            {
                i -= words.Length;
            }
            panelPos = panelPos + new Vector3(0, -stepH, 0);
            if (colorCounter > 0.2f)
            {
                colorCounter = colorCounter - 0.2f;
            }
        }

        // 上の文字列
        colorCounter = 0.5f;
        // Upper words start one step above the centre and run i-1, i-2 and onwards, wrapping to
        // the last word; they fade from 0.5.
        panelPos = new Vector3(0, stepH, 0);
        panelPos = panelPos + new Vector3(0, centerZureY * stepH, 0);   // 補正値（0.05刻みの微調整分）
        i = centerWordIndex-1;
        if (i < 0)
        {
            i += words.Length;
        }
        // Unlike the lower loop this bound ignores the panel height: a panel is placed while the
        // step below it is still inside the top half. Example: an area 193.33 high with offset 0
        // places panels at 80 and 160 and stops at 240.
        while ( (panelPos.y - stepH) < (areaHeight / 2) )
        {
            string dispTxt = "";
            if (isEnglish)
            {
                switch (QuickQuestionsAppManager.Instance.subjectType)
                {

                    case Common.SUBJECTTYPE.FARSTPARSON:
                        dispTxt = EnWords[i]._1stPerson;
                        break;
                    case Common.SUBJECTTYPE.THIRDPARSON:
                        dispTxt = EnWords[i]._3rdPersonSingler;
                        break;
                    case Common.SUBJECTTYPE.EORDMULTIPLE:
                        dispTxt = EnWords[i].wordMultiple;
                        break;
                    default:
                        break;
                }
            }
            else{
                switch (QuickQuestionsAppManager.Instance.texttype_)
                {
                    case QuickQuestionsCommon.TEXTTYPE.HYOUZYUN:
                        dispTxt = (QuickQuestionsAppManager.Instance.texttype == Common.TextTypes.Kanji) ? Common.ExtractText(JpWords[i].Hyouzyun, Common.TextTypes.Kanji) : Common.ExtractText(JpWords[i].Hyouzyun, Common.TextTypes.Hiragana);
                        break;
                    case QuickQuestionsCommon.TEXTTYPE.KEIGO:
                        dispTxt = (QuickQuestionsAppManager.Instance.texttype == Common.TextTypes.Kanji) ? Common.ExtractText(JpWords[i].Keigo, Common.TextTypes.Kanji) : Common.ExtractText(JpWords[i].Keigo, Common.TextTypes.Hiragana);
                        break;
                    default:
                        break;
                }
            }
            wordPartsControllers[cnt].transform.SetLocalPositionAndRotation(panelPos, Quaternion.Euler(0f, 0f, 0f));
            wordPartsControllers[cnt].SetText(dispTxt);
            wordPartsControllers[cnt].SetWordColor(new Color(1f, 1f, 1f, colorCounter));
            wordPartsControllers[cnt].SetPanelColor(panelNormalColor);
            wordPartsControllers[cnt].SetFontStyle(FontStyle.Normal);
            wordPartsControllers[cnt].SetActive(true);
            cnt++;
            i--;
            if (i < 0)
            {
                i += words.Length;
            }
            panelPos = panelPos + new Vector3(0, stepH, 0);
            if (colorCounter > 0.2f)
            {
                colorCounter = colorCounter - 0.2f;
            }
        }

        // Panels left over this frame are hidden so words from a longer earlier layout don't stay
        // on screen.
        for (int j = cnt; j < PANEL_COUNT_MAX; j++)
        {
            wordPartsControllers[j].SetActive(false);
        }
    }

    /// <summary>
    /// 【QuestionSvoPartsController から呼ばれる】
    /// 親指定
    /// </summary>
    public void SetParent(QuickQuestionsUiSvoPartsController parentController, bool isEn){
        parent = parentController;
        isEnglish = isEn;
    }

    /// <summary>
    /// エリアのインデックスを設定する.
    /// </summary>
    public void SetAreaIndex(int index)
    {
        areaIndex = index;
    }

    /// <summary>
    /// 【QuestionSvoPartsController から呼ばれる】
    /// 表示するテキストをセットする
    /// </summary>
    public void SetTexts(JpObject[] texts = null, EnObject[] enObjects = null)
    {
        if (texts != null)
        {
            // words keeps the standard forms, but later code reads only its length.
            words = texts.Select(s => s.Hyouzyun).ToArray();
            JpWords = texts;
            Debug.Log("SetTexts() : ※テキストが設定されたら座標はゼロに戻る.");
            // The centre is kept while it still fits the new list; otherwise index, offset and
            // position return to the first word, and the setter raises a change if the index was
            // not already 0.
            if (centerWordIndex >= texts.Length)
            {
                Debug.Log("UiWordPartsAreaController.SetTexts(texts=" + texts.Length + ") : カレント位置がテキスト数より大きい時はゼロに戻す！");
                centerWordIndex = 0;
                centerPointY = 0f;
                centerZureY = 0f;
            }
        }
        else
        {
            words = enObjects.Select(s => s._1stPerson).ToArray();
            EnWords = enObjects;
            Debug.Log("SetTexts() : ※テキストが設定されたら座標はゼロに戻る.");
            if (centerWordIndex >= enObjects.Length)
            {
                Debug.Log("UiWordPartsAreaController.SetTexts(texts=" + enObjects.Length + ") : カレント位置がテキスト数より大きい時はゼロに戻す！");
                centerWordIndex = 0;
                centerPointY = 0f;
                centerZureY = 0f;
            }
        }
    }

    public string GetEnText(int index, Common.SUBJECTTYPE type)
    {
        // An empty string comes back when no English objects were set or the type matches no case.
        if(EnWords == null|| EnWords.Length == 0)
        {
            return "";
        }
        switch (type)
        {
            case Common.SUBJECTTYPE.FARSTPARSON:
                return EnWords[index]._1stPerson;
            case Common.SUBJECTTYPE.THIRDPARSON:
                return EnWords[index]._3rdPersonSingler;
            case Common.SUBJECTTYPE.EORDMULTIPLE:
                return EnWords[index].wordMultiple;
            default:
                break;
        }

        return "";
    }

    public string GetJpText(int index, QuickQuestionsCommon.TEXTTYPE type)
    {
        if(words == null|| words.Length == 0)
        {
            return "";
        }
        // KEIGO picks the polite form and every other type the standard form; the stored text is
        // returned without ExtractText, unlike what the panels show.
        if (QuickQuestionsCommon.TEXTTYPE.KEIGO == type)
        {
            return JpWords[index].Keigo;
        }
        else
        {
            return JpWords[index].Hyouzyun;
        }
    }

    /// <summary>
    /// 【QuestionSvoPartsController から呼ばれる】
    /// オブジェクト配列をセットする
    /// </summary>
    public void SetObjects(object[] objs)
    {
        // ToArray copies the array, so later changes to the caller's array don't reach the stored
        // objects.
        wordObjects = objs.ToArray();
    }

    void CalcFromCenterPointY()
    {
        // Rounds half away from zero: 2.6 gives index 3 with offset -0.4, and -0.6 gives -1, which
        // the index setter wraps around the list; centerPointY is then put back beside the wrapped
        // index, so texts of another length set later keep the same centre word.
        float tempY = centerPointY + (centerPointY >= 0 ? 0.5f : -0.5f);
        int intY = (int)tempY;
        centerZureY = centerPointY - intY;

        centerWordIndex = (int)tempY; // カレントインデックスを算出.
        centerPointY = centerWordIndex + centerZureY;
    }

    /// <summary>
    /// 【QuestionSvoPartsController から呼ばれる】
    /// オブジェクト配列をリターンする.
    /// </summary>
    public object[] GetObjects()
    {
        return wordObjects;
    }

    /// <summary>
    /// 【QuestionSvoPartsController から呼ばれる】
    /// ワードエリアの最適高さと開始Yをセット.
    /// </summary>
    public void SetPosyAndHeight(float y, float h)
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        rt.localPosition = new Vector3(0, y, 0);
        // Width is kept; the new height also goes into areaHeight, so the next Update draws
        // against the new bounds.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, h);
        areaHeight = h;
    }

    /// <summary>
    /// パラメータで指定された位置を画面中央にする.
    /// </summary>
    public void SetCurrentWordIndex(int index)
    {
        // Sets an exact word with no offset, so no easing follows; an index past the end wraps, so
        // 6 with 5 words centres word 1.
        centerPointY = index;
        CalcFromCenterPointY();
    }

    float dragPosY;

    public const int PANEL_COUNT_MAX = 15;

    public void OnDrag(PointerEventData eventData)
    {
        // An upward move makes the difference negative, so centerPointY grows and later words
        // scroll to the centre; 40 pixels up with stepH 80 adds 0.5.
        centerPointY -= (dragPosY - eventData.position.y) / stepH;
        dragPosY = eventData.position.y;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        // Starts from the press position, so movement made before the drag began is counted too.
        dragPosY = eventData.pressPosition.y;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Applies any movement since the last OnDrag, then clears isDrag so Update starts easing
        // the offset to zero.
        centerPointY -= (dragPosY - eventData.position.y) / stepH;
        isDrag = false;
    }

    public UnityEvent<int, int> OnChangeIndex
    {
        get
        {
            return onChangeIndexEvent;
        }
    }
    public UnityEvent OnNextClick
    {
        get
        {
            return onNextClickEvent;
        }
    }

    public UnityEvent OnPrevClick
    {
        get
        {
            return onPrevClickEvent;
        }
    }
}
