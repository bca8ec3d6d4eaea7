/*
 * Component holding one row of the 15-column adjective CSV: English forms plus Japanese text,
 * reading and example phrases, filled by QuickQuestionsFileUtils.ReadAdjectiveCsvFile.
 */
using UnityEngine;

public class QuickQuestionsAdjectivModel : MonoBehaviour
{
    public string genkei;
    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string past_3rdPersonSingler;
    public string past_wordMultiple;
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
