/*
 * Persistent singleton that, on platforms other than Android and iOS, launches a bundled speech
 * executable from StreamingAssets half a second after Awake. It asks that process's window to
 * close when this object is destroyed. Each frame it also quits the application once both mouse
 * buttons have been held together for one second. The process handle links the launch coroutine
 * and OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
//
// 起動中常駐プロセス
//
public class Resident : SingletonMonoBehaviour<Resident>
{
    /// <summary>
    /// Static readonly, so the paths are computed once, when the class is first used.
    /// </summary>
    private static readonly string FolderPath = Application.streamingAssetsPath + $"/Speaker";
    private static readonly string FilePath = FolderPath + $"/SentenceSpeaker.exe";

    public static readonly string PdfFilePath = Application.streamingAssetsPath + "/c.pdf";

    /// <summary>
    /// Seconds of continuous both-button holding; any frame without both buttons resets it to zero.
    /// </summary>
    private float mouseButtonHoldTime = 0f;
    private bool isExit = false;

    private System.Diagnostics.Process _process;
    private bool isExternProcessStarted = false;

    public string TxtFilePath
    {
        get
        {
            return Application.streamingAssetsPath + $"/SentenceCreatorMemo.txt";
        }
    }

    /// <summary>
    /// The launch runs as a coroutine so its delay does not block Awake.
    /// </summary>
    protected override void Awake()
    {
        isExternProcessStarted = false;

        // プラットフォームが Android, iOS 以外ならば Text to Speech (.exe) を起動
        if (
            Application.platform != RuntimePlatform.Android
            && Application.platform != RuntimePlatform.IPhonePlayer
        )
        {
            StartCoroutine(ExternProgramStart());
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isExit) return;

        // マウスの左右ボタンを同時に1秒以上押すとアプリを終了する
        if (Input.GetMouseButton(0) && Input.GetMouseButton(1))
        {
            mouseButtonHoldTime += Time.deltaTime;
            // At 0.016 s per frame, 63 frames of holding give 1.008 s and pass the threshold.
            if (mouseButtonHoldTime >= 1f)
            {
                // Set before Quit so later frames return early while the application shuts down.
                isExit = true;

                // 終了する
                Application.Quit();
            }
        }
        else
        {
            mouseButtonHoldTime = 0f;
        }
    }

    /// <summary>
    /// アプリケーションが終了した時に呼ばれる処理
    /// </summary>
    void OnDestroy()
    {
        // CloseMainWindow only asks the window to close; it neither waits for the exit nor forces
        // it.
        if (_process != null && _process.HasExited == false)
        {
            _process.CloseMainWindow();
            _process.Dispose();
            _process = null;
        }
        _process?.Dispose();
    }
    //
    // 目的: 
    //     .exeを起動
    //
    IEnumerator ExternProgramStart()
    {
        // WaitForSeconds uses scaled game time, so the delay stretches if timeScale is lowered.
        yield return new WaitForSeconds(0.5f);

        string fullPath = "";

        // Windowsのパス表現に書き換える
        for (int i = 0; i < FilePath.Length; i++)
        {
            // Swaps every '/' for '\', so C:/App/Speaker/x.exe becomes C:\App\Speaker\x.exe.
            // File.Exists below still checks the original form.
            fullPath += ((FilePath[i] == '/') ? '\\' : FilePath[i]).ToString();
        }
        bool exist = File.Exists(FilePath);
        UnityEngine.Debug.Log($"ExternProcessStart() : FilePath={fullPath} ... Exist={exist}");

        if (exist)
        {
            _process = new System.Diagnostics.Process();
            try
            {
                _process.StartInfo = new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = fullPath,
                    WindowStyle = ProcessWindowStyle.Minimized,
                };
                // Start throws if the file cannot be run; the catch clears _process so OnDestroy
                // has nothing to close.
                _process.Start();
            }
            catch (Exception e)
            {
                _process = null;
                UnityEngine.Debug.LogError("プロセス起動に失敗 : " + e.Message);
            }
        }
        else
        {
            _process = null;
        }
        // Set whether or not the launch succeeded, so it marks that the attempt finished, not that
        // a process is running.
        isExternProcessStarted = true;
    }
}
