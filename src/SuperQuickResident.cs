using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Keeps the speech helper running on desktop and quits the app when both mouse buttons are held.
/// </summary>
public class SuperQuickResident : SingletonMonoBehaviour<Resident>
{
    /// <summary>
    /// If you hold the left and right mouse buttons for 1 second, GameMain will be terminated.
    /// </summary>
    private float mouseButtonHoldTime;

    /// <summary> True if termination processing is performed (prevents double execution of termination processing) </summary>
    private bool isExit;

    /// <summary> The object of the program handling the speech synthesis loaded in StreamingAssets </summary>
    private Process _process;

    public string TxtFilePath => Application.streamingAssetsPath + "/SentenceCreatorMemo.txt";

    /// <summary> Whether the external program has been successfully started. </summary>
    private bool isExternProcessStarted;

    private static readonly string FolderPath = Application.streamingAssetsPath + "/Speaker";

    private static readonly string FilePath = FolderPath + "/SentenceSpeaker.exe";

    public static readonly string PdfFilePath = Application.streamingAssetsPath + "/c.pdf";

    protected override void Awake()
    {
        isExternProcessStarted = false;
        // The external speech program is only started off Android.
        if (Application.platform != RuntimePlatform.Android)
        {
            StartCoroutine(ExternProgramStart());

        }
    }


    void Start()
    {
       
    }


    void Update()
    {
        if (isExit) return;

        if (Input.GetMouseButton(0) && Input.GetMouseButton(1))
        {
            mouseButtonHoldTime += Time.deltaTime;
            // Letting go sets mouseButtonHoldTime back to 0, so only one unbroken hold reaches the
            // 1 second limit.
            if (mouseButtonHoldTime >= 1)
            {
                isExit = true;
                Application.Quit();
            }

        }
        else
        {
            mouseButtonHoldTime = 0f;
        }
    }
    void OnDestroy()
    {
        if (_process != null && !_process.HasExited)
        {
            // A hidden process has no main window to close, so it is ended.
            if (!_process.CloseMainWindow()) _process.Kill();
            _process.Dispose();
            _process = null;
        }
        _process?.Dispose();
    }

    /// <summary>
    /// Starts the program that processes the reading function, which is done in the background during conversation. It takes 0.2 seconds to activate the reading function when starting it manually, but by running it in the background, it can be activated immediately from the middle of the conversation. can.
    /// </summary>
    private IEnumerator ExternProgramStart()
    {
        // Starting is delayed half a second after Awake.
        yield return new WaitForSeconds(0.5f);

        string FixedFilePath = "";
        // Forward slashes are turned into backslashes for the Windows process path.
        for (int i = 0; i < FilePath.Length; ++i)
        {
            FixedFilePath += (FilePath[i] == '/' ? '\\' : FilePath[i]);
        }

        bool existFlag = System.IO.File.Exists(FilePath);
        Debug.Log("ExternProcessStart() : FilePath=" + FixedFilePath + " ... Exist=" + existFlag);

        if (existFlag)
        {
            _process = new Process();
            try
            {
                // Start the process without displaying the GUI.
                _process.StartInfo = new ProcessStartInfo()
                {
                    FileName = FixedFilePath,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                _process.Start();

            }
            catch (System.Exception e)
            {
                _process = null;
                Debug.LogError("プロセス起動に失敗 : " + e.Message);
            }
        }
        else
        {
            _process = null;
        }

        // Set even when the file is missing or the start fails, so this flag marks that the
        // attempt finished.
        isExternProcessStarted = true;
        yield break;
    }
}
