/*
 * Matching-card button for a pairing quiz: each card shows either a question's text or an image
 * loaded from a file path, and clicking one card of each kind checks whether they belong to the
 * same question. The selection lives in the QuickQuizAppManager singleton (NowText, NowImage,
 * nowquestion), so cards coordinate only through that shared state. A first click highlights the
 * card and records its value. A second click either scores a match, dimming the paired cards in
 * Parent and Parent2 through Seikai, or clears the selection and restores unsolved cards through
 * ResetObj. A dimmed color with alpha 100 marks a solved card, and the tenth match shows the clear
 * panel and stores the time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class ButtonQustion2 : MonoBehaviour
{
    public Question question;
    public bool isImage;
    public Text text;
    public GameObject Parent;
    public GameObject Parent2;
    public Image image;
    /// <summary>
    /// Prepares a card for a round by resetting it to opaque white and interactable, so a card
    /// dimmed earlier is live again. When isImage is true, the text argument is a file path read
    /// from disk; otherwise it is shown as the label.
    /// </summary>
    public void init(string text, bool isImage, Question question)
    {
        this.isImage = isImage;
        this.question = question;
        transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        transform.GetComponent<Button>().interactable = true;
        //If showing an image, load the image.
        if (isImage)
        {
            // LoadImage replaces the 2x2 placeholder size with the decoded image's size, so the
            // sprite rect below covers the whole picture with a centered pivot.
            Texture2D texture = new Texture2D(2, 2);
            byte[] imageBytes = File.ReadAllBytes(text);
            texture.LoadImage(imageBytes);
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            image.sprite = sprite;
        }
        else
        {
            this.text.text = text;
        }
    }
    /// <summary>
    /// The branch depends on this card's kind and on whether a card of each kind is already
    /// selected. For example, clicking a text card sets NowText to its JpText; clicking an image
    /// card of the same question then finds NowImage empty and NowText equal to its JpText, and
    /// scores a match.
    /// </summary>
    public void OnClick()
    {
        if (isImage)
        {
            // An empty NowImage means no image card is selected yet. A non-empty value means a
            // second image was clicked, which clears only NowImage and resets the cards.
            if(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage == "")
            {
                // A selected text card matches if its stored text equals either language of this
                // image's question; text cards store JpText.
                if(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText == question.EnText || SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText == question.JpText)
                {
                    // All three selection fields are cleared first, so the next click starts a
                    // fresh pair.
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = null;
                    // Alpha 100 is the solved marker that ResetObj compares against, so this card
                    // stays dimmed through later resets.
                    transform.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                    transform.GetComponent<Button>().interactable = false;
                    //正解の時により正解の文字ともう１つをフェードアウトさせる。
                    Seikai(question.JpText);
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount += 1;
                    // The check uses == 10, so the panel appears exactly once, on the tenth match.
                    if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount == 10)
                    {
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.CleargameObject2.SetActive(true);
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.ClerTime2.text = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount.ToString();
                        // The key gets the level appended, e.g. SelectLV 2 gives "TIME_KEI_2"; the
                        // time is written whether or not it beats an earlier value.
                        PlayerPrefs.SetInt("TIME_KEI_" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV.ToString(), SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount);
                    }
                }
                else
                {
                    // A different text card is selected, so this is a mismatch: the selection is
                    // cleared and every unsolved card is restored.
                    if(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText != "")
                    {
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = null;
                        ResetObj();
                    }
                    else
                    {
                        // Nothing is selected: the card is highlighted, recorded as the pending
                        // image, and disabled so a second click on it cannot count until a reset.
                        gameObject.GetComponent<Image>().color = new Color32(102, 245, 245, 150);
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = question.ImagePath;
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = question;
                        transform.GetComponent<Button>().interactable = false;
                    }
                }
            }
            else
            {
                SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                ResetObj();
            }
        }
        else
        {
            if(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText == "")
            {
                // A selected image matches when its stored path equals this question's ImagePath.
                if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage == question.ImagePath)
                {
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = null;
                    transform.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                    transform.GetComponent<Button>().interactable = false;
                    //正解の時により正解の文字ともう１つをフェードアウトさせる。
                    Seikai(question.JpText);
                    SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount += 1;
                    if (SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowSeikaiCount == 10)
                    {
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.CleargameObject2.SetActive(true);
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.ClerTime2.text = SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount.ToString();
                        PlayerPrefs.SetInt("TIME_KEI_" + SingletonMonoBehaviour<QuickQuizAppManager>.Instance.SelectLV.ToString(), SingletonMonoBehaviour<QuickQuizAppManager>.Instance.TimeCount);
                    }
                }
                else
                {
                    // A different image is selected, so this is a mismatch and the cards are
                    // reset.
                    if(SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage != "")
                    {
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = null;
                        ResetObj();
                    }
                    else
                    {
                        gameObject.GetComponent<Image>().color = new Color32(102, 245, 245, 150);
                        // JpText is stored because the image branch compares NowText against the
                        // question's texts.
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = question.JpText;
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowImage = "";
                        SingletonMonoBehaviour<QuickQuizAppManager>.Instance.nowquestion = question;
                        transform.GetComponent<Button>().interactable = false;
                    }
                }
            }
            else
            {
                // A second text card was clicked while one was selected: only NowText is cleared
                // and the cards are reset.
                SingletonMonoBehaviour<QuickQuizAppManager>.Instance.NowText = "";
                ResetObj();
            }
        }
       
    }
    /// <summary>
    /// Dims and disables every card in both containers whose question's JpText equals the given
    /// text. This catches the matched text card, its image card, and any other card sharing that
    /// JpText. Each child must carry a ButtonQustion2 with its question set.
    /// </summary>
    public void Seikai(string text)
    {
        //すべての回答選択肢のButtonQustion2のテキストが同じ物を探して
        foreach (Transform card in Parent.transform)
        {
            if(card.GetComponent<ButtonQustion2>().question.JpText == text)
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                card.GetComponent<Button>().interactable = false;
            }
        }
        //２つめの回答選択肢も同じ文字を探して。
        foreach (Transform card in Parent2.transform)
        {
            if (card.GetComponent<ButtonQustion2>().question.JpText == text)
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                card.GetComponent<Button>().interactable = false;
            }
        }



    }
    /// <summary>
    /// Restores to opaque white and interactable every card whose color is not the solved
    /// (255,255,255,100). This removes selection highlights and re-enables cards disabled on
    /// selection, while solved cards stay dimmed.
    /// </summary>
    public void ResetObj()
    {
        foreach (Transform card in Parent.transform)
        {
            //もし色が変わっているなら
            if(card.GetComponent<Image>().color != new Color32(255, 255, 255, 100))
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                card.GetComponent<Button>().interactable = true;
            }
        }
        foreach (Transform card in Parent2.transform)
        {
            //もし色が変わっているなら
            if (card.GetComponent<Image>().color != new Color32(255, 255, 255, 100))
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                card.GetComponent<Button>().interactable = true;
            }
        }

    }
}
