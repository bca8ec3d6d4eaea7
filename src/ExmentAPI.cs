/*
 * Wraps calls to an HTTP backend as Unity coroutines. Each coroutine first yields the pending web
 * request and then yields one string: the response body on HTTP 200, or the literal "ERROR"
 * otherwise. GetAccessToken posts the serialized Common.tokenreqest to the OAuth token endpoint,
 * stores the refresh token in PlayerPrefs and yields the access token. The account and purchase
 * calls read a bearer token from the PlayerPrefs key "TOKEN", falling back to "NULL". They send a
 * GET with escaped query parameters and Common.CONNECT_TIMEOUT, and log the body. Callers iterate
 * the coroutine and take its last yielded value as the result.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using UnityEngine.Networking;
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

//トークン取得のレスポンス
public class TokenResponceJsonData
{
    /// <summary>
    /// Property names match the JSON keys of the token response, so Newtonsoft binds them without
    /// attributes.
    /// </summary>
    public string token_type { get; set; }
    public int expires_in { get; set; }
    public string access_token { get; set; }
    public string refresh_token { get; set; }
}
/// <summary>
/// Every method is static, so nothing depends on this component being attached to a GameObject.
/// </summary>
public class ExmentAPI : MonoBehaviour
{

    public static IEnumerator GetAccessToken()
    {
        Debug.Log("Get Token");
        // Indented formatting only adds whitespace; the server receives the same JSON object
        // either way.
        string contents = JsonConvert.SerializeObject(Common.tokenreqest, Newtonsoft.Json.Formatting.Indented);
        using UnityWebRequest request = new UnityWebRequest(Common.URL_BASE + "/admin/oauth/token", "POST");
        byte[] data = System.Text.Encoding.UTF8.GetBytes(contents);

        request.uploadHandler = new UploadHandlerRaw(data);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");

        // The coroutine pauses here until the request finishes; responseCode is only meaningful
        // after it resumes.
        yield return request.SendWebRequest();
        // トークン取得にエラー
        if (request.responseCode != 200)
        {
            // Any non-200 code, including 0 when no connection was made, yields "ERROR". Callers
            // must compare against this string; no exception is raised.
            yield return "ERROR";
        }
        else
        {
            //受け取ったjsonデータをクラスにデシリアライズ
            TokenResponceJsonData tokenResponceJsonData = JsonConvert.DeserializeObject<TokenResponceJsonData>(request.downloadHandler.text);

            //アクセストークンを文字列にして返す
            string AccessToken = tokenResponceJsonData.access_token;
            // Saving the refresh token is a side effect of a successful fetch; the access token
            // itself is only yielded, not stored here.
            PlayerPrefs.SetString("REFRESH_TOKEN", tokenResponceJsonData.refresh_token);
            yield return AccessToken;
        }
    }


    //会員ID登録　idにメールアドレス入れる
    public static IEnumerator Register(string id, string pass)
    {
        // If no token was saved, the header below becomes "Bearer NULL".
        string AccessToken = PlayerPrefs.GetString("TOKEN", "NULL");

        using UnityWebRequest request = UnityWebRequest.Get(Common.URL_BASE + "/admin/api/plugins/get/register" + "?id=" + UnityWebRequest.EscapeURL(id ?? "") + "&password=" + UnityWebRequest.EscapeURL(pass ?? ""));
        // UnityWebRequest.timeout is measured in seconds.
        request.timeout = Common.CONNECT_TIMEOUT;
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", "Bearer " + AccessToken);
        yield return request.SendWebRequest();
        // Only 200 counts as success, so any other 2xx code is also reported as "ERROR".
        if (request.responseCode != 200)
        {
            // The error body is only visible in this log line, because the yielded result is
            // replaced by "ERROR".
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return "ERROR";
        }
        else
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return request.downloadHandler.text;
        }
    }

    //ログイン
    public static IEnumerator Login(string id, string pass)
    {
        // Same request shape as Register, differing only in the endpoint path. Null id or password
        // is sent as an empty value after URL escaping.
        string AccessToken = PlayerPrefs.GetString("TOKEN", "NULL");


        using UnityWebRequest request = UnityWebRequest.Get(Common.URL_BASE + "/admin/api/plugins/get/login" + "?id=" + UnityWebRequest.EscapeURL(id ?? "") + "&password=" + UnityWebRequest.EscapeURL(pass ?? ""));
        request.timeout = Common.CONNECT_TIMEOUT;
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", "Bearer " + AccessToken);
        yield return request.SendWebRequest();
        if (request.responseCode != 200)
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return "ERROR";
        }
        else
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return request.downloadHandler.text;
        }

    }

    //会員ID削除
    public static IEnumerator DeleteAccount(string email)
    {
        // Only the id parameter is sent, so the account is selected by the email string alone.
        string AccessToken = PlayerPrefs.GetString("TOKEN", "NULL");

        using UnityWebRequest request = UnityWebRequest.Get(Common.URL_BASE + "/admin/api/plugins/get/delete" + "?id=" + UnityWebRequest.EscapeURL(email ?? ""));
        request.timeout = Common.CONNECT_TIMEOUT;
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", "Bearer " + AccessToken);
        yield return request.SendWebRequest();
        if (request.responseCode != 200)
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return "ERROR";
        }
        else
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return request.downloadHandler.text;
        }

    }

    //アプリ購入登録
    public static IEnumerator BuyApp(string email,string no)
    {
        // The no value is escaped like the email, so any characters may appear in it.
        string AccessToken = PlayerPrefs.GetString("TOKEN", "NULL");

        using UnityWebRequest request = UnityWebRequest.Get(Common.URL_BASE + "/admin/api/plugins/get/buy" + "?id=" + UnityWebRequest.EscapeURL(email ?? "") + "&no=" + UnityWebRequest.EscapeURL(no ?? ""));
        request.timeout = Common.CONNECT_TIMEOUT;
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", "Bearer " + AccessToken);
        yield return request.SendWebRequest();
        if (request.responseCode != 200)
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            yield return "ERROR";
        }
        else
        {
            Debug.Log(request.downloadHandler.text); //←返却値
            // The body is yielded unparsed; interpreting it is left to the caller.
            yield return request.downloadHandler.text;
        }
    }
}
