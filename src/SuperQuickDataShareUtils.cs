/*
 * Serializes a ShareData object as XML into a named shared-memory map so another process can open
 * it by name. The map lives until the next save or until Exit runs on destroy.
 */
using System.IO.MemoryMappedFiles;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class SuperQuickDataShareUtils : SingletonMonoBehaviour<DataShareUtils>
{
    private const long ALLOC_SIZE = 16384;
    private const string mapName = "ShareData";
    private MemoryMappedFile mmfile;

    private static int counter;

    protected override void Awake()
    {
        base.Awake();
        Initialize();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDestroy()
    {
        Exit();
    }

    public void Initialize()
    {
    }

    public void Exit()
    {
        if (mmfile != null)
        {
            mmfile.Dispose();
            mmfile = null;
        }
    }

    public void SaveShareData(ShareData data)
    {
        var xmlSerial = new XmlSerializer(typeof(ShareData));
        mmfile?.Dispose();
        // Each save disposes the previous map and creates a new 16384-byte one. A view of that
        // size cannot hold XML longer than ALLOC_SIZE.
        mmfile = MemoryMappedFile.CreateNew(mapName, ALLOC_SIZE);
        using (var stream = mmfile.CreateViewStream())
        {
            xmlSerial.Serialize(stream, data);
        }
    }

    /// <summary>
    /// Returns the current value and then increments it, so successive reads give 0, 1, 2 and so
    /// on.
    /// </summary>
    public static int Counter { get { return counter++; } }
}
