
/// <summary>
/// Holds one quiz row: its English text, its Japanese text and, for picture rounds, an image path.
/// </summary>
public class Question
{
        public string EnText;
        public string JpText;
        
        public string ImagePath;
}
