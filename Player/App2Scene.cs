// Scene APP2 (Quick Questions): the app manager, the desktop speech share and QuickQuestionsMain
// with its four wheels (English/Japanese subject and sentence), level dropdowns, verb/adjective
// panel, phrase menus, speech bubble and settings; each button calls the handler it is named after.
// The wheels are the area clones (drag En_SubjeskWheel(Clone) 80 moves a wheel one word); the
// panel's entries share one name (click VerdPanelPrefav(Clone)#2 picks the second).
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class App2Scene
    {
        /// <summary>
        /// Option texts for both level dropdowns, in order, so a dropdown value of 0, 1 or 2 stands
        /// for Lv1, Lv2 or Lv3.
        /// </summary>
        private static readonly string[] Levels = { "Lv1", "Lv2", "Lv3" };

        [Scene("APP2")]
        public static void Build()
        {
            // The app manager is created before the main component and linked to it only
            // afterwards, once main exists.
            var manager = Obj<QuickQuestionsAppManager>("QuickQuestionsAppManager");
            Obj<DataShareUtils>("DataShareUtils");
            var root = Obj("QuickQuestionsMain");
            var main = root.AddComponent<QuickQuestionsMain>();
            manager.main = main;

            // 英語・日本語のホイール（主語・文章）
            var en = Obj("EnText", root);
            // Each wheel's two prefabs take their names from this argument, so En_Subjesk yields
            // En_SubjeskWord and En_SubjeskWheel; the Commands drag targets clones of the second.
            Wheel("En_Subjesk", en);
            Wheel("En_Object", en);
            var jp = Obj("JpText", root);
            Wheel("Jp_Subjesk", jp);
            Wheel("Jp_Object", jp);
            // Both On/Off buttons start with the label Off, and each writes into its own Text
            // child.
            Label("EnOnoffText", Btn(root, main, nameof(QuickQuestionsMain.OnClick_En_ShowOn_Off)).gameObject, "Off");
            Label("JpOnoffText", Btn(root, main, nameof(QuickQuestionsMain.OnClick_Jp_ShowOn_Off)).gameObject, "Off");

            // The dropdown passes the chosen index (0 to 2, see Levels) to ChangeLevelDropDown.
            Level("LevelDropDown", root, main, nameof(QuickQuestionsMain.ChangeLevelDropDown));
            Label("KeigoButtonText", Btn(root, main, nameof(QuickQuestionsMain.OnClickKeigoHyouzyun)).gameObject, "丁寧語");
            Label("TypeButtonText", Btn(root, main, nameof(QuickQuestionsMain.ChangeType)).gameObject, "漢字");

            // 吹き出し（しゃべる）と話す言語
            Btn(root, main, nameof(QuickQuestionsMain.OnFukidasiClickFunc));
            Label("SpeakLunText", Btn(root, main, nameof(QuickQuestionsMain.ChangeLanguage)).gameObject, "英語");

            // フレーズ選択
            Btn(root, main, nameof(QuickQuestionsMain.OnPhraseButton));
            var phrase = Obj("PhraseLunObj", root, false);
            Btn(phrase, main, nameof(QuickQuestionsMain.onPhreseEn));
            Btn(phrase, main, nameof(QuickQuestionsMain.onPhreseJp));
            var phrase2 = Obj("PhraseLunObj2", root, false);
            // For n = 1 to 4 this builds labels PhraseButtonText, PhraseButtonText2, 3 and 4, and
            // handler names onPhrese1 to onPhrese4. The handlers are given as strings, so renaming
            // one is not caught at compile time.
            for (int n = 1; n <= 4; n++)
                Label("PhraseButtonText" + (n == 1 ? "" : n.ToString()), Btn(phrase2, main, "onPhrese" + n).gameObject, "");

            // 動詞・形容詞の選択と一覧パネル
            var chooser = Obj("VerdLunObj", root, false);
            // This button's target is the VerdLunObj GameObject itself, not a script. Clicking it
            // calls SetActive(true) on the chooser, and the button is given an explicit name
            // because no handler name fits.
            Btn(root, chooser, nameof(GameObject.SetActive), "VerdLunObj.SetActive", true, true);
            Btn(chooser, main, nameof(QuickQuestionsMain.OnjapaneseVerd));
            Btn(chooser, main, nameof(QuickQuestionsMain.OnjapaneseAdjectiv));
            var panel = Obj("VerdPanel", root, false);
            Obj("VerdPanelContents", panel);
            // The panel's type button starts with a different label from the root TypeButton. It
            // is named TypeButton2 explicitly, so the two never share a name.
            Label("TypeButtonText2", Btn(panel, main, nameof(QuickQuestionsMain.ChangeType2), "TypeButton2", false).gameObject, "ひらがな");
            Label("KeigoButtonText2", Btn(panel, main, nameof(QuickQuestionsMain.OnClickKeigoHyouzyun2)).gameObject, "丁寧語");
            Level("LevelDropDown2", panel, main, nameof(QuickQuestionsMain.ChangeLevelDropDown2));
            Btn(panel, main, nameof(QuickQuestionsMain.OnCloseVerdPanel));
            // VerdPanelPrefav is built as a prefab and handed to main, which clones it. Every
            // clone keeps one name, so Commands must address the entries as
            // VerdPanelPrefav(Clone)#N.
            var item = Prefab("VerdPanelPrefav");
            var itemScript = item.AddComponent<QuickQuestionsVertPrefav>();
            itemScript.text = Label("text", item, "");
            // The Button is put on the prefab and wired to that prefab's own script, so each clone
            // reports a click on itself.
            Wire(item.AddComponent<Button>().onClick, itemScript, nameof(QuickQuestionsVertPrefav.OnClickButton));
            main.VerdPanelPrefav = item;

            // 設定
            Btn(root, main, nameof(QuickQuestionsMain.onSettings));
            var setting = Obj("Setting", root, false);
            var slider = Obj<Slider>("settingSpeakSpeedSlider", setting);
            // The value is set before the listener is wired, so this first assignment never calls
            // OnSpeakSpeedSliderValueChanged.
            slider.value = 1;
            Wire(slider.onValueChanged, main, nameof(QuickQuestionsMain.OnSpeakSpeedSliderValueChanged));
            Label("MainInputText", Btn(setting, main, nameof(QuickQuestionsMain.OnClickMainInputActiv)).gameObject, "ON");
            Label("SubInputText", Btn(setting, main, nameof(QuickQuestionsMain.OnClickSubnputActiv)).gameObject, "ON");
            // onSettings is wired a second time, from inside Setting. Both buttons then carry the
            // same name, and a click finds the first active match; NAME#2 skips that first match.
            Btn(setting, main, nameof(QuickQuestionsMain.onSettings));
            Btn(root, main, nameof(QuickQuestionsMain.OnUrlButtonClickFunc));
            Btn(root, main, nameof(QuickQuestionsMain.BackTOP));

            // Bind runs last, after every child above has been created.
            Bind(main, root);
        }

        /// <summary>A wheel: the SVO controller, its area prefab and the area's word-part prefab.</summary>
        private static void Wheel(string name, GameObject parent)
        {
            // The wheel's prefabs are set on this controller; it creates the wheel areas from
            // them.
            var svo = Obj<QuickQuestionsUiSvoPartsController>(name, parent);
            svo.wordPartsAreaParent = Obj("wordPartsAreaParent", svo.gameObject);
            // 高さ 240・1語 80：中央と上下 2 語ずつを表示する (エリアの高さは Setup で決まる)
            svo.wordPartsAreaTotalHeight = 240;

            var word = Prefab(name + "Word");
            // A word is 80 high, equal to the area's stepH of 80, so an 80-unit drag advances one
            // word.
            word.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 80);
            var wordScript = word.AddComponent<QuickQuestionsUiWordPartsController>();
            var parts = Obj("partsGameObject", word);
            // The private fields are set by name, so a renamed field in the controller breaks only
            // at runtime.
            Set(wordScript, "partsGameObject", parts);
            Set(wordScript, "panelImage", Obj<Image>("panelImage", parts));
            Set(wordScript, "wordText", Obj<Text>("wordText", parts));

            var area = Prefab(name + "Wheel");
            area.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 160);
            var areaScript = area.AddComponent<QuickQuestionsUiWordPartsAreaController>();
            Set(areaScript, "parentGameObject", Obj("parentGameObject", area));
            // The area's word prefab is the controller component, not its GameObject.
            Set(areaScript, "wordPartsControllerPrefab", wordScript);
            Set(areaScript, "stepH", 80f);
            svo.wordPartsAreaPrefab = areaScript;
        }

        private static void Level(string name, GameObject parent, QuickQuestionsMain main, string handler)
        {
            var dropdown = Obj<Dropdown>(name, parent);
            // AddOptions appends a list copied from Levels to the dropdown's options.
            dropdown.AddOptions(new System.Collections.Generic.List<string>(Levels));
            Wire(dropdown.onValueChanged, main, handler);
        }
    }
}
