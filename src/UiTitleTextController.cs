/*
 * Shows the current sentence pattern as a title label and passes clicks to one optional callback.
 * SetSentencePattern records the pattern in currentPattern and writes its label. Start resets the
 * pattern to SVO, replacing any pattern set before the first frame. Clicks reach
 * TitleTextClickAction only through OnTitleTextClick; OnPointerClick takes no action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// SVOタイトル
/// </summary>
public class UiTitleTextController : MonoBehaviour, IPointerClickHandler {


    [SerializeField]
    [Header("テキスト")]
    Text titleText;


    public ModelCommons.SentencePatterns currentPattern { get; private set; } = ModelCommons.SentencePatterns.SVO;

    // タイトルテキストクリックイベント
    public Action TitleTextClickAction;

    // Start is called before the first frame update
    void Start()
    {
        SetSentencePattern(ModelCommons.SentencePatterns.SVO);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 文章パターン設定
    /// </summary>
    /// <param name="sentencePattern"></param>
    public void SetSentencePattern(ModelCommons.SentencePatterns sentencePattern)
    {

        currentPattern = sentencePattern;

        switch (sentencePattern)
        {
            case ModelCommons.SentencePatterns.SVO:
                titleText.text = "SVO";
                break;

            case ModelCommons.SentencePatterns.SVC:
                titleText.text = "SVC";
                break;

            case ModelCommons.SentencePatterns.SVP:
                titleText.text = "SV + Phrase";
                break;

            // Any pattern other than the three listed is labelled (ALL).
            default:
                titleText.text = "(ALL)";
                break;
        }


    }

    // Pointer関連----------------------------------------------

    // クリック
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    /// <summary>
    /// タイトルテキストクリック
    /// </summary>
    public void OnTitleTextClick()
    {
        // Does nothing when no callback is set.
        TitleTextClickAction?.Invoke();
    }

}
