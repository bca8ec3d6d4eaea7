/*
 * One interrogative row: English text, an isDoing flag and Japanese text.
 */
using UnityEngine;

public class QuickQuestionsInterrogativeModel : MonoBehaviour
{
    public string EnText;
    public bool isDoing;
    public string JpText;

}
