/// <summary>
/// 主語の人称ごとの動詞
/// </summary>
public class V
{
    /// <summary>
    /// The property names mirror the members of ModelCommons.SubjectPersonTypes other than None.
    /// </summary>
    public string _1stPerson { get; set; }
    public string _3rdPersonSingler { get; set; }
    public string wordMultiple { get; set; }
}
