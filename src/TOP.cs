/*
 * Drives a menu scene that gates four sub-apps behind a server account and per-app ownership
 * flags. Start makes sure an access token from ExmentAPI is cached in PlayerPrefs, then uses the
 * stored LOGINDATA JSON to choose between a first-run popup and the logged-in button set. The
 * login, register, delete and purchase paths each run as a coroutine that waits on an ExmentAPI
 * coroutine, checks its final value for "ERROR" or "NG", and on success rewrites LOGINDATA as a
 * serialized LoginData. The per-app Open handlers only read that JSON to decide which texts and
 * buttons to show, so LOGINDATA is the state every handler shares.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Purchasing;

public class TOP : MonoBehaviour
{
    public string environment = "production";

    /// <summary>
    /// First-run popup, shown while no LoginData with isFirst set is stored. PopUpToggle decides
    /// whether leaving it records isFirst = 1.
    /// </summary>
    [SerializeField]
    private GameObject PopUpObject;
    [SerializeField]
    private GameObject LoginObject;
    [SerializeField]
    private GameObject RegisterObject;

    /// <summary>
    /// One popup per sub-app. Each Open handler sets the popup's Text and Button children before
    /// activating it, and BuyStart hides it after a successful server purchase.
    /// </summary>
    [SerializeField]
    private GameObject APP_1_PopUpObject;
    [SerializeField]
    private GameObject APP_2_PopUpObject;
    [SerializeField]
    private GameObject APP_3_PopUpObject;
    [SerializeField]
    private GameObject APP_4_PopUpObject;
    [SerializeField]
    private GameObject Error_PopUpObject;
    /// <summary>
    /// Loading overlay. ShowLoad raises it, and GetExmentToken, OnPurchaseFailed and
    /// OnPurchaseCompleteAll lower it. It stays up if the startup token request fails.
    /// </summary>
    [SerializeField]
    private GameObject Load_PopUpObject;
    [SerializeField]
    private GameObject Delete_PopUpObject;

    /// <summary>
    /// ButtonsObject_ is the logged-in button set and ButtonsObject the logged-out one. Startup,
    /// login, register and logout always set them to opposite states.
    /// </summary>
    [SerializeField]
    private GameObject ButtonsObject_;
    [SerializeField]
    private GameObject ButtonsObject;
    [SerializeField]
    private Toggle PopUpToggle;

    [SerializeField]
    private InputField LoginMailAdress;
    [SerializeField]
    private InputField LoginPassword;
    [SerializeField]
    private GameObject LoginErrorText;
    [SerializeField]
    private InputField RegisterMailAdress;
    [SerializeField]
    private InputField RegisterPassword;
    [SerializeField]
    private InputField RegisterPassword_;
    [SerializeField]
    private Toggle RegisterToggle;
    [SerializeField]
    private GameObject RegisterErrorText;

    /// <summary>
    /// Per-app popup contents. Text shows whenever the app is not yet owned, and Text2 and Button
    /// show only when an email is also stored. Button2 shows only on iOS.
    /// </summary>
    [SerializeField]
    private GameObject APP_1_Text;
    [SerializeField]
    private GameObject APP_1_Text2;
    [SerializeField]
    private GameObject APP_1_Button;
    [SerializeField]
    private GameObject APP_1_Button2;

    [SerializeField]
    private GameObject APP_2_Text;
    [SerializeField]
    private GameObject APP_2_Text2;
    [SerializeField]
    private GameObject APP_2_Button;
    [SerializeField]
    private GameObject APP_2_Button2;

    [SerializeField]
    private GameObject APP_3_Text;
    [SerializeField]
    private GameObject APP_3_Text2;
    [SerializeField]
    private GameObject APP_3_Button;
    [SerializeField]
    private GameObject APP_3_Button2;

    [SerializeField]
    private GameObject APP_4_Text;
    [SerializeField]
    private GameObject APP_4_Text2;
    [SerializeField]
    private GameObject APP_4_Button;
    [SerializeField]
    private GameObject APP_4_Button2;

    /// <summary>
    /// Generic dialog reused for purchase, restore and delete results; MessageClose hides it.
    /// </summary>
    [SerializeField]
    private GameObject Message;
    [SerializeField]
    private Text Message_Title;
    [SerializeField]
    private Text Message_body;

    /// <summary>
    /// Caps the frame rate and hands the startup work to a coroutine, because the token request
    /// must be awaited before the login state can be shown.
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 60;
        StartCoroutine(GetExmentToken());
    }

    /// <summary>
    /// Makes sure a token exists, then routes the UI from the stored login state. A cached "TOKEN"
    /// skips the network; "NOTOKEN" is the default returned when the key is absent.
    /// </summary>
    private IEnumerator GetExmentToken()
    {
        string token = PlayerPrefs.GetString("TOKEN", "NOTOKEN");
        if (token.Equals("NOTOKEN"))
        {
            // The API coroutine is run through StartCoroutine and waited on. Afterwards Current
            // holds the last value it yielded, which is either "ERROR" or the token string that
            // gets cached.
            IEnumerator getToken = ExmentAPI.GetAccessToken();

            yield return StartCoroutine(getToken);

            if(getToken.Current.ToString()=="ERROR")
            {
                // Returning here skips lowering the loading overlay, so the error popup is shown
                // over it.
                Error_PopUpObject.SetActive(true);
                yield break;
            }
            else
            {
                PlayerPrefs.SetString("TOKEN", getToken.Current.ToString());
                
            }
        }

        // The overlay is lowered only once a token is available, whether it was cached or freshly
        // fetched.
        Load_PopUpObject.SetActive(false);

        // JsonUtility on "{}" gives a LoginData with a null Email and every int at 0. So a first
        // launch, a logout (which writes "{}") and a stored isFirst of 0 all reopen the first-run
        // popup.
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);

        if (json == "{}" || loginData.isFirst == 0)
        {
            PopUpObject.SetActive(true);
            yield break;
        }
        else if (loginData.Email != null && loginData.Email != "")
        {
            ButtonsObject_.SetActive(true);
            ButtonsObject.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses the popup contents from the stored flags. Example: with APP_1 = 0 and an email
    /// stored, Android shows Text, Text2 and Button and hides Button2; iOS shows all four; any
    /// other platform hides both buttons. With APP_1 nonzero all four are hidden.
    /// </summary>
    public void OnClickApp1_Open()
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);

        // A nonzero APP_1 counts as owned, so none of the text or buttons below are shown.
        if (loginData.APP_1 == 0)
        {
            if (loginData.Email == null || loginData.Email == "")
            {
                APP_1_Text.SetActive(true);
                APP_1_Text2.SetActive(false);
                APP_1_Button.SetActive(false);
                APP_1_Button2.SetActive(false);
            }
            else
            {
                APP_1_Text.SetActive(true);
                APP_1_Text2.SetActive(true);
              
                APP_1_Button.SetActive(true);
                // Button2 appears only on iOS. On any platform other than Android and iOS, Button
                // is hidden again as well.
                if (Application.platform == RuntimePlatform.Android)
                {
                    APP_1_Button2.SetActive(false);
                }
                else if(Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    APP_1_Button2.SetActive(true);
                }
                else
                {
                    APP_1_Button.SetActive(false);
                    APP_1_Button2.SetActive(false);
                }
                 
            }
        }
        else
        {
            APP_1_Text.SetActive(false);
            APP_1_Text2.SetActive(false);
            APP_1_Button.SetActive(false);
            APP_1_Button2.SetActive(false);
        }

        APP_1_PopUpObject.SetActive(true);
    }
    /// <summary>
    /// Loads the scene by name, which only succeeds if that scene is included in the build
    /// settings.
    /// </summary>
    public void OnClickApp1_Start()
    { 
        SceneManager.LoadScene("Resident");
    }
    public void OnClickApp1_Close()
    {
        APP_1_PopUpObject.SetActive(false);
    }

    /// <summary>
    /// Same layout rules as OnClickApp1_Open, driven by APP_2 and the APP_2 objects.
    /// </summary>
    public void OnClickApp2_Open()
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);

        if (loginData.APP_2 == 0)
        {
          

            if (loginData.Email == null || loginData.Email == "")
            {
                APP_2_Text.SetActive(true);
                APP_2_Text2.SetActive(false);
                APP_2_Button.SetActive(false);
                APP_2_Button2.SetActive(false);
            }
            else
            {
                APP_2_Text.SetActive(true);
                APP_2_Text2.SetActive(true);
               
                APP_2_Button.SetActive(true);
              
                if (Application.platform == RuntimePlatform.Android)
                {
                    APP_2_Button2.SetActive(false);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    APP_2_Button2.SetActive(true);
                }
                else
                {
                    APP_2_Button.SetActive(false);
                    APP_2_Button2.SetActive(false);
                }
            }
        }
        else
        {
            APP_2_Text.SetActive(false);
            APP_2_Text2.SetActive(false);
            APP_2_Button.SetActive(false);
            APP_2_Button2.SetActive(false);
        }
        APP_2_PopUpObject.SetActive(true);
    }
    public void OnClickApp2_Start()
    {
        SceneManager.LoadScene("APP2");
    }
    public void OnClickApp2_Close()
    {
        APP_2_PopUpObject.SetActive(false);
    }

    /// <summary>
    /// Same layout rules as OnClickApp1_Open, driven by APP_3 and the APP_3 objects.
    /// </summary>
    public void OnClickApp3_Open()
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);

        if (loginData.APP_3 == 0)
        {
            if (loginData.Email == null || loginData.Email == "")
            {
                APP_3_Text.SetActive(true);
                APP_3_Text2.SetActive(false);
                APP_3_Button.SetActive(false);
                APP_3_Button2.SetActive(false);
            }
            else
            {
                APP_3_Text.SetActive(true);
                APP_3_Text2.SetActive(true);
            
                APP_3_Button.SetActive(true);
                if (Application.platform == RuntimePlatform.Android)
                {
                    APP_3_Button2.SetActive(false);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    APP_3_Button2.SetActive(true);
                }
                else
                {
                    APP_3_Button.SetActive(false);
                    APP_3_Button2.SetActive(false);
                }
            }
        }
        else
        {
            APP_3_Text.SetActive(false);
            APP_3_Text2.SetActive(false);
            APP_3_Button.SetActive(false);
            APP_3_Button2.SetActive(false);
        }
        APP_3_PopUpObject.SetActive(true);
    }
    public void OnClickApp3_Start()
    {
        SceneManager.LoadScene("APP3");
    }
    public void OnClickApp3_Close()
    {
        APP_3_PopUpObject.SetActive(false);
    }

    /// <summary>
    /// Same layout rules as OnClickApp1_Open, driven by APP_4 and the APP_4 objects.
    /// </summary>
    public void OnClickApp4_Open() 
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);

        if (loginData.APP_4 == 0)
        {
            if (loginData.Email == null || loginData.Email == "")
            {
                APP_4_Text.SetActive(true);
                APP_4_Text2.SetActive(false);
                APP_4_Button.SetActive(false);
                APP_4_Button2.SetActive(false);
            }
            else
            {
                APP_4_Text.SetActive(true);
                APP_4_Text2.SetActive(true);
                
                APP_4_Button.SetActive(true);
                if (Application.platform == RuntimePlatform.Android)
                {
                    APP_4_Button2.SetActive(false);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    APP_4_Button2.SetActive(true);
                }
                else
                {
                    APP_4_Button.SetActive(false);
                    APP_4_Button2.SetActive(false);
                }


            }
        }
        else
        {
            APP_4_Text.SetActive(false);
            APP_4_Text2.SetActive(false);
            APP_4_Button.SetActive(false);
            APP_4_Button2.SetActive(false);
        }
        APP_4_PopUpObject.SetActive(true);
    }
    public void OnClickApp4_Start()
    {
        SceneManager.LoadScene("APP4");
    }
    public void OnClickApp4_Close()
    {
        APP_4_PopUpObject.SetActive(false);
    }

    /// <summary>
    /// Writes "{}" instead of deleting the key. That also resets isFirst to 0, so the next startup
    /// shows the first-run popup again. The cached TOKEN is kept.
    /// </summary>
    public void OnClickLogout()
    {
        PlayerPrefs.SetString("LOGINDATA", "{}");
        ButtonsObject_.SetActive(false);
        ButtonsObject.SetActive(true);
    }
    /// <summary>
    /// Only opens the confirmation popup; OnClickDeleteSubmit performs the deletion.
    /// </summary>
    public void OnClickDelete()
    {
        Delete_PopUpObject.SetActive(true);
    }



    /// <summary>
    /// When the toggle is on, any stored JSON is replaced by a LoginData holding only isFirst = 1,
    /// so later startups skip the first-run popup. With the toggle off, nothing is stored and the
    /// popup returns next launch.
    /// </summary>
    public void OnClickRegister()
    {
        if (PopUpToggle.isOn)
        {
            LoginData loginData = new LoginData();
            loginData.isFirst = 1;

            string json = JsonUtility.ToJson(loginData);
            PlayerPrefs.SetString("LOGINDATA", json);
        }
        PopUpObject.SetActive(false);
        RegisterObject.SetActive(true);
    }

    public void OnClickLogin()
    {
        if (PopUpToggle.isOn)
        {
            LoginData loginData = new LoginData();
            loginData.isFirst = 1;

            string json = JsonUtility.ToJson(loginData);
            PlayerPrefs.SetString("LOGINDATA", json);
        }
        PopUpObject.SetActive(false);
        LoginObject.SetActive(true);
    }
    /// <summary>
    /// Same as the register and login choices, but it opens no form.
    /// </summary>
    public void OnClickNotLogin()
    {
        if (PopUpToggle.isOn)
        {
            LoginData loginData = new LoginData();
            loginData.isFirst = 1;

            string json = JsonUtility.ToJson(loginData);
            PlayerPrefs.SetString("LOGINDATA", json);
        }
        PopUpObject.SetActive(false);

    }

    public void MessageClose()
    {
        Message.SetActive(false);
    }

    /// <summary>
    /// Clears the fields and the error label so the form opens blank next time.
    /// </summary>
    public void OnClickLoginClose()
    {
        LoginErrorText.SetActive(false);
        LoginErrorText.transform.GetComponent<Text>().text = "";
        LoginMailAdress.text = "";
        LoginPassword.text = "";
        LoginObject.SetActive(false);
    }

    /// <summary>
    /// Rejects empty fields locally before any network call, so LoginStart only receives a
    /// non-empty email and password.
    /// </summary>
    public void OnClickLoginSubmit()
    {
        LoginErrorText.SetActive(false);
        LoginErrorText.transform.GetComponent<Text>().text = "";

        if (LoginMailAdress.text == "" || LoginPassword.text == "")
        {
            LoginErrorText.SetActive(true);
            LoginErrorText.transform.GetComponent<Text>().text = "入力されていない項目があります。";
            return;
        }
        StartCoroutine(LoginStart(LoginMailAdress.text, LoginPassword.text));
    }


    /// <summary>
    /// Repeats the token bootstrap from GetExmentToken, so a login can proceed even if startup
    /// never stored a token.
    /// </summary>
    private IEnumerator LoginStart(string id, string pass)
    {
        string token = PlayerPrefs.GetString("TOKEN", "NOTOKEN");
        if (token.Equals("NOTOKEN"))
        {
            IEnumerator getToken = ExmentAPI.GetAccessToken();

            yield return StartCoroutine(getToken);

            if (getToken.Current.ToString() == "ERROR")
            {
                Error_PopUpObject.SetActive(true);
                yield break;
            }
            else
            {
                PlayerPrefs.SetString("TOKEN", getToken.Current.ToString());

            }
        }


        IEnumerator login = ExmentAPI.Login(id, pass);

        yield return StartCoroutine(login);

        // A failure is either an exact "ERROR" or any response containing "NG". Anything else is
        // parsed as the success JSON below.
        if (login.Current.ToString() == "ERROR" || login.Current.ToString().Contains("NG"))
        {
            LoginErrorText.SetActive(true);
            LoginErrorText.transform.GetComponent<Text>().text = "ログインに失敗しました。";
            yield break;
        }
        else
        {
            // The response is parsed with Newtonsoft, while LOGINDATA goes through JsonUtility.
            // The server's APP1–APP4 values become the local ownership flags, replacing whatever
            // was stored.
            LoginResponceJsonData responceData = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResponceJsonData>(login.Current.ToString());

            LoginData loginData = new LoginData();
            loginData.Email = id;
            loginData.isFirst = 1;
            loginData.APP_1 = responceData.APP1;
            loginData.APP_2 = responceData.APP2;
            loginData.APP_3 = responceData.APP3;
            loginData.APP_4 = responceData.APP4;

            string json = JsonUtility.ToJson(loginData);
            PlayerPrefs.SetString("LOGINDATA", json);
        }

        // Reached only on success. The failure branch returns above and leaves the form open with
        // its error text.
        ButtonsObject_.SetActive(true);
        ButtonsObject.SetActive(false);

        LoginMailAdress.text = "";
        LoginPassword.text = "";
        LoginObject.SetActive(false);
    }
    public void OnClicDeleteClose()
    {
        Delete_PopUpObject.SetActive(false);
    }

    public void OnClickDeleteSubmit()
    {
        StartCoroutine(DeleteStart());
    }


    /// <summary>
    /// Deletes the server account for the stored email, then reuses OnClickLogout to reset
    /// LOGINDATA and swap the button sets. On failure, the confirmation popup stays open behind the
    /// message dialog.
    /// </summary>
    private IEnumerator DeleteStart()
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        string email = JsonUtility.FromJson<LoginData>(json).Email;

        IEnumerator delete = ExmentAPI.DeleteAccount(email);

        yield return StartCoroutine(delete);
        if (delete.Current.ToString() == "ERROR" || delete.Current.ToString().Contains("NG"))
        {
            Message_Title.text = "削除失敗";
            Message_body.text = "アカウントの削除に失敗しました。";
            Message.SetActive(true);
            yield break;
        }
        Delete_PopUpObject.SetActive(false);
        OnClickLogout();
    }

    public void OnClickRegisterClose()
    {
        RegisterErrorText.SetActive(false);
        RegisterErrorText.transform.GetComponent<Text>().text = "";

        RegisterMailAdress.text = "";
        RegisterPassword.text = "";
        RegisterPassword_.text = "";

        RegisterObject.SetActive(false);
    }

    /// <summary>
    /// Checks run in order: all three fields filled, the two passwords equal, and the terms toggle
    /// on. The first check that fails sets the error label and stops.
    /// </summary>
    public void OnClickRegisterSubmit()
    {
        RegisterErrorText.SetActive(false);
        RegisterErrorText.transform.GetComponent<Text>().text = "";

        if (RegisterMailAdress.text == "" || RegisterPassword.text == "" || RegisterPassword_.text == "")
        {
            RegisterErrorText.SetActive(true);
            RegisterErrorText.transform.GetComponent<Text>().text = "入力されていない項目があります。";
            return;
        }

        if (RegisterPassword.text != RegisterPassword_.text)
        {
            RegisterErrorText.SetActive(true);
            RegisterErrorText.transform.GetComponent<Text>().text = "パスワードが一致しません。";
            return;
        }

        if (RegisterToggle.isOn == false)
        {
            RegisterErrorText.SetActive(true);
            RegisterErrorText.transform.GetComponent<Text>().text = "利用規約に同意してください。";
            return;
        }

        StartCoroutine(RegisterStart(RegisterMailAdress.text, RegisterPassword.text));
    }

    public void onClickPrivicyPoricy()
    {
        Application.OpenURL("https://docs.example/document/privacy_policy");
    }

    /// <summary>
    /// Mirrors LoginStart, except that the new account is stored with all four ownership flags at 0
    /// instead of values from the server.
    /// </summary>
    private IEnumerator RegisterStart(string id, string pass)
    {
        
        string token = PlayerPrefs.GetString("TOKEN", "NOTOKEN");
        if (token.Equals("NOTOKEN"))
        {
            IEnumerator getToken = ExmentAPI.GetAccessToken();

            yield return StartCoroutine(getToken);

            if (getToken.Current.ToString() == "ERROR")
            {
                Error_PopUpObject.SetActive(true);
                yield break;
            }
            else
            {
                PlayerPrefs.SetString("TOKEN", getToken.Current.ToString());

            }
        }



        IEnumerator register = ExmentAPI.Register(id, pass);

        yield return StartCoroutine(register);

        if (register.Current.ToString() == "ERROR" || register.Current.ToString().Contains("NG"))
        {
            RegisterErrorText.SetActive(true);
            RegisterErrorText.transform.GetComponent<Text>().text = "登録に失敗しました。";
            yield break;
        }
        else
        {
            LoginData loginData = new LoginData();
            loginData.Email = id;
            loginData.isFirst = 1;
            loginData.APP_1 = 0;
            loginData.APP_2 = 0;
            loginData.APP_3 = 0;
            loginData.APP_4 = 0;

            string json = JsonUtility.ToJson(loginData);
            PlayerPrefs.SetString("LOGINDATA", json);
        }

        RegisterMailAdress.text = "";
        RegisterPassword.text = "";
        RegisterPassword_.text = "";

        ButtonsObject_.SetActive(true);
        ButtonsObject.SetActive(false);
        // Both forms are hidden so neither stays over the logged-in buttons.
        LoginObject.SetActive(false);
        RegisterObject.SetActive(false);
    }

    public void OnClickReload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickEndApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows the failure dialog and lowers the overlay that ShowLoad raised.
    /// </summary>
    public void OnPurchaseFailed()
    {
        Message_Title.text = "購入失敗";
        Message_body.text = "アプリの購入に失敗しました。"
           + "\n時間をおいて再度お試しください。";
        Message.SetActive(true);

        Load_PopUpObject.SetActive(false);
    }


    /// <summary>
    /// Once the store is initialized, asks the Apple extension to restore earlier transactions. The
    /// result passed to the callback is ignored.
    /// </summary>
    [System.Obsolete]
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        extensions.GetExtension<IAppleExtensions>()
        .RestoreTransactions((result) =>
        {
    
        });
    }

    public void ShowLoad()
    {
        Load_PopUpObject.SetActive(true);
    }

    /// <summary>
    /// Maps the store product id to app number 1–4 and always calls BuyStart for it. The stored
    /// flag only picks the wording: flag 0 or no stored data gives the purchase-success text, and
    /// any other value gives the restore-success text. The dialog appears at once, before
    /// BuyStart's server call finishes. An unrecognized id only lowers the overlay.
    /// </summary>
    public void OnPurchaseCompleteAll(Product product)
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData_ = JsonUtility.FromJson<LoginData>(json);

        if (product.definition.id == "com.brilevel.apcollection.quickbasics2")
        {
            if (json == "{}" || loginData_.APP_1 == 0)
            {
                StartCoroutine(BuyStart("1"));
                Message_Title.text = "購入成功";
                Message_body.text = "アプリの購入に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
            else
            {
                StartCoroutine(BuyStart("1"));
                Message_Title.text = "復元成功";
                Message_body.text = "購入の復元に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
        }
        else if (product.definition.id == "com.brilevel.apcollection.superquick")
        {
            if (json == "{}" || loginData_.APP_2 == 0)
            {
                StartCoroutine(BuyStart("2"));
                Message_Title.text = "購入成功";
                Message_body.text = "アプリの購入に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
            else
            {
                StartCoroutine(BuyStart("2"));
                Message_Title.text = "復元成功";
                Message_body.text = "購入の復元に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
        }
        else if (product.definition.id == "com.brilevel.apcollection.quickquestion")
        {
            if (json == "{}" || loginData_.APP_3 == 0)
            {
                StartCoroutine(BuyStart("3"));
                Message_Title.text = "購入成功";
                Message_body.text = "アプリの購入に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
            else 
            {
                StartCoroutine(BuyStart("3"));
                Message_Title.text = "復元成功";
                Message_body.text = "購入の復元に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
        }
        else if (product.definition.id == "com.brilevel.apcollection.quickquiz")
        {
            if (json == "{}" || loginData_.APP_4 == 0)
            {
                StartCoroutine(BuyStart("4"));
                Message_Title.text = "購入成功";
                Message_body.text = "アプリの購入に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
            }
            else 
            {
                StartCoroutine(BuyStart("4"));
                Message_Title.text = "復元成功";
                Message_body.text = "購入の復元に成功しました。"
           + "\n有料版の使用が可能になりました。";
                Message.SetActive(true);
        }
        }

        Load_PopUpObject.SetActive(false);
    }

    /// <summary>
    /// Restore success for app 1 forwards to BuyStart("1"); the matching Failed handler only shows
    /// the restore-failure dialog.
    /// </summary>
    public void fukugenComplete()
    {
        Debug.Log("Complete");
        StartCoroutine( BuyStart("1"));

    }

    public void fukugenFailed()
    {
        Message_Title.text = "復元失敗";
        Message_body.text = "アプリの購入の復元に失敗しました。";
        Message.SetActive(true);
    }

    /// <summary>
    /// Same as fukugenComplete, for app 2.
    /// </summary>
    public void fukugenComplete2()
    {
        Debug.Log("Complete");
        StartCoroutine(BuyStart("2"));

    }

    public void fukugenFailed2()
    {
        Message_Title.text = "復元失敗";
        Message_body.text = "アプリの購入の復元に失敗しました。";
        Message.SetActive(true);
    }

    /// <summary>
    /// Same as fukugenComplete, for app 3.
    /// </summary>
    public void fukugenComplete3()
    {
        Debug.Log("Complete");
        StartCoroutine(BuyStart("3"));

    }

    public void fukugenFailed3()
    {
        Message_Title.text = "復元失敗";
        Message_body.text = "アプリの購入の復元に失敗しました。";
        Message.SetActive(true);
    }
    /// <summary>
    /// Same as fukugenComplete, for app 4.
    /// </summary>
    public void fukugenComplete4()
    {
        Debug.Log("Complete");
        StartCoroutine(BuyStart("4"));

    }

    public void fukugenFailed4()
    {
        Message_Title.text = "復元失敗";
        Message_body.text = "アプリの購入の復元に失敗しました。";
        Message.SetActive(true);
    }

    /// <summary>
    /// Erases every PlayerPrefs key, including TOKEN and LOGINDATA, so the next startup fetches a
    /// new token and shows the first-run popup.
    /// </summary>
    public void Test()
    {
        // クリアを行う
        PlayerPrefs.DeleteAll();
    }


    /// <summary>
    /// Records the purchase on the server for the stored email and app number no ("1"–"4"). On
    /// success it sets that app's flag to 1 and closes its popup. A failing response returns
    /// silently and leaves the flag unchanged. Example: no = "3" sets APP_3 = 1 and rewrites
    /// LOGINDATA with the other fields as they were read at the start.
    /// </summary>
    private IEnumerator BuyStart(string no)
    {
        string json = PlayerPrefs.GetString("LOGINDATA", "{}");
        LoginData loginData = JsonUtility.FromJson<LoginData>(json);
        string email = loginData.Email;


        IEnumerator buy = ExmentAPI.BuyApp(email, no);

        yield return StartCoroutine(buy);

        // The same "ERROR"-or-"NG" test used by the login and register paths. No dialog is shown
        // here, because the caller has already shown one.
        if (buy.Current.ToString() == "ERROR" || buy.Current.ToString().Contains("NG"))
        {
            yield break;
        }

        // A number outside "1"–"4" matches no case, so LOGINDATA is written back unchanged.
        switch (no)
        {
            case "1":
                APP_1_PopUpObject.SetActive(false);
                loginData.APP_1 = 1;
                break;
            case "2":
                APP_2_PopUpObject.SetActive(false);
                loginData.APP_2 = 1;
                break;
            case "3":
                APP_3_PopUpObject.SetActive(false);
                loginData.APP_3 = 1;
                break;
            case "4":
                APP_4_PopUpObject.SetActive(false);
                loginData.APP_4 = 1;
                break;
        }

      

        string json_ = JsonUtility.ToJson(loginData);
        PlayerPrefs.SetString("LOGINDATA", json_);
    }
}

/// <summary>
/// Stored as JSON under the LOGINDATA key. APP_1–APP_4 are ownership flags: register writes 0,
/// login copies the server values, and BuyStart writes 1. isFirst = 1 suppresses the first-run
/// popup.
/// </summary>
[System.Serializable]
public class LoginData
{
    public string Email;
    public int APP_1;
    public int APP_2;
    public int APP_3;
    public int APP_4;
    public int isFirst;
}
