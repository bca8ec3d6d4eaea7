/*
 * Data component for one verb: six English forms, Japanese text, type and furigana, and two
 * Japanese and English phrase pairs.
 */
using UnityEngine;

public class QuickQuestionsVerbModel : MonoBehaviour
{
    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string past;
    public string ProgressiveForm;
    public string PastParticiple;

    public string JpText;
    public string JpType;
    public string JpFurigana;

 
    public string Phrase1_Jp;
    public string Phrase2_Jp;


    public string Phrase1_En;
    public string Phrase2_En;


}
