/*
 * Drives an overlay that holds an exit menu, a text-input menu and a settings menu. OpenMenu shows
 * one of them, fills it from the caller's parameter dictionary and stores the OK and cancel
 * callbacks. The UI handlers write edits back into that same dictionary, so the caller can read
 * the results when its callback runs. Whether the English or the Japanese sentence is edited
 * depends on the "LANGAGE" PlayerPrefs value being "JAPANESE". CloseMenu hides the overlay and
 * drops both callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiOverlayMenuController : MonoBehaviour
{
    /// <summary>
    /// These are the integers passed to OnOkClickFunc and OnCancelClickFunc; they start at 1.
    /// </summary>
    public enum MenuIds { ExitMenu = 1, SimpleInputMenu = 2, SettingsMenu =3};
    /// <summary>
    /// Keys of the shared dictionary: the 200s belong to text input and 300 to settings.
    /// </summary>
    public enum MenuParamIds
    {
        SimpleInputSentenceTextEn = 200,
        SimpleInputSentenceTextEnDefault = 201,
        SimpleInputSentenceTextJp = 202,
        SimpleInputModified = 203,
        SettingSpeakSpeed = 300,
    }

    [SerializeField, Header("Root")] private GameObject rootGameObject;
    [SerializeField, Header("シンプルインプット")] private GameObject simpleInputMenuGameObject;
    [SerializeField] InputField simpleInputField;
    [SerializeField, Header("終了メニュー")] private GameObject exitMenuGameObject;
    [SerializeField, Header("設定メニュー")] private GameObject SettingsMenuGameObject;
    [SerializeField] Slider settingSpeakSpeedSlider;
    [SerializeField] Toggle settingClickSoundToggle;

    /// <summary>
    /// This is the same dictionary object the caller passed in, so writes here are visible to the
    /// caller.
    /// </summary>
    private Dictionary<MenuParamIds, object> paramsDic;
    private Action okClickAction;
    private Action cancelClickAction;

    /// <summary>
    /// The initial texts are what OpenMenu showed; OK compares the field against them to set
    /// SimpleInputModified.
    /// </summary>
    private string initialSentenceTextEn;
    /// <summary>
    /// The default texts are what reset restores and what end-of-edit compares against.
    /// </summary>
    private string defaultSentenceTextEn;
    private string initialSentenceTextJa;
    private string defaultSentenceTextJa;
    /// <summary>
    /// The selection saved at end of edit, which paste uses; both are 0 before any edit.
    /// </summary>
    int anchorPos = 0, focusPos = 0;

    void Start()
    {
        // The overlay stays hidden until OpenMenu is called.
        rootGameObject.SetActive(false);
    }

    void Update()
    {
    }

    /// <summary>
    /// メニュー開く
    /// </summary>
    public void OpenMenu(MenuIds menuId, Dictionary<MenuParamIds, object> menuParamsDic, Action okAction, Action cancelAction,
        string textJa = null)
    {
        // For a defined id, exactly one of the three menus is active.
        exitMenuGameObject.SetActive(menuId == MenuIds.ExitMenu);
        simpleInputMenuGameObject.SetActive(menuId == MenuIds.SimpleInputMenu);
        SettingsMenuGameObject.SetActive(menuId == MenuIds.SettingsMenu);

        // パラメータを設定する
        paramsDic = menuParamsDic;

        if (menuId == MenuIds.SimpleInputMenu)
        {
            // The English key gates both branches; the non-Japanese branch reads the Jp entry
            // instead.
            if (paramsDic.ContainsKey(MenuParamIds.SimpleInputSentenceTextEn))
            {
                if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
                {
                    initialSentenceTextEn = paramsDic[MenuParamIds.SimpleInputSentenceTextEn] as string;
                    simpleInputField.text = initialSentenceTextEn;
                }
                else
                {
                    initialSentenceTextJa = paramsDic[MenuParamIds.SimpleInputSentenceTextJp] as string;
                    simpleInputField.text = initialSentenceTextJa;
                }
                // フォーカスする
                StartCoroutine(DelaySelectCoroutine());
            }

            if (paramsDic.ContainsKey(MenuParamIds.SimpleInputSentenceTextEnDefault))
            {
                if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
                {
                    defaultSentenceTextEn = paramsDic[MenuParamIds.SimpleInputSentenceTextEnDefault] as string;
                }
                else
                {
                    // The EnDefault key supplies the default for both languages.
                    defaultSentenceTextJa = paramsDic[MenuParamIds.SimpleInputSentenceTextEnDefault] as string;
                }
                    
            }
        }
        else if (menuId == MenuIds.SettingsMenu)
        {
            if (paramsDic.ContainsKey(MenuParamIds.SettingSpeakSpeed))
            {
                // The stored value must be a boxed int, or the unboxing cast throws
                // InvalidCastException.
                settingSpeakSpeedSlider.value = (int)paramsDic[MenuParamIds.SettingSpeakSpeed];
                // The toggle is synced from Commons only when the speed key is present.
                settingClickSoundToggle.isOn = Commons.isEnableClickSound;
            }
        }

        okClickAction = okAction;
        cancelClickAction = cancelAction;

        // The root is shown only after the menu contents are set.
        rootGameObject.SetActive(true);
    }
    private IEnumerator DelaySelectCoroutine()
    {
        // Waits one frame so the newly activated field can take focus, then a second frame before
        // placing the caret at the end with no selection.
        yield return null;
        simpleInputField.Select();
        yield return null;
        simpleInputField.selectionAnchorPosition = simpleInputField.text.Length;
        simpleInputField.selectionFocusPosition = simpleInputField.text.Length;
    }

    /// <summary>
    /// メニュー閉じる
    /// </summary>
    public void CloseMenu()
    {
        // Clearing the callbacks stops a later click from running an old action.
        okClickAction = null;
        cancelClickAction = null;

        rootGameObject.SetActive(false);
    }

    /// <summary>
    /// OKクリック
    /// </summary>
    /// <param name="menuIdNum"></param>
    public void OnOkClickFunc(int menuIdNum)
    {
        // Undefined ids from UI buttons are rejected. Only SimpleInputMenu and SettingsMenu act
        // here; OK on another menu leaves it open.
        if (!Enum.IsDefined(typeof(MenuIds), menuIdNum))
        {
            Debug.LogError($"OnOkClickFunc({menuIdNum}) : 不当なメニューID");
            return;
        }

        if (menuIdNum == (int)MenuIds.SimpleInputMenu || menuIdNum == (int)MenuIds.SettingsMenu)
        {
            // SimpleInputModified is true when the field differs from the text OpenMenu showed; it
            // is written for the settings menu as well.
            if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
            {
                paramsDic[MenuParamIds.SimpleInputModified] = initialSentenceTextEn != simpleInputField.text;
            }
            else
            {
                paramsDic[MenuParamIds.SimpleInputModified] = initialSentenceTextJa != simpleInputField.text;
            }

            // The callback runs before CloseMenu, while the callbacks are still stored.
            okClickAction?.Invoke();
            CloseMenu();
        }
    }

    /// <summary>
    /// Cancelクリック
    /// </summary>
    /// <param name="menuIdNum"></param>
    public void OnCancelClickFunc(int menuIdNum)
    {
        if (!Enum.IsDefined(typeof(MenuIds), menuIdNum))
        {
            Debug.LogError($"OnCancelClickFunc({menuIdNum}) : 不当なメニューID");
            return;
        }
        // Cancel acts only on the text-input menu; the exit and settings menus stay open.
        if (menuIdNum == (int)MenuIds.SimpleInputMenu)
        {
            cancelClickAction?.Invoke();
            CloseMenu();
        }
    }

    /// <summary>
    /// 入力が終了した
    /// </summary>
    /// <param name="s"></param>
    public void OnEndEditFunc(string s)
    {
        Debug.Log($">>>>>>>>>>>>>> OnEndEditFunc({s})");

        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            // Unlike OK, this compares against the default text, and it also stores the field text
            // and the selection for a later paste.
            paramsDic[MenuParamIds.SimpleInputModified] = defaultSentenceTextEn != simpleInputField.text;
            paramsDic[MenuParamIds.SimpleInputSentenceTextEn] = simpleInputField.text;
        }
        else
        {
            paramsDic[MenuParamIds.SimpleInputModified] = defaultSentenceTextJa != simpleInputField.text;
            paramsDic[MenuParamIds.SimpleInputSentenceTextJp] = simpleInputField.text;
        }
        anchorPos = simpleInputField.selectionAnchorPosition;
        focusPos = simpleInputField.selectionFocusPosition;
    }

    /// <summary>
    /// Resetボタンをクリックした
    /// </summary>
    public void OnResetTextButtonClickFunc()
    {
        StartCoroutine(ResetTextCoroutine());
    }
    private IEnumerator ResetTextCoroutine()
    {
        // Focuses the field and waits a frame before replacing the text.
        simpleInputField.Select();
        yield return null;

        if (PlayerPrefs.GetString("LANGAGE", "NULL") == "JAPANESE")
        {
            simpleInputField.text = defaultSentenceTextEn;
        }
        else
        {
            simpleInputField.text = defaultSentenceTextJa;
        }
        simpleInputField.selectionAnchorPosition = simpleInputField.text.Length;
        simpleInputField.selectionFocusPosition = simpleInputField.text.Length;
    }

    /// <summary>
    /// クリップボードから貼り付けた
    /// </summary>
    public void OnClipClickFunc()
    {
        // An empty or null clipboard does nothing.
        string clipText = GUIUtility.systemCopyBuffer;
        if (!string.IsNullOrEmpty(clipText))
        {
            StartCoroutine(PasteTextCoroutine(clipText));
        }
    }
    private IEnumerator PasteTextCoroutine(string s)
    {
        simpleInputField.Select();
        yield return null;

        string t = simpleInputField.text;
        string t0 = t.Substring(0, Math.Min(anchorPos, focusPos)).Trim();
        string t1 = t.Substring(Math.Max(anchorPos, focusPos)).Trim();
        if (t1.Length == 0 && t0.Length > 0 && t0[t0.Length - 1] == '.')
        {
            t0 = t0.TrimEnd('.').Trim();
            t1 = ".";
        }
        var sp1 = t0.Length > 0 ? " " : "";
        // No space is added before t1 when nothing or only a period follows.
        var sp2 = ((t1.Length == 0 || (t1.Length == 1 && t1[0] == '.')) ? "" : " ");
        Debug.Log($"start={anchorPos}, end={focusPos}, t='{t}', t0='{t0}', t1='{t1}'");

        simpleInputField.text = t0 + sp1 + s + sp2 + t1;

        // Leaves the caret at the end of the new text.
        simpleInputField.selectionAnchorPosition = simpleInputField.text.Length;
        simpleInputField.selectionFocusPosition = simpleInputField.text.Length;
    }

    /// <summary>
    /// 速度設定のスライダーが変更された.
    /// </summary>
    public void OnSpeakSpeedSliderValueChanged()
    {
        // The slider value is truncated to an int before it is stored.
        paramsDic[MenuParamIds.SettingSpeakSpeed] = (int)settingSpeakSpeedSlider.value;
    }

    public void OnClickSoundToggleChanged()
    {
        // The click plays after the change: audible when turning on, silent when turning off.
        Commons.isEnableClickSound = settingClickSoundToggle.isOn;

        SimpleSoundManager.Instance.ButtonClickSePlay();
    }
}
