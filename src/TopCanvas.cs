/*
 * Prepares the quiz menu. On start it shows a loading panel and picks the Stg or Prod tables from
 * the login record saved in PlayerPrefs. Under Stg it hides levels L2 to L6. When any table is
 * missing from app storage, it copies the pictures and then the tables out of StreamingAssets, one
 * file at a time. The menu handlers write the level, language flag and time limit into the shared
 * QuickQuizAppManager instance, then open a game canvas, so the time toggles are read at the
 * moment a level is picked.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TopCanvas : MonoBehaviour
{
    public Toggle sec30;
    public Toggle sec45;
    public Toggle sec60;
    public Toggle nolimit;
    public GameObject MainCanvas;
    public GameObject MainCanvas2;

    /// <summary>
    /// Two panels that OnClickSwich shows in turn.
    /// </summary>
    public GameObject Object;
    public GameObject Object2;

    [SerializeField]
    Slider settingSpeakSpeedSlider;
    [SerializeField]
    GameObject Setting;


    [SerializeField]
    GameObject L1;
    [SerializeField]
    GameObject L2;
    [SerializeField]
    GameObject L3;
    [SerializeField]
    GameObject L4;
    [SerializeField]
    GameObject L5;
    [SerializeField]
    GameObject L6;

    [SerializeField]
    GameObject Load;

    [SerializeField]
    Text Loadtext;

    /// <summary>
    /// Start can yield in Unity, so the loading panel stays up until any copying below has
    /// finished.
    /// </summary>
    IEnumerator Start()
    {
        Load.SetActive(true);

        // With no saved login the default "{}" is parsed, and that exact string also selects the
        // Stg tables below.
        var loginDataJson = PlayerPrefs.GetString("LOGINDATA", "{}");
        var loginData = JsonUtility.FromJson<LoginData>(loginDataJson);

        string tableFolder;
        // Stg is used when nothing was saved or APP_4 is 0; any other APP_4 value selects Prod.
        if (loginDataJson == "{}" || loginData.APP_4 == 0) { tableFolder = "Stg"; }
        else { tableFolder = "Prod"; }

        // Under Stg only level L1 stays visible, while Prod shows all six level objects.
        if (tableFolder == "Stg")
        {
            L2.SetActive(false);
            L3.SetActive(false);
            L4.SetActive(false);
            L5.SetActive(false);
            L6.SetActive(false);
        }
        else
        {
            L2.SetActive(true);
            L3.SetActive(true);
            L4.SetActive(true);
            L5.SetActive(true);
            L6.SetActive(true);
        }

        var streamingAssetsPath = Application.streamingAssetsPath;
        // Path.Combine keeps the embedded slashes, so the source ends in Datas/Csv/QuickQuiz/Stg
        // or .../Prod. The target uses the same folder name, so each table set is checked and
        // copied separately.
        string csvPath = Path.Combine(streamingAssetsPath, "Datas", "Csv/QuickQuiz/" + tableFolder);
        string imagePath = Path.Combine(streamingAssetsPath, "Datas", "Images");
        // Every table being in app storage is the first-run marker; if they all exist, no table or
        // picture is copied again, even when a newer build ships changed files.
        if (!Array.TrueForAll(CsvName, name => File.Exists(SuperQuickFileUtils.GetInternalStrageDirectory() + "/StreamingAssets/Datas/Csv/QuickQuiz/" + tableFolder + "/" + name + ".csv")))
        {
            SuperQuickFileUtils.CheckFile2();

            // The pictures are copied before the tables, so a copy cut short leaves a table missing
            // and runs again on the next start; both complete before the loading panel is hidden,
            // because each yield waits for its whole coroutine.
            yield return LoadImageFiles(imagePath, Images, "StreamingAssets/Datas/Images");
            yield return LoadTextFiles(csvPath, CsvName, "StreamingAssets/Datas/Csv/QuickQuiz/" + tableFolder);
        }
        // Reached when nothing needed copying and after a copy. A failed request or a failed local
        // copy ends only that file's AssetLoader, so the panel still closes.
        Load.SetActive(false);
    }

    /// <summary>
    /// Each name in fileNames gets ".csv" appended, and files are fetched one at a time in list
    /// order.
    /// </summary>
    public IEnumerator LoadTextFiles(string fullpathName,string[] fileNames, string copyFolder)
    {
        foreach (var fileName in fileNames)
        {
            var findFile = fullpathName + "/" + fileName + ".csv";
            yield return StartCoroutine(AssetLoader(findFile, copyFolder));
        }
    }
    /// <summary>
    /// Unlike LoadTextFiles, names are used as given, extension included. The label is written
    /// before each copy, so with N names it shows 0/N first and (N-1)/N for the last file.
    /// </summary>
    public IEnumerator LoadImageFiles(string fullpathName, string[] fileNames, string copyFolder)
    {
        int count = 0;
        foreach (var fileName in fileNames)
        {
            var findFile = fullpathName + "/" + fileName;
            Loadtext.text = count.ToString() + "/" + fileNames.Length.ToString();
            yield return StartCoroutine(AssetLoader(findFile, copyFolder));
            count += 1;
        }
    }

    /// <summary>
    /// Copies one file into app storage under copyFolder, named after the last segment of findFile.
    /// An existing target is never overwritten. It is static and uses no TopCanvas state; callers
    /// run it through their own StartCoroutine.
    /// </summary>
    static IEnumerator AssetLoader(string findFile, string copyFolder)
    {
        var data = new byte[] { };

        bool isNetworkPath;

        // 検索ファイルの判定
        isNetworkPath = findFile.Contains("://");

        // UnityWebRequest
        string[] pathParts = findFile.Split('/');
        // For "a/b/fukushi.csv" and copyFolder "X" the target is the storage directory +
        // "/X/fukushi.csv".
        var toPath = SuperQuickFileUtils.GetInternalStrageDirectory() + "/" + copyFolder + "/" + pathParts[pathParts.Length - 1];
        // A path containing "://" is fetched with UnityWebRequest, as Unity requires when
        // streaming-asset paths are given as URLs; any other path is read directly with File.
        if (isNetworkPath)
        {
            using UnityWebRequest request = UnityWebRequest.Get(findFile);
            yield return request.SendWebRequest();
            // On a failed request the error is logged and only this file is skipped; the caller
            // goes on to the next name.
            if (request.result == UnityWebRequest.Result.Success)
            {
                // The existence check comes after the download, so an existing file still costs a
                // request but is left unchanged.
                if (!File.Exists(toPath))
                {
                    data = request.downloadHandler.data;
                    File.WriteAllBytes(toPath, data);
                }
            }
            else
            {
                Debug.LogError("ERROR");
                yield break;
            }
        }
        else // ローカルファイル
        {

            // Any exception while reading the source or writing the target skips this file without
            // logging, such as a missing file or target directory.
            try
            {
                if (!File.Exists(toPath))
                {
                    data = File.ReadAllBytes(findFile);
                    File.WriteAllBytes(toPath, data);
                }
            }
            catch (Exception)
            {
                yield break;
            }


        }
    }

    public void BackTOP()
    {
        SceneManager.LoadScene("TOP");
    }

    /// <summary>
    /// The language buttons come in pairs per level: odd SelectLV values set isJapanese true and
    /// even ones false. Each records the time limit through SetTime before opening MainCanvas2.
    /// </summary>
    public void OnClickJp()
    {
        QuickQuizAppManager.Instance.SelectLV = 1;
        QuickQuizAppManager.Instance.isJapanese = true;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    public void OnClickEn()
    {
        QuickQuizAppManager.Instance.SelectLV = 2;
        QuickQuizAppManager.Instance.isJapanese = false;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    public void OnClickJp2()
    {
        QuickQuizAppManager.Instance.SelectLV = 3;
        QuickQuizAppManager.Instance.isJapanese = true;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    public void OnClickEn2()
    {
        QuickQuizAppManager.Instance.SelectLV = 4;
        QuickQuizAppManager.Instance.isJapanese = false;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    public void OnClickJp3()
    {
        QuickQuizAppManager.Instance.SelectLV = 5;
        QuickQuizAppManager.Instance.isJapanese = true;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    public void OnClickEn3()
    {
        QuickQuizAppManager.Instance.SelectLV = 6;
        QuickQuizAppManager.Instance.isJapanese = false;
        SetTime();
        MainCanvas2.SetActive(true);
    }

    /// <summary>
    /// These six set only SelectLV, leaving isJapanese as it was, and open MainCanvas instead of
    /// MainCanvas2.
    /// </summary>
    public void OnClickLevel1()
    {
        QuickQuizAppManager.Instance.SelectLV = 1;
        SetTime();
        MainCanvas.SetActive(true);
    }

    public void OnClickLevel2()
    {
        QuickQuizAppManager.Instance.SelectLV = 2;
        SetTime();
        MainCanvas.SetActive(true);
    }

    public void OnClickLevel3()
    {
        QuickQuizAppManager.Instance.SelectLV = 3;
        SetTime();
        MainCanvas.SetActive(true);
    }
    public void OnClickLevel4()
    {
        QuickQuizAppManager.Instance.SelectLV = 4;
        SetTime();
        MainCanvas.SetActive(true);
    }
    public void OnClickLevel5()
    {
        QuickQuizAppManager.Instance.SelectLV = 5;
        SetTime();
        MainCanvas.SetActive(true);
    }
    public void OnClickLevel6()
    {
        QuickQuizAppManager.Instance.SelectLV = 6;
        SetTime();
        MainCanvas.SetActive(true);
    }
    /// <summary>
    /// Decides from Object alone, so after each call exactly one of the two panels is active.
    /// </summary>
    public void OnClickSwich()
    {
        if (Object.gameObject.activeSelf)
        {
            Object.SetActive(false);
            Object2.SetActive(true);
        }
        else
        {
            Object.SetActive(true);
            Object2.SetActive(false);
        }
    }

    /// <summary>
    /// The toggles are read in order, and a later one that is on overrides an earlier one; nolimit
    /// on gives 0 even if sec30 is also on. With every toggle off, SelectTime keeps its previous
    /// value.
    /// </summary>
    private void SetTime()
    {
        if (sec30.isOn) { QuickQuizAppManager.Instance.SelectTime = 30; }
        if (sec45.isOn) { QuickQuizAppManager.Instance.SelectTime = 45; }
        if (sec60.isOn) { QuickQuizAppManager.Instance.SelectTime = 60; }
        if (nolimit.isOn) { QuickQuizAppManager.Instance.SelectTime = 0; }
    }

    /// <summary>
    /// Opens the fixed web page through Application.OpenURL in whatever handler the platform
    /// provides.
    /// </summary>
    public void OnUrlButtonClickFunc()
    {
        const string toUrl = "https://study-app.example/";
        Application.OpenURL(toUrl);
    }

    /// <summary>
    /// The cast truncates toward zero, so a slider value of 1.9 stores 1.
    /// </summary>
    public void OnSpeakSpeedSliderValueChanged()
    {
        QuickQuizAppManager.Instance.speakSpeed = (int)(settingSpeakSpeedSlider.value);
    }

    /// <summary>
    /// Shows the settings panel when hidden and hides it when shown.
    /// </summary>
    public void onSettings()
    {
        if (Setting.activeSelf)
        {
            Setting.SetActive(false);
        }
        else
        {
            Setting.SetActive(true);
        }
    }

    /// <summary>
    /// File names without extension; together they are also the first-run marker checked in Start.
    /// </summary>
    private string[] CsvName = {
        "fukushi",
        "Keiyoushi",
        "Sentence",
        "L-1",        
        "L-2",
        "L-3",
        "L-4",
        "L-5"   };

    /// <summary>
    /// Image names are copied with their extensions as listed. The array order is the copy order,
    /// and its length is the total shown in the progress label.
    /// </summary>
    private string[] Images = {
        "100conceited.png",
        "100conceitedly.png",
        "100home.png",
        "10beautifully.png",
        "10sad.png",
        "10thirsty.png",
        "11interested.png",
        "11interestedly.png",
        "11meal.png",
        "12bored.png",
        "12boy.png",
        "12warmly.png",
        "13now.png",
        "13sleepily.png",
        "13sleepy.png",
        "14cheerful.png",
        "14cheerfully.png",
        "14tomorrow.png",
        "15disappointed.png",
        "15safely.png",
        "15today.png",
        "16hard.png",
        "16strong.png",
        "16tired.png",
        "17sleepy.png",
        "17slyly.png",
        "17tired.png",
        "18impressed.png",
        "18scared.png",
        "18suspiciously.png",
        "19crazily.png",
        "19crazy.png",
        "19reading.png",
        "1happily.png",
        "1happy.png",
        "1work.png",
        "20exercise.png",
        "20funny.png",
        "20playfully.png",
        "21cake.png",
        "21lightly.png",
        "21noisy.png",
        "22quiet.png",
        "22quietly.png",
        "22running.png",
        "23easily.png",
        "23meal.png",
        "23sharp.png",
        "24empty.png",
        "24kind.png",
        "24kindly.png",
        "25excited.png",
        "25excitedly.png",
        "25mother.png",
        "26annoyed.png",
        "26neatly.png",
        "26relieved.png",
        "27patient.png",
        "27weird.png",
        "27weirdly.png",
        "28accidentally.png",
        "28cute.png",
        "28surprised.png",
        "29frustrated.png",
        "29getson.png",
        "29loudly.png",
        "2greedily.png",
        "2surprised.png",
        "2vegetables.png",
        "30getsoff.png",
        "30healthily.png",
        "30healthy.png",
        "31busily.png",
        "31busy.png",
        "31getsin.png",
        "32chair.png",
        "32comfortably.png",
        "32relaxed.png",
        "33chopsticks.png",
        "33sick.png",
        "33very.png",
        "34english.png",
        "34shy.png",
        "34shyly.png",
        "35idly.png",
        "35lazy.png",
        "35messy.png",
        "36door.png",
        "36firmly.png",
        "36small.png",
        "37close.png",
        "37friendlily.png",
        "37friendrily.png",
        "37window.png",
        "38closed.png",
        "38rich.png",
        "38richly.png",
        "39poor.png",
        "39poorly.png",
        "39window.png",
        "3fast.png",
        "3sweaty.png",
        "40down.png",
        "40shocked.png",
        "40sincerely.png",
        "41laughing.png",
        "41puzzled.png",
        "41strangely.png",
        "42badly.png",
        "42confused.png",
        "42smiling.png",
        "43cooking.png",
        "43polite.png",
        "43politely.png",
        "44cheekily.png",
        "44cheeky.png",
        "44sleeping.png",
        "45something.png",
        "45sulkily.png",
        "45sulky.png",
        "46rude.png",
        "46rudely.png",
        "46toys.png",
        "47confident.png",
        "47confidently.png",
        "47present.png",
        "48shining.png",
        "48unhappily.png",
        "48wimpy.png",
        "49hardworking.png",
        "49seriously.png",
        "49shocked.png",
        "4friends.png",
        "4sad.png",
        "4sadly.png",
        "50positive.png",
        "50positively.png",
        "50present.png",
        "51hard.png",
        "51negative.png",
        "51unwillingly.png",
        "52confused.png",
        "52patient.png",
        "52patiently.png",
        "53grumpy.png",
        "53hand.png",
        "53well.png",
        "54head.png",
        "54mistakenly.png",
        "54pregnant.png",
        "55cake.png",
        "55uneasily.png",
        "55worried.png",
        "56awkwardly.png",
        "56drink.png",
        "56forgetful.png",
        "57intentionally.png",
        "57late.png",
        "57tall.png",
        "58humble.png",
        "58humbly.png",
        "58money.png",
        "59calm.png",
        "59calmly.png",
        "59cheeky.png",
        "5angrily.png",
        "5angry.png",
        "5kind.png",
        "60addicted.png",
        "60bravely.png",
        "60frustrated.png",
        "61late.png",
        "61tongue.png",
        "61unluckily.png",
        "62boastfully.png",
        "62glasses.png",
        "62refreshed.png",
        "63nervous.png",
        "63nervously.png",
        "63pictures.png",
        "64curious.png",
        "64curiously.png",
        "64idea.png",
        "65annoying.png",
        "65annoyingly.png",
        "65dreams.png",
        "66charmingly.png",
        "66suspicious.png",
        "66weird.png",
        "67relaxed.png",
        "67selfish.png",
        "67selfishly.png",
        "68spoiled.png",
        "68spoilet.png",
        "68spoilt.png",
        "68suddenly.png",
        "68sweaty.png",
        "69hopeful.png",
        "69hopefully.png",
        "69water.png",
        "6hungrily.png",
        "6hungry.png",
        "6walking.png",
        "70careful.png",
        "70carefully.png",
        "70interestedly.png",
        "70something.png",
        "71arrogant.png",
        "71arrogantly.png",
        "71mother.png",
        "72creative.png",
        "72intuitively.png",
        "72money.png",
        "73imaginative.png",
        "73imaginatively.png",
        "73tall.png",
        "74motivated.png",
        "74motivated.png.png",
        "74toys.png",
        "74wastefully.png",
        "75dances.png",
        "75hopeless.png",
        "75hopelessly.png",
        "76desperate.png",
        "76desperately.png",
        "76money.png",
        "77artistic.png",
        "77artistically.png",
        "77shouting.png",
        "78slowly.png",
        "78strictly.png",
        "78stubborn.png",
        "79decisive.png",
        "79safely.png",
        "79willingly.png",
        "7full.png",
        "7fully.png",
        "7quiet.png",
        "80customers.png",
        "80fidgety.png",
        "80restlessly.png",
        "81active.png",
        "81actively.png",
        "81hard.png",
        "82impatiently.png",
        "82lot.png",
        "82stressed.png",
        "83chicken-hearted.png",
        "83smartphone.png",
        "83timidly.png",
        "84mean.png",
        "84nastily.png",
        "84yoga.png",
        "85energetic.png",
        "85energetically.png",
        "85hard.png",
        "86barbell.png",
        "86overbearing.png",
        "86overbearingly.png",
        "87box.png",
        "87impressed.png",
        "87tightly.png",
        "88alone.png",
        "88hands.png",
        "88lonely.png",
        "89almost.png",
        "89sociable.png",
        "89thinking.png",
        "8crying.png",
        "8hot.png",
        "8slowly.png",
        "90endlessly.png",
        "90takative.png",
        "90talkative.png",
        "90test.png",
        "91absent-minded.png",
        "91absent-mindedly.png",
        "91hammer.png",
        "92lot.png",
        "92stingily.png",
        "92stingy.png",
        "93disgustedly.png",
        "93fed up.png",
        "93yawns.png",
        "94disgusted.png",
        "94perfectly.png",
        "94shopping.png",
        "95exhausted.png",
        "95school.png",
        "95wearily.png",
        "96likable.png",
        "96pleasantly.png",
        "96school.png",
        "97careless.png",
        "97carelessly.png",
        "97chat.png",
        "98clever.png",
        "98cleverly.png",
        "98picture.phg.png",
        "98picture.png",
        "99easygoing.png",
        "99home.png",
        "99leisurely.png",
        "9cold.png",
        "9luckily.png",
        "9park.png",
        "7full.jpg"
    };
}
