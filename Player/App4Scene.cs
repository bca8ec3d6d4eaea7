// Scene APP4 (Quick Quiz): the manager, the two round canvases (inactive until a level is chosen)
// with their cards, and the top canvas with its time toggles, level groups, loading panel and
// settings. The round canvases come first, so while one is shown over the top canvas its buttons
// take the clicks, as the canvas drawn in front does. A card's Text sits on the card itself, so
// `show` prints each card's name with its text.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class App4Scene
    {
        [Scene("APP4")]
        public static void Build()
        {
            var manager = Obj<QuickQuizAppManager>("QuickQuizAppManager");
            Obj<DataShareUtils>("DataShareUtils");

            // 文章: 20 枚のカード
            var main = Obj("MainCanvas", null, false);
            var round = main.AddComponent<MainCanvas>();
            round.Main = main;
            var content = Obj("ContentPearent", main);
            for (int i = 1; i <= 20; i++)
            {
                var card = Card<ButtonQustion>("Card" + i, content);
                card.text = card.gameObject.AddComponent<Text>();
                card.Parent = content;
            }
            manager.ClerTime = RoundParts(main, round, "ClerTime");
            manager.CleargameObject = round.Clera;

            // 絵と単語: 10 枚の絵と 10 枚の単語
            var main2 = Obj("MainCanvas2", null, false);
            var round2 = main2.AddComponent<MainCanvas2>();
            round2.Main = main2;
            var pictures = Obj("ContentPearent", main2);
            var words = Obj("ContentPearent2", main2);
            for (int i = 1; i <= 10; i++)
            {
                var picture = Card<ButtonQustion2>("Picture" + i, pictures);
                picture.image = picture.GetComponent<Image>();
                var word = Card<ButtonQustion2>("Word" + i, words);
                word.text = word.gameObject.AddComponent<Text>();
                picture.Parent = word.Parent = pictures;
                picture.Parent2 = word.Parent2 = words;
            }
            manager.ClerTime2 = RoundParts(main2, round2, "ClerTime2");
            manager.CleargameObject2 = round2.Clera;

            var root = Obj("TopCanvas");
            var top = root.AddComponent<TopCanvas>();
            var times = root.AddComponent<ToggleGroup>();
            foreach (var name in new[] { "sec30", "sec45", "sec60" }) Obj<Toggle>(name, root).group = times;
            var nolimit = Obj<Toggle>("nolimit", root);
            nolimit.isOn = true;
            nolimit.group = times;
            Btn(root, top, nameof(TopCanvas.OnClickSwich));
            var levels = Obj("Object", root);
            for (int n = 1; n <= 6; n++) Btn(Obj("L" + n, levels), top, "OnClickLevel" + n);
            var pictureLevels = Obj("Object2", root, false);
            foreach (var m in new[] { "OnClickJp", "OnClickEn", "OnClickJp2", "OnClickEn2", "OnClickJp3", "OnClickEn3" }) Btn(pictureLevels, top, m);
            Settings(root, top);
            Btn(root, top, nameof(TopCanvas.OnUrlButtonClickFunc));
            Btn(root, top, nameof(TopCanvas.BackTOP));
            Label("Loadtext", Obj("Load", root), "");
            top.MainCanvas = main;
            top.MainCanvas2 = main2;
            Bind(top, root);
        }

        /// <summary>A card: the component, its Image and a Button that calls its OnClick.</summary>
        private static T Card<T>(string name, GameObject parent) where T : MonoBehaviour
        {
            var card = Obj<T>(name, parent);
            card.gameObject.AddComponent<Image>();
            Wire(card.gameObject.AddComponent<Button>().onClick, card, "OnClick");
            return card;
        }

        /// <summary>What both rounds hold besides their cards; returns the clear panel's time text.</summary>
        private static Text RoundParts(GameObject canvas, MonoBehaviour round, string clearTime)
        {
            foreach (var name in new[] { "level", "SubTitle", "Timer", "FastestTime" }) Label(name, canvas, "");
            Label("SpeakLunText", canvas, "English");
            foreach (var m in new[] { "OnFukidasiClickFunc", "ChangeLanguage", "onClickReset", "OnClickTop", "OnUrlButtonClickFunc" }) Btn(canvas, round, m);
            Settings(canvas, round);
            var time = Label(clearTime, Label("Clera", canvas, "CLEAR", false).gameObject, "");
            Label("Fild", canvas, "TIME UP", false);
            Bind(round, canvas);
            return time;
        }

        /// <summary>The settings button and its panel with the speaking-speed slider.</summary>
        private static void Settings(GameObject parent, MonoBehaviour owner)
        {
            Btn(parent, owner, "onSettings");
            var slider = Obj<Slider>("settingSpeakSpeedSlider", Obj("Setting", parent, false));
            slider.minValue = 1;
            slider.maxValue = 3;
            slider.value = 1;
            Wire(slider.onValueChanged, owner, "OnSpeakSpeedSliderValueChanged");
        }
    }
}
