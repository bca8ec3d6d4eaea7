// Scene APP3 (Super Quick): the word lists' manager, the speech share and one SuperQuickMain with
// the fields, dropdowns, toggle, slider and buttons it names; each button calls the handler it is
// named after, each dropdown the handler its name implies.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class App3Scene
    {
        [Scene("APP3")]
        public static void Build()
        {
            // The manager is created first and not kept; nothing below refers to it.
            Obj<SuperQuickAppManager>("SuperQuickAppManager");
            Obj<DataShareUtils>("DataShareUtils");
            var root = Obj("SuperQuickMain");
            var main = root.AddComponent<SuperQuickMain>();

            Obj<InputField>("MainInput", root);
            Obj<InputField>("SubInput", root);
            // 疑問詞・主語・助動詞・助動詞2・動詞: 選んだ後に文を引き直さないハンドラには ChangeValue を続ける
            Drop("InterrogativeDropdown", root, main, nameof(SuperQuickMain.ChangeInterrogative), true);
            Drop("SubjectDropdown", root, main, nameof(SuperQuickMain.ChangeSubject));
            var auxiliaryVerbArea = Obj("AuxiliaryVerbArea", root);
            Drop("AuxiliaryVerbDropdown", auxiliaryVerbArea, main, nameof(SuperQuickMain.ChangeAuxiliaryVerb));
            // The second auxiliary-verb dropdown sits in the same area as the first but is
            // switched off immediately after creation.
            Drop("AuxiliaryVerbDropdown2", auxiliaryVerbArea, main, nameof(SuperQuickMain.ChangeAuxiliaryVerb2)).gameObject.SetActive(false);
            Drop("VerbDropdown", root, main, nameof(SuperQuickMain.ChangeVerb), true);
            var doing = Obj<Toggle>("DoingToggle", root, false);
            // The toggle calls ChangeValue directly, with no handler of its own in between.
            Wire(doing.onValueChanged, main, nameof(SuperQuickMain.ChangeValue));
            Label("VerbDoingText", doing.gameObject, "doing");

            // ラベルはボタンを押すと切り替わる先（言語は今話す言語）
            Label("TypeButtonText", Btn(root, main, nameof(SuperQuickMain.ChangeType)).gameObject, "漢字");
            Label("SpeakLunText", Btn(root, main, nameof(SuperQuickMain.ChangeLanguage)).gameObject, "英語");
            Label("MainInputText", Btn(root, main, nameof(SuperQuickMain.OnClickMainInputActiv)).gameObject, "OFF");
            Label("SubInputText", Btn(root, main, nameof(SuperQuickMain.OnClickSubnputActiv)).gameObject, "OFF");
            string[] onOff = { "", "2", "3", "4" };
            // The suffixes "", 2, 3 and 4 pair label TropDownOnoffText with DropdownOnOff,
            // TropDownOnoffText2 with DropdownOnOff2, and so on, so four buttons share one
            // pattern.
            foreach (var n in onOff) Label("TropDownOnoffText" + n, Btn(root, main, "DropdownOnOff" + n).gameObject, "OFF");
            Label("TextText", root, "");

            // ふきだし
            Btn(Obj<Animator>("fukidasiAnimator", root).gameObject, main, nameof(SuperQuickMain.OnFukidasiClickFunc));

            // 設定
            Btn(root, main, nameof(SuperQuickMain.onSettings));
            var slider = Obj<Slider>("settingSpeakSpeedSlider", Obj("Setting", root, false));
            // The range 1 to 3 and the start value 1 are set before the listener is wired, so none
            // of these assignments reaches the handler.
            slider.minValue = 1;
            slider.maxValue = 3;
            slider.value = 1;
            Wire(slider.onValueChanged, main, nameof(SuperQuickMain.OnSpeakSpeedSliderValueChanged));

            Btn(root, main, nameof(SuperQuickMain.OnUrlButtonClickFunc));
            Btn(root, main, nameof(SuperQuickMain.BackTOP));

            Bind(main, root);
        }

        private static Dropdown Drop(string name, GameObject parent, SuperQuickMain main, string handler, bool thenChangeValue = false)
        {
            var d = Obj<Dropdown>(name, parent);
            Wire(d.onValueChanged, main, handler);
            // It is added after the specific handler, so on each change ChangeValue runs second,
            // because runtime listeners are called in the order they were added.
            if (thenChangeValue) Wire(d.onValueChanged, main, nameof(SuperQuickMain.ChangeValue));
            return d;
        }
    }
}
