using UnityEngine;
using System.IO.MemoryMappedFiles;
using System.Xml.Serialization;

public class ShareData
{
    public int updateCount;
    public int languageIdNum;
    public int rate;
    
    public string speechText;
}

/// <summary>
/// Writes ShareData as XML into a named shared memory map so another process can read the speech
/// settings.
/// </summary>
public class DataShareUtils : SingletonMonoBehaviour<DataShareUtils>
{
    /// <summary>
    /// The serialized XML must fit in 16 KB; the map cannot grow.
    /// </summary>
    const long ALLOC_SIZE = 16 * 1024;
    const string mapName = "ShareData";
    private MemoryMappedFile mmfile;
    static int counter;

    protected override void Awake()
    {
        base.Awake();
        Initialize();
    }

    // Use this for initialization
    void Start()
    {    
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        Exit();
    }

    public void Initialize()
    {

    }

    public void Exit()
    {
        if(mmfile != null)
        {
            mmfile.Dispose();
            mmfile = null;
        }    
    }

    public void SaveShareData(ShareData data)
    {
        XmlSerializer xs = new XmlSerializer(typeof(ShareData));
        // Each save disposes the old map and creates a new one; while a reader still holds the
        // old map open, the name still exists and that map is opened and written again.
        mmfile?.Dispose();
        mmfile = MemoryMappedFile.CreateOrOpen(mapName, ALLOC_SIZE);

        using (MemoryMappedViewStream stream = mmfile.CreateViewStream())
        {
            xs.Serialize(stream, data);
        }


    }

    /// <summary>
    /// Returns the current value, then increments it, so the first read gives 0.
    /// </summary>
    public static int Counter => counter++;

}
