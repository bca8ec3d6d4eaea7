using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ワードパーツコントローラ
/// </summary>
public class UiWordPartsController : MonoBehaviour
{
    [SerializeField]
    [Header("テキスト")]
    Text wordText;

    [SerializeField]
    [Header("表示・非表示を行うGameObject")]
    GameObject partsGameObject;

    [SerializeField]
    [Header("パネルのImage")]
    Image panelImage;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {   
    }

    /// <summary>
    /// テキスト設定
    /// </summary>
    /// <param name="text"></param>
    public void SetText(string text)
    {
        this.wordText.text = text;

        // Texts longer than 25 characters drop from 40 to 30 points to fit the panel.
        if (this.wordText.text.Length > 25)
        {
            SetFontSize(30);
        }
        else
        {
            SetFontSize(40);
        }
    }

    /// <summary>
    /// 文字色設定
    /// </summary>
    /// <param name="c"></param>
    public void SetWordColor(Color c)
    {
        this.wordText.color = c;
    }

    /// <summary>
    /// パネルの色設定
    /// </summary>
    /// <param name="c"></param>
    public void SetPanelColor(Color c)
    {
        this.panelImage.color = c;
    }

    /// <summary>
    /// フォントスタイル設定
    /// </summary>
    /// <param name="fs"></param>
    public void SetFontStyle(FontStyle fs)
    {
        this.wordText.fontStyle = fs;
    }

    /// <summary>
    /// フォントサイズ
    /// </summary>
    /// <param name="size"></param>
    public void SetFontSize(int size)
    {
        this.wordText.fontSize = size;
    }

    /// <summary>
    /// 表示非表示
    /// </summary>
    /// <param name="isActive"></param>
    public void SetActive(bool isActive)
    {
        partsGameObject.SetActive(isActive);
    }


}
