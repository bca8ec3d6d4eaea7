// Scene Resident (the sentence creator's resident objects) and its two main scenes, which
// SimpleSceneManager loads beside it by the saved language. Both main scenes hold the same objects:
// the scripts pick the direction from PlayerPrefs "LANGAGE".
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class ResidentScene
    {
        [Scene("Resident")]
        public static void Build()
        {
            Obj<Resident>("Resident");
            Obj<SimpleSceneManager>("SimpleSceneManager");
            var sound = Obj<SimpleSoundManager>("SimpleSoundManager");
            // 並びは SeIds の順
            Set(sound, "audioClips", new[] { "Subject", "Object", "Verb", "ButtonClick", "VerbSlide" }.Select(n => new AudioClip { name = n }).ToArray());
            // The AudioSource is added to the sound manager's own object.
            Set(sound, "audioSource", sound.gameObject.AddComponent<AudioSource>());
            Obj<DataShareUtils>("DataShareUtils");
        }

        /// <summary>
        /// Both scenes call BuildMain, so they differ only in the scene name they are loaded under.
        /// </summary>
        [Scene("Main_Japanese_to_EngLish")]
        public static void BuildJapaneseToEnglish() => BuildMain();

        [Scene("Main_EngLish_to_Japanese")]
        public static void BuildEnglishToJapanese() => BuildMain();

        private static void BuildMain()
        {
            var root = Obj("GameMainController");
            var main = root.AddComponent<GameMainController>();

            // タイトル (タップで文型を切り替え)
            var title = Obj<UiTitleTextController>("svoTitleController", root);
            Label("titleText", title.gameObject, "SVO");
            // The title button calls the title controller's own handler, and Bind runs after its
            // label and button exist.
            Btn(title.gameObject, title, nameof(UiTitleTextController.OnTitleTextClick));
            Bind(title, title.gameObject);

            // SVOパック: 主語・目的語・動詞のホイール
            var pac = Obj<UiSvoPacController>("svoPacController", root);
            // The third argument names the wheel prefabs, for example SubjectWheel and
            // SubjectWheelWord.
            pac.SubjectPartsController = Parts("SubjectPartsController", pac.gameObject, "SubjectWheel");
            pac.ObjectPartsController = Parts("ObjectPartsController", pac.gameObject, "ObjectWheel");
            pac.VerbPartsController = Parts("VerbPartsController", pac.gameObject, "VerbWheel");

            // 文章エリア
            var area = Obj<UiSentenceAreaController>("uiSentenceAreaController", root);
            Label("sentence", area.gameObject, "");
            var field = Obj<InputField>("sentenceInpufField", area.gameObject);
            // The field is wired twice: end of editing goes to the sentence area, while each
            // change of text goes to the main controller. Setting text from Commands fires the
            // second before the first.
            Wire(field.onEndEdit, area, nameof(UiSentenceAreaController.OnEndEditFunc));
            Wire(field.onValueChanged, main, nameof(GameMainController.OnChangeInput));
            Btn(area.gameObject, area, nameof(UiSentenceAreaController.OnPencilClickFunc));
            Btn(area.gameObject, area, nameof(UiSentenceAreaController.OnClipClickFunc));
            Bind(area, area.gameObject);

            // オーバーレイメニュー
            var menu = Obj<UiOverlayMenuController>("overlayMenuController", root);
            // The root and the exit menu are both created with the flag false; the menus below
            // hang under this root.
            var menuRoot = Obj("rootGameObject", menu.gameObject, false);
            Obj("exitMenuGameObject", menuRoot, false);
            var input = Obj("simpleInputMenuGameObject", menuRoot, false);
            Wire(Obj<InputField>("simpleInputField", input).onEndEdit, menu, nameof(UiOverlayMenuController.OnEndEditFunc));
            // The simple input menu gets OK and Cancel, while the settings menu below gets only
            // OK.
            MenuButtons(input, menu, UiOverlayMenuController.MenuIds.SimpleInputMenu, true);
            Btn(input, menu, nameof(UiOverlayMenuController.OnResetTextButtonClickFunc));
            Btn(input, menu, nameof(UiOverlayMenuController.OnClipClickFunc));
            var settings = Obj("SettingsMenuGameObject", menuRoot, false);
            var slider = Obj<Slider>("settingSpeakSpeedSlider", settings);
            slider.minValue = 1;
            slider.maxValue = 3;
            // The range and the start value are set before wiring, so
            // OnSpeakSpeedSliderValueChanged is not called for them.
            slider.value = 1;
            Wire(slider.onValueChanged, menu, nameof(UiOverlayMenuController.OnSpeakSpeedSliderValueChanged));
            var clickSound = Obj<Toggle>("settingClickSoundToggle", settings);
            // Click sound starts on, and is set before the listener exists, so
            // OnClickSoundToggleChanged is not called for it.
            clickSound.isOn = true;
            Wire(clickSound.onValueChanged, menu, nameof(UiOverlayMenuController.OnClickSoundToggleChanged));
            MenuButtons(settings, menu, UiOverlayMenuController.MenuIds.SettingsMenu, false);
            Bind(menu, menu.gameObject);

            // ボタン (ラベルはコードが読む初期値)
            Label("categoriesButtonText", Btn(root, main, nameof(GameMainController.OnCategoryButtonClickFunc)).gameObject, "C-1");
            Label("kanjiModeButtonText", Btn(root, main, nameof(GameMainController.OnClickSelectKanjiMode)).gameObject, "漢字");
            // The speak handler's button is named voiceSelectButton explicitly, so it is found by
            // that name rather than by OnSpeakButtonClickFunc.
            Label("voiceSelectButtonText", Btn(root, main, nameof(GameMainController.OnSpeakButtonClickFunc), "voiceSelectButton").gameObject, "English Voice");
            Label("ViewButtonText", Btn(root, main, nameof(GameMainController.OnCkickTextView)).gameObject, "非表示");
            Btn(root, main, nameof(GameMainController.OnFukidasiClickFunc));
            // The Animator sits on its own object, apart from the speech-bubble button above.
            Obj<Animator>("fukidasiAnimator", root);
            Btn(root, main, nameof(GameMainController.OnClickPaste));
            Btn(root, main, nameof(GameMainController.OnSettingsButtonClickFunc));
            Btn(root, main, nameof(GameMainController.OnLanguageChangeClickFunc));
            Btn(root, main, nameof(GameMainController.OnMemoButtonClickFunc));
            Btn(root, main, nameof(GameMainController.OnPdfButtonClickFunc));
            Btn(root, main, nameof(GameMainController.OnUrlButtonClickFunc));
            Btn(root, main, nameof(GameMainController.BackTOP));
            Bind(main, root);
        }

        /// <summary>OK (and Cancel) pass the menu's id, as the scene's buttons do.</summary>
        private static void MenuButtons(GameObject parent, UiOverlayMenuController menu, UiOverlayMenuController.MenuIds id, bool cancel)
        {
            // No explicit name is given, and the menu id is passed to the handler as an int, so
            // each menu's OK reports which menu it belongs to.
            Btn(parent, menu, nameof(UiOverlayMenuController.OnOkClickFunc), null, true, (int)id);
            if (cancel) Btn(parent, menu, nameof(UiOverlayMenuController.OnCancelClickFunc), null, true, (int)id);
        }

        /// <summary>
        /// A parts controller with its wheel-area prefab (drag handler, word-part parent, arrows that
        /// call the area clone) and that area's word-part prefab; Setup instantiates the areas.
        /// </summary>
        private static UiSvoPartsController Parts(string name, GameObject parent, string wheel)
        {
            var parts = Obj<UiSvoPartsController>(name, parent);
            Obj<Image>("titleImage", parts.gameObject);
            Label("titleText", parts.gameObject, "");
            Obj("wordPartsAreaParent", parts.gameObject);

            // Here partsGameObject is the word prefab's own object, whereas the APP2 wheels use a
            // child object.
            var word = Prefab(wheel + "Word").AddComponent<UiWordPartsController>();
            Label("wordText", word.gameObject, "");
            Obj<Image>("panelImage", word.gameObject);
            Set(word, "partsGameObject", word.gameObject);
            Bind(word, word.gameObject);

            var area = Prefab(wheel).AddComponent<UiWordPartsAreaController>();
            Obj("parentGameObject", area.gameObject);
            // The arrows are named nextArrowGameObject and prevArrowGameObject and call the area's
            // own handlers, so each area clone steps itself.
            Btn(area.gameObject, area, nameof(UiWordPartsAreaController.OnNextArrowClick), "nextArrowGameObject");
            Btn(area.gameObject, area, nameof(UiWordPartsAreaController.OnPrevArrowClick), "prevArrowGameObject");
            Set(area, "wordPartsControllerPrefab", word);
            Bind(area, area.gameObject);

            // The parts controller receives its area prefab before Bind, and Bind runs only once
            // the prefab chain is complete.
            parts.wordPartsAreaPrefab = area;
            Bind(parts, parts.gameObject);
            return parts;
        }
    }
}
