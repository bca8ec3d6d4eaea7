/*
 * Draws one vertically scrolling, wrapping list of words, with one word centred and highlighted.
 * Awake makes a fixed pool of hidden panels, and SetTexts loads the words. Once words exist, each
 * Update eases the fractional scroll position centerPointY toward the nearest whole word, unless a
 * drag is in progress. It then places panels from the centre downward and upward, with the word
 * index wrapping at both ends. The drag handlers move centerPointY by the pointer distance divided
 * by stepH. Whenever the rounded position lands on a new word, OnChangeIndex reports this area's
 * index and the word index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SentenceCreatorUtils;

public class UiWordPartsAreaController : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// This is the size of the panel pool; the rows that fit in the area must not exceed it, since
    /// layout indexes the pool without bounds.
    /// </summary>
    public const int PANEL_COUNT_MAX = 15;

    [SerializeField]
    [Header("次のパネルまでの高さ（ピクセル）")]
    float stepH = 80;

    [SerializeField]
    [Header("ワードパーツの親（下にぶら下がる）")]
    GameObject parentGameObject;

    [SerializeField]
    [Header("ワードパーツのPrefab")]
    UiWordPartsController wordPartsControllerPrefab;

    [SerializeField]
    [Header("[→]")]
    GameObject nextArrowGameObject;

    [SerializeField]
    [Header("[←]")]
    GameObject prevArrowGameObject;

    UiSvoPartsController parent;

    // ワードパーツコントローラリスト
    List<UiWordPartsController> wordPartsControllers;

    float wordPanelHeight; // ワードパーツの高さ(ワードパーツのPrefabから）
    float areaHeight; // 領域の高さ

    /// <summary>
    /// Distance, in words, that the position moves toward the nearest word each frame when not
    /// dragging.
    /// </summary>
    const float hoseiY = 0.05f;      // 最終的な表示位置を補正するための一時的な値
    /// <summary>
    /// Scroll position in words: its rounded value is the centre word, and the remainder is kept in
    /// centerZureY.
    /// </summary>
    float centerPointY;               // ワードパーツの表示位置の基準になる座標
    /// <summary>
    /// Holds centerPointY minus its rounded value, between about -0.5 and 0.5; every row is shifted
    /// by this amount times stepH.
    /// </summary>
    float centerZureY;
    int areaIndex; // このエリアのインデックス 0スタート
    int cwIndex = 0;// カレントワードインデックス
    string[] words;
    string[] kanjiWords;
    string[] furiganaWords;
    object[] wordObjects;

    /// <summary>
    /// Holds the verb forms from the last verb-form SetTexts call; while it is empty, rows show
    /// kanji or reading text instead.
    /// </summary>
    V[] eigoWords = { };

    bool isDrag;

    float dragPosY;

    /// <summary>
    /// カレントワードインデックス
    /// </summary>
    public int centerWordIndex {
        get { return cwIndex; }
        // Wraps any value into 0 to words.Length-1, so -1 with five words gives 4 and 7 gives 2,
        // and raises the change event only when the wrapped index differs. words must be set
        // first; with no words, the value is stored as given.
        private set {
            int oldIdx = cwIndex;
            cwIndex = value;

            // 単語数範囲内におさめる

            while (cwIndex < 0 && words.Length > 0)
            {
                cwIndex += words.Length;
            }

            while (cwIndex >= words.Length && words.Length > 0)
            {
                cwIndex -= words.Length;
            }

            // 変更イベント発行
            if (cwIndex != oldIdx)
            {
                onChangeIndexEvent?.Invoke(areaIndex, cwIndex);
            }
        }
    }
    UnityEvent<int, int> onChangeIndexEvent = new UnityEvent<int, int>();
    UnityEvent onNextClickEvent = new UnityEvent();
    UnityEvent onPrevClickEvent = new UnityEvent();
    public UnityEvent<int, int> OnChangeIndex
    {
        get { return onChangeIndexEvent; }
    }
  
    public UnityEvent OnNextClick
    {
        get { return onNextClickEvent; }
    }
    public UnityEvent OnPrevClick
    {
        get { return onPrevClickEvent; }
    }

    void Awake()
    {
        // Panel heights come from the prefab and from this area's own RectTransform;
        // SetPosyAndHeight later replaces areaHeight.
        wordPartsControllers = new List<UiWordPartsController>();
        //  このパーツの高さを取得する
        this.wordPanelHeight = wordPartsControllerPrefab.GetComponent<RectTransform>().sizeDelta.y;
        this.areaHeight = gameObject.GetComponent<RectTransform>().sizeDelta.y;

        // 余裕をみてPANEL_COUNT_MAX個作る
        for (int i = 0; i < PANEL_COUNT_MAX; i++)
        {
            UiWordPartsController wordPartsController = Instantiate(wordPartsControllerPrefab, parentGameObject.transform);
            wordPartsControllers.Add(wordPartsController);
            // Pool panels start hidden and showing ?, and only the ones used by the last layout
            // are shown.
            wordPartsController.SetText("?");
            wordPartsController.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is laid out or wrapped until words are set and non-empty.
        if (this.words == null || this.words.Length == 0)
        {
            return;
        }

        // 位置更新
        UpdateWordPartsArea();
    }

    /// <summary>
    /// パーツ更新
    /// </summary>
    public void UpdateWordPartsArea()
    {
        CalcFromCenterPointY();

        if (!isDrag)
        {

            // Easing example: a centerZureY of 0.12 steps to 0.07, then to 0.02, and the next step
            // would pass zero, so centerPointY snaps to the whole word and the offset becomes
            // zero.
            if (centerZureY > 0)
            {
                centerPointY -= hoseiY;
                centerZureY -= hoseiY;
                if (centerZureY < 0)
                {
                    centerPointY = centerWordIndex;
                }
                CalcFromCenterPointY();
            }
            else if (centerZureY < 0)
            {
                centerPointY += hoseiY;
                centerZureY += hoseiY;
                if (centerZureY > 0)
                {
                    centerPointY = centerWordIndex;
                }
                CalcFromCenterPointY();
            }
          
        }




        int index = 0;                            // リストのインデックス
        Vector3 pos = Vector3.zero;
        // wi walks the word list from the centre word downward, wrapping to 0 past the last word.
        int wi = centerWordIndex;
        Color centerWordColor = new Color(1f, 1f, 0f, 1f);
        Color centerPanelColor = new Color(0f, 0f, 0f, 0f);
        // 透明ぽい色（背景色に合わせて）
        Color otherPanelColor = new Color(0f, 0f, 0f, 0f);
        // Alpha drops by 0.2 per row while it is above 0.2, so rows below the centre get 0.5, 0.3
        // and then about 0.1 for the rest; the centre row uses its own yellow.
        float alpha = 0.7f;


        pos = Vector3.zero;

        // The centre row is offset by centerZureY times stepH, so an offset of 0.25 with stepH 80
        // raises every row by 20.
        pos += new Vector3(0, centerZureY * stepH, 0);
        // Rows continue downward while their position is no lower than half the area height plus
        // half a panel below the origin, so a partly visible bottom row is still drawn.
        for (int i = 0; pos.y >= -(areaHeight / 2) - wordPanelHeight / 2; i++)
        {
            string newText;
            // In Japanese mode, the parent's additionalText, reduced by ExtractText to the current
            // text type, goes before the word.
            if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
                newText = CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType) + (Commons.jpTextType == CsvUtils.TextTypes.Kanji ? kanjiWords[wi] : furiganaWords[wi]);
            else
            {
                if (eigoWords.Length != 0)
                {
                    newText = "";
                    // The verb form follows the subject person type; a type not listed leaves the
                    // row empty.
                    switch (Commons.subjectPersonTypes)
                    {
                        case ModelCommons.SubjectPersonTypes._1stPerson:
                            newText = eigoWords[wi]._1stPerson;
                            break;
                        case ModelCommons.SubjectPersonTypes._3rdPersonSingler:
                            newText = eigoWords[wi]._3rdPersonSingler;
                            break;
                        case ModelCommons.SubjectPersonTypes.wordMultiple:
                            newText = eigoWords[wi].wordMultiple;
                            break;
                        default: break;
                    }
                }
                else
                {
                    newText = (Commons.jpTextType == CsvUtils.TextTypes.Kanji ? kanjiWords[wi] : furiganaWords[wi]);
                    // The extracted additionalText is appended after a space unless it is exactly
                    // already.
                    if (CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType) != "already")
                    {
                        newText += " " + CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType);
                    }

                }


            }
            wordPartsControllers[index].transform.SetLocalPositionAndRotation(pos, Quaternion.Euler(0f, 0f, 0f));
            wordPartsControllers[index].SetText(newText);
            wordPartsControllers[index].SetWordColor((index == 0) ? centerWordColor : new Color(1f, 1f, 1f, alpha));
            wordPartsControllers[index].SetPanelColor((index == 0) ? centerPanelColor : otherPanelColor);
            wordPartsControllers[index].SetFontStyle((index == 0) ? FontStyle.Bold : FontStyle.Normal);
            wordPartsControllers[index].SetActive(true);

            index++;


            wi++;
            if (wi >= words.Length)
            {
                wi -= words.Length;
            }

            pos += new Vector3(0, -stepH);

            if (alpha > 0.2f)
            {
                alpha -= 0.2f;
            }
        }

        alpha = 0.5f;
        // The upward pass starts one row above the centre, at the same offset, with the word
        // before the centre, so an index of -1 wraps to the last word.
        pos = new Vector3(0, stepH);
        pos += new Vector3(0, centerZureY * stepH, 0);
        wi = centerWordIndex - 1;
        if (wi < 0)
        {
            wi += words.Length;
        }

        while (pos.y - stepH < areaHeight / 2)
        {


            string newText;
            if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
            {
                newText = (Commons.jpTextType == CsvUtils.TextTypes.Kanji ? kanjiWords[wi] : furiganaWords[wi]);
                if (CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType) != "already")
                {
                    newText += " " + CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType);
                }

            }
            else
            {
                if (eigoWords.Length != 0)
                {
                    newText = "";
                    switch (Commons.subjectPersonTypes)
                    {
                        case ModelCommons.SubjectPersonTypes._1stPerson:
                            newText = eigoWords[wi]._1stPerson;
                            break;
                        case ModelCommons.SubjectPersonTypes._3rdPersonSingler:
                            newText = eigoWords[wi]._3rdPersonSingler;
                            break;
                        case ModelCommons.SubjectPersonTypes.wordMultiple:
                            newText = eigoWords[wi].wordMultiple;
                            break;
                        default: break;
                    }
                }
                else
                {
                    newText = (Commons.jpTextType == CsvUtils.TextTypes.Kanji ? kanjiWords[wi] : furiganaWords[wi]);
                    if (CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType) != "already")
                    {
                        newText += " " + CsvUtils.ExtractText(parent.additionalText, Commons.jpTextType);
                    }

                }

            }
            wordPartsControllers[index].transform.SetLocalPositionAndRotation(pos, Quaternion.Euler(0f, 0f, 0f));
            wordPartsControllers[index].SetText(newText);
            wordPartsControllers[index].SetWordColor(new Color(1f, 1f, 1f, alpha));
            wordPartsControllers[index].SetPanelColor(otherPanelColor);
            wordPartsControllers[index].SetFontStyle(FontStyle.Normal);
            wordPartsControllers[index].SetActive(true);

            index++;


            wi--;
            if (wi < 0)
            {
                wi += words.Length;
            }

            pos += new Vector3(0, stepH);

            if (alpha > 0.2f)
            {
                alpha -= 0.2f;
            }
        }

        // 不要なパーツを非表示にする
        for (int i = index; i < PANEL_COUNT_MAX; i++)
        {
            // Panels past those used in this frame are hidden, so a shorter area leaves no stale
            // rows.
            wordPartsControllers[i].SetActive(false);
        }
    }

    public void SetParent(UiSvoPartsController parentController)
    {
        parent = parentController;
    }

    public void SetAreaIndex(int index)
    {
        areaIndex = index;
    }

    public void SetTexts(string[] texts = null,V[] verbForms = null,bool isVerbForms = false)
    {
        // テキスト設定
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE" || !isVerbForms)
        {
            // texts must not be null here, since it is copied and transformed; each word is split
            // once into its kanji and reading forms, so layout does not parse the words per row.
            this.words = texts.ToArray();
            this.kanjiWords = texts.Select(s => CsvUtils.ExtractText(s, CsvUtils.TextTypes.Kanji)).ToArray();
            this.furiganaWords = texts.Select(s => CsvUtils.ExtractText(s, CsvUtils.TextTypes.Hiragana)).ToArray();

            // NOTE:
            //  テキストが設定されたら座標はゼロに戻る
            Debug.Log("SetTexts() : ※テキストが設定されたら座標はゼロに戻る.");

            // 単語範囲外にならないよう調整する
            if (centerWordIndex >= texts.Length)
            {
                Debug.Log("UiWordPartsAreaController.SetTexts(texts=" + texts.Length + ") : カレント位置がテキスト数より大きい時はゼロに戻す！");
                // The position is reset only when the current index lies past the end of the new
                // list; otherwise the same index stays in the centre. Assigning 0 raises the
                // change event if the index was not already 0.
                centerWordIndex = 0;
                centerPointY = 0;
                centerZureY = 0;
            }
        }
        else
        {
            // In this branch, words serves for its length, which bounds the wrapping, while rows
            // show eigoWords.
            this.words = verbForms.Select(m=>m._1stPerson.Replace(" ","")).ToArray();
            this.eigoWords = verbForms;
            // NOTE:
            //  テキストが設定されたら座標はゼロに戻る
            Debug.Log("SetTexts() : ※テキストが設定されたら座標はゼロに戻る.");

            // 単語範囲外にならないよう調整する
            if (centerWordIndex >= verbForms.Length)
            {
                Debug.Log("UiWordPartsAreaController.SetTexts(texts=" + verbForms.Length + ") : カレント位置がテキスト数より大きい時はゼロに戻す！");
                centerWordIndex = 0;
                centerPointY = 0;
                centerZureY = 0;
            }
        }

    }

    public void SetObjects(object[] objs)
    {
        this.wordObjects = objs.ToArray();
    }
    public object[] GetObjects()
    {
        return this.wordObjects;
    }

    /// <summary>
    /// カレントポインタから各値を算出する
    /// </summary>
    void CalcFromCenterPointY()
    {
        // nstepH分ズレていて、中心と中心の間が中心なので、何もなしだと、前の中心に合ってしまうのでダミー値を足す
        float dummyf = centerPointY + (centerPointY >= 0 ? 0.5f : -0.5f);
        // Rounds half away from zero: a centerPointY of 2.7 gives dummyf 3.2, index 3 and offset
        // -0.3, and -1.6 gives -2.1, index -2 and offset 0.4.
        int dummyi = (int)(dummyf);
        centerZureY = centerPointY - dummyi;
        // The setter wraps the rounded value, and centerPointY is put back beside the wrapped
        // index, so texts of another length set later keep the same centre word.
        centerWordIndex = (int)(dummyf);
        // With three words, 2.7 ends as index 0 and a centerPointY of -0.3.
        centerPointY = centerWordIndex + centerZureY;
    }

    public void SetPosyAndHeight(float y, float h)
    {
        var rectTransform = gameObject.GetComponent<RectTransform>();

        rectTransform.localPosition = new Vector3(0, y, 0);
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, h);
        // Storing the new height makes the next layout fill the resized area.
        this.areaHeight = h;
    }

    public void SetActiveNextArrow(bool flag)
    {
        nextArrowGameObject.SetActive(flag);
    }

    public void SetActivePrevArrow(bool flag)
    {
        prevArrowGameObject.SetActive(flag);
    }
    public void SetCurrentWordIndex(int index)
    {
        // Jumping straight to a whole word leaves no offset, so the list does not ease toward it;
        // the setter wraps the index into range.
        centerPointY = index;
        CalcFromCenterPointY();
    }

    /// <summary>
    /// 「→」ボタン押下
    /// </summary>
    public void OnNextArrowClick()
    {

        Debug.Log("-------- OnNextArrowClick()");
        onNextClickEvent?.Invoke();
    }
    /// <summary>
    /// 「←」ボタン押下
    /// </summary>
    public void OnPrevArrowClick()
    {
        Debug.Log("-------- OnPrevArrowClick()");
        onPrevClickEvent?.Invoke();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Moving the pointer up by 40 pixels with stepH 80 adds 0.5 to centerPointY, moving toward
        // later words; dragPosY then follows the pointer, so each event adds only its own
        // movement.
        centerPointY -= (dragPosY - eventData.position.y) / stepH;
        dragPosY = eventData.position.y;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("BBBBBBBB OnBeginDrag : pressPosition=" + eventData.pressPosition);

        isDrag = true;

        // Starting from the press point counts any movement made before the drag began.
        dragPosY = eventData.pressPosition.y;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("EEEEEEEE OnEndDrag : position=" + eventData.position +", pressPosition=" + eventData.pressPosition );

        // Applies any movement since the last drag event, then lets Update resume easing toward
        // the nearest word.
        centerPointY -= (dragPosY - eventData.position.y) / stepH;
        isDrag = false;
    }
}
