/*
 * Wraps one word panel's text, background image and visibility so the area controller can restyle
 * its pooled panels every frame; visibility is toggled on partsGameObject as assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickQuestionsUiWordPartsController : MonoBehaviour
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

    public void SetText(string text)
    {
        wordText.text = text;
    }

    public void SetWordColor(Color c)
    {
        wordText.color = c;
    }

    public void SetPanelColor(Color c)
    {
        panelImage.color = c;
    }

    public void SetFontStyle(FontStyle fs)
    {
        wordText.fontStyle = fs;
    }

    public void SetFontSize(int size)
    {
        wordText.fontSize = size;
    }

    public void SetActive(bool isActive)
    {
        partsGameObject.SetActive(isActive);
    }
}
