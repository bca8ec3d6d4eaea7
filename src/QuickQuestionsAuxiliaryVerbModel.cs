/*
 * Holds an auxiliary verb's three person forms and its Japanese text.
 */
using UnityEngine;

public class QuickQuestionsAuxiliaryVerbModel : MonoBehaviour
{

    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string JpText;
}
