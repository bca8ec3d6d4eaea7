/*
 * Holds one word: its kind from Common.WORDTIPY, person forms, and English and Japanese text.
 */
using UnityEngine;

public class SuperQuickWordModel : MonoBehaviour
{
    public Common.WORDTIPY wordType;
    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string EnText;
    public string Jptext;
    public string JPTextCsv;

}
