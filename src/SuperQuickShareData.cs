/// <summary>
/// Data used for reception 
/// </summary>
public class SuperQuickShareData
{

    /// <summary>
    /// Data passed to the speech program through shared memory.
    /// </summary>
    public int updateCount;
    /// <summary>
    /// Speech recognition selection language ID
    /// 0:English,1:Chinese,2:Filipino,3:French,4:Italian,5:Korean,6:Portuguese,7:Spanish,8:Thai,9:Vietnamese
    /// </summary>
    public int languageIdNum;
    /// <summary>
    /// Speech Rate
    /// </summary>
    public int rate;
    /// <summary>
    /// Text to be read aloud
    /// </summary>
    public string speechText;


}
