using UnityEngine;

/// <summary>
/// SubjectType is true only when the CSV column was "3".
/// </summary>
public class SuperQuickSubjectModel : MonoBehaviour
{
    public int ID;
    public string EnText;
    public string JpText;
    public Common.SUBJECTTYPE PersonalType;
    /// <summary>
    /// FALSE all ,true group
    /// </summary>
    public bool SubjectType;
    public string SerchWord;

}
