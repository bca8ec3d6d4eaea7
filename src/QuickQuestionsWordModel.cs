/*
 * Data component for one word: its word type, English forms, and Japanese text.
 */
using UnityEngine;

public class QuickQuestionsWordModel : MonoBehaviour
{
    public Common.WORDTIPY wordType;

    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string EnText;

    public string Jptext;
    public string JPTextCsv;
}
