/*
 * One subject row from ReadSubjectCsvFile, including its person category and search word.
 */
using UnityEngine;

public class QuickQuestionsSubjectModel : MonoBehaviour
{
    public int ID;
    public string EnText;
    public string JpText;
    public Common.SUBJECTTYPE PersonalType;
    public bool SubjectType;
    public string SerchWord;
}
