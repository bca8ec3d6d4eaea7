using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the sentence in the shown direction: under "JAPANESE" the field holds English, otherwise
/// Japanese.
/// </summary>
public class UiSentenceAreaController : MonoBehaviour
{
    //テキスト
    [SerializeField, Header("テキスト")] Text sentence;

    //テキスト入力フィールド
    [SerializeField, Header("テキスト入力フィールド")] InputField sentenceInpufField;

    /// <summary>
    /// 現在のカーソルイン位置
    /// </summary>
    int NowPosition;

    public Action PencilClickAction { get; set; }
    public Action ClipClickAction { get; set; }


    /// <summary>
    /// 現在の段落
    /// </summary>
    public string textE { get; private set; }
    /// <summary>
    /// 現在の段落
    /// </summary>
    public string textJ { get; private set; }


    // Start is called before the first frame update
    void Start()
    {
        sentence.text = "";
        textE = "";
        textJ = "";
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 文章を変更する。
    /// </summary>
    public void SetSentenceText(string textEn, string textJp)
    {
        // Both languages are kept whichever one is shown, so the speakable getters work in either
        // direction.
        textE = textEn;
        textJ = textJp;
        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            sentenceInpufField.text = textEn;
        }
        else
        {
            sentenceInpufField.text = textJp;
        }
    }

    public string GetSentenceTextEn()
    {
        return textE;
    }
    public string GetSentenceTextSpeakableEn()
    {
        return SentenceCreatorUtils.CsvUtils.GetTextWithoutTag(textE);
    }
    public string GetSentenceTextJp()
    {
        return textJ;
    }
    public string GetSentenceTextSpeakableJp()
    {
        return SentenceCreatorUtils.CsvUtils.GetTextWithoutBracket(textJ);
    }
    public string GetInpuText()
    {
        return sentenceInpufField.text;
    }

    /// <summary>
    /// Hides or shows the whole input field GameObject, not just its interactivity.
    /// </summary>
    public void ChangeActiv(bool isActiv)
    {
        sentenceInpufField.gameObject.SetActive(isActiv);
    }

    /// <summary>
    /// 貼り付け
    /// </summary>
    /// <param name="text"></param>
    public void Paste(string text)
    {
        StartCoroutine(PasteTextCoroutine(text));
    }

    /// <summary>
    /// Set by OnEndEditFunc. Before any edit both are 0, so a paste goes in front of the existing
    /// text; a selection longer than the current text is cut to its end.
    /// </summary>
    int anchorPos = 0, focusPos = 0;

    /// <summary>
    /// 入力が終わった
    /// </summary>
    public void OnEndEditFunc()
    {
        anchorPos = sentenceInpufField.selectionAnchorPosition;
        focusPos = sentenceInpufField.selectionFocusPosition;
    }

    /// <summary>
    /// クリップボードから貼り付け
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    private IEnumerator PasteTextCoroutine(string s)
    {
        sentenceInpufField.Select();
        yield return null;

        string t = sentenceInpufField.text;
        string t0 = t.Substring(0, Math.Min(Math.Min(anchorPos, focusPos), t.Length)).Trim();
        string t1 = t.Substring(Math.Min(Math.Max(anchorPos, focusPos), t.Length)).Trim();
        // In the "JAPANESE" direction the field holds English, so the sentence end mark is '.';
        // otherwise it is '。'.
        char c = PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE" ? '.' : '。';
        string cs = PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE" ? "." : "。";

        if (t1.Length == 0 && t0.Length > 0 && t0[t0.Length - 1] == c)
        {
            t0 = t0.TrimEnd(c).Trim();
            t1 = cs;
        }
        var sp1 = t0.Length > 0 ? " " : "";
        var sp2 = ((t1.Length == 0 || (t1.Length == 1 && t1[0] == c)) ? "" : " ");
        Debug.Log($"start={anchorPos}, end={focusPos}, t='{t}', t0='{t0}', t1='{t1}'");

        // Japanese is joined with no spaces; sp1 and sp2 are used only for English.
        sentenceInpufField.text = PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE"? t0 + sp1 + s + sp2 + t1 : t0 + s + t1;

        sentenceInpufField.selectionAnchorPosition = sentenceInpufField.text.Length;
        sentenceInpufField.selectionFocusPosition = sentenceInpufField.text.Length;
    }

    /// <summary>
    /// 鉛筆ボタンクリック
    /// </summary>
    public void OnPencilClickFunc()
    {
        PencilClickAction?.Invoke();
    }

    /// <summary>
    /// クリップボタンクリック
    /// </summary>
    public void OnClipClickFunc()
    {
        ClipClickAction?.Invoke();
    }
}
