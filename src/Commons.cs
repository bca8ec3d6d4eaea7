/// <summary>
/// Holds mutable static settings shared by other classes: CSV group names, the Japanese text type,
/// the current category and subject person type, and whether click sounds play.
/// </summary>
public class Commons
{
    public enum ObjectTypes { None, Place, Food };

    public static readonly string CsvSubjectsGroupName = "Csv_Subjects";
    public static readonly string CsvVerbsGroupName = "Csv_Verbs";
    public static readonly string CsvObjectsGroupName = "Csv_Objects";

    public static SentenceCreatorUtils.CsvUtils.TextTypes jpTextType = SentenceCreatorUtils.CsvUtils.TextTypes.Hiragana;

    public static ModelCommons.Categories currentCategory = ModelCommons.Categories.C1;
    public static ModelCommons.SubjectPersonTypes subjectPersonTypes = ModelCommons.SubjectPersonTypes._1stPerson;

    public static bool isEnableClickSound = true;

}
