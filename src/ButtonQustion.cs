/*
 * Runs a card-matching game between Japanese and English cards. OnClick stores the current pick in
 * the shared QuickQuizAppManager fields NowJp, NowEn and nowquestion. A click on the other
 * language then either matches against this card's question, dimming the pair through Seikai, or
 * clears both picks and restores the board through ResetObj. Dimmed cards count as solved, and
 * when nowSeikaiCount reaches 10 the clear panel opens and the time is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonQustion : MonoBehaviour
{
    public Question question;
    public bool isJp;
    public Text text;
    /// <summary>
    /// Container whose direct children Seikai and ResetObj all scan; each child needs
    /// ButtonQustion, Image and Button components.
    /// </summary>
    public GameObject Parent;

    /// <summary>
    /// Returns a card to white, fully opaque and clickable, whatever a previous round left. A
    /// 17-character Japanese label gets font size 40, while an English label of any length gets 50.
    /// </summary>
    public void init(string text, bool jp, Question question)
    {
        if (jp && text.Length > 16)
        {
            this.text.fontSize = 40;
        }
        else
        {
            this.text.fontSize = 50;
        }
        this.text.text = text;
        this.isJp = jp;
        this.question = question;
        this.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        this.transform.GetComponent<Button>().interactable = true;
        
    }

    public void OnClick()
    {
        if (isJp)
        {
            if (QuickQuizAppManager.Instance.NowJp == "") //日本語選択されていません
            {
                // The English card stored its own label in NowEn, so a pair is found only when
                // that label equals this question's EnText exactly.
                if (QuickQuizAppManager.Instance.NowEn == question.EnText) // QuickQuizAppManager.Instance.NowEnと一緒
                {
                    QuickQuizAppManager.Instance.NowEn = "";
                    QuickQuizAppManager.Instance.NowJp = "";
                    QuickQuizAppManager.Instance.nowquestion = null;
                    // Alpha 100 marks a card as solved; ResetObj skips cards at exactly this
                    // colour.
                    transform.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                    transform.GetComponent<Button>().interactable = false;

                    // 正解一緒の奴光らす非アクティブ化
                    Seikai(question.EnText);
                    QuickQuizAppManager.Instance.nowSeikaiCount += 1;

                    // Equality opens the panel once, at the tenth match. The key joins the level,
                    // so SelectLV 3 writes TimeCount under TIME3, replacing any earlier value.
                    if (QuickQuizAppManager.Instance.nowSeikaiCount == 10)
                    {
                        QuickQuizAppManager.Instance.CleargameObject.SetActive(true);
                        QuickQuizAppManager.Instance.ClerTime.text = QuickQuizAppManager.Instance.TimeCount.ToString();
                        PlayerPrefs.SetInt("TIME" + QuickQuizAppManager.Instance.SelectLV.ToString(), QuickQuizAppManager.Instance.TimeCount);
                    }

                }
                else
                {
                    // A different English card is held, so this is a miss: both picks are cleared
                    // and every unsolved card, the red one included, is restored.
                    if (QuickQuizAppManager.Instance.NowEn != "") //英語選択されています
                    {
                        QuickQuizAppManager.Instance.NowEn = "";
                        QuickQuizAppManager.Instance.NowJp = "";
                        QuickQuizAppManager.Instance.nowquestion = null;
                        ResetObj();
                    }
                    else
                    {
                        // Nothing is picked yet, so this card becomes the Japanese pick and is
                        // disabled so it cannot be clicked again.
                        this.gameObject.GetComponent<Image>().color = new Color32(255, 65, 65, 255);
                        QuickQuizAppManager.Instance.NowEn = "";
                        QuickQuizAppManager.Instance.NowJp = this.text.text;
                        QuickQuizAppManager.Instance.nowquestion = question;
                        transform.GetComponent<Button>().interactable = false;
                        
                    }

                }
            }
            else
            {
                // A Japanese card is already picked, so this click cancels it rather than
                // swapping; the clicked card is not selected.
                QuickQuizAppManager.Instance.NowJp = ""; //解除
                ResetObj();
            }


        }
        else
        {
            if (QuickQuizAppManager.Instance.NowEn == "") //英語選択されてません
            {
                if (QuickQuizAppManager.Instance.NowJp == question.JpText) // QuickQuizAppManager.Instance.NowJpと一緒
                {
                    QuickQuizAppManager.Instance.NowEn = "";
                    QuickQuizAppManager.Instance.NowJp = "";
                    QuickQuizAppManager.Instance.nowquestion = null;
                    transform.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                    transform.GetComponent<Button>().interactable = false;


                    // 正解一緒の奴光らす非アクティブ化
                    Seikai(question.JpText);
                    QuickQuizAppManager.Instance.nowSeikaiCount += 1;

                    if (QuickQuizAppManager.Instance.nowSeikaiCount == 10)
                    {
                        QuickQuizAppManager.Instance.CleargameObject.SetActive(true);
                        QuickQuizAppManager.Instance.ClerTime.text = QuickQuizAppManager.Instance.TimeCount.ToString();
                        PlayerPrefs.SetInt("TIME" + QuickQuizAppManager.Instance.SelectLV.ToString(), QuickQuizAppManager.Instance.TimeCount);
                    }

                }
                else
                {
                    if (QuickQuizAppManager.Instance.NowJp != "") //日本語選択されています
                    {
                        QuickQuizAppManager.Instance.NowEn = "";
                        QuickQuizAppManager.Instance.NowJp = "";
                        QuickQuizAppManager.Instance.nowquestion = null;
                        ResetObj();
                    }
                    else
                    {
                        this.gameObject.GetComponent<Image>().color = new Color32(255, 65, 65, 255);
                        QuickQuizAppManager.Instance.NowEn = this.text.text;
                        QuickQuizAppManager.Instance.NowJp = "";
                        QuickQuizAppManager.Instance.nowquestion = question;
                        transform.GetComponent<Button>().interactable = false;
                        
                    }

                }

            }
            else
            {
                QuickQuizAppManager.Instance.NowEn = "";
                ResetObj();

            }

        }
    }

    /// <summary>
    /// Dims every card under Parent whose label equals text, so any other card with the same label
    /// is dimmed too.
    /// </summary>
    public void Seikai(string text)
    {
        foreach (Transform card in Parent.transform)
        {
            if (card.GetComponent<ButtonQustion>().text.text == text)
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
                card.GetComponent<Button>().interactable = false;
            }
        }
    }

    /// <summary>
    /// Red picks turn white and clickable again, while solved cards keep their dimmed state.
    /// </summary>
    public void ResetObj()
    {
        foreach (Transform card in Parent.transform)
        {
            if (card.GetComponent<Image>().color != new Color32(255, 255, 255, 100))
            {
                card.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                card.GetComponent<Button>().interactable = true;
            }

        }
    }
}
