/*
 * Drives scene APP3, where dropdowns for question word, subject, helper verb, second helper and
 * verb build one English sentence in MainInput and its Japanese in SubInput. Line returns the
 * first screen line for a named control, or null when that control is hidden, and Sentence checks
 * both inputs at once. Dropdown indices count from the ----- entry at 0. Each choice can rebuild
 * the other lists, so a later index depends on the selections made before it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace QuickApps.Tests
{
    /// <summary>Super Quick (scene APP3), one test a job, driven through the Player's scene.</summary>
    public class App3Tests
    {
        /// <summary>
        /// Matching the name followed by " [" or ":" keeps AuxiliaryVerbDropdown from matching the
        /// line of AuxiliaryVerbDropdown2, and the \r trim lets the Equal checks compare whole
        /// lines.
        /// </summary>
        private static string Line(Harness h, string name) =>
            h.Show().Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(name + " [") || l.StartsWith(name + ":"));

        private static void Sentence(Harness h, string en, string jp)
        {
            Assert.Equal("MainInput [input]: " + en, Line(h, "MainInput"));
            Assert.Equal("SubInput [input]: " + jp, Line(h, "SubInput"));
        }

        [Fact]
        public void StartCopiesTablesAndFillsDefaults()
        {
            // 主語・疑問詞・助動詞の表は末尾に空行を持つ (読み飛ばされる)
            using var h = new Harness("APP3", RuntimePlatform.IPhonePlayer);
            // On a phone platform the start copies 14 CSV tables under SuperQuick/Stg in the data
            // directory.
            string copy = Path.Combine(h.DataDir, "StreamingAssets", "Datas", "Csv", "SuperQuick", "Stg");
            Assert.Equal(14, Directory.GetFiles(copy, "*.csv", SearchOption.AllDirectories).Length);
            Assert.Equal("InterrogativeDropdown [dropdown 4]: ----- | What | Where | Who with | How | When | Why | How many times | How long | Who", Line(h, "InterrogativeDropdown"));
            Assert.Equal("SubjectDropdown [dropdown 2]: ----- | I | you | he", Line(h, "SubjectDropdown"));
            Assert.Equal("AuxiliaryVerbDropdown [dropdown 0]: ----- | can | will | have to | want to", Line(h, "AuxiliaryVerbDropdown"));
            Assert.Equal("VerbDropdown [dropdown 1]: ----- | are | eat | does | did", Line(h, "VerbDropdown"));
            // The defaults trace to this sentence: question index 4 is How, subject 2 is you,
            // helper 0 is none and verb 1 is are, giving How are you?
            Sentence(h, "How are you?", "あなたはげんきですか？");
        }

        [Fact]
        public void ChoicesShowTheirSentenceOrUnavailable()
        {
            using var h = new Harness("APP3");
            h.Do("select InterrogativeDropdown 1");
            // What with are has no row, so both inputs show the unavailable text.
            Sentence(h, "UNAVAILABLE", "組み合わせがありません。");
            h.Do("toggle DoingToggle");
            // The doing toggle turns the same choice into a progressive question.
            Sentence(h, "What are you doing?", "あなたはなにをしていますか？");
            h.Do("select VerbDropdown 2");
            // Verb 2 is eat, and the English takes do-support.
            Sentence(h, "What do you eat?", "あなたはなにをたべますか？");
            h.Do("select AuxiliaryVerbDropdown 1");
            h.Do("select VerbDropdown 1");
            // With What chosen, the verb list after can is ----- | eat (see
            // HelperOffersBeSecondHelperAndDoing), so index 1 is eat.
            Sentence(h, "What can you eat?", "あなたはなにをたべられますか？");
        }

        [Fact]
        public void SubjectRebuildsListsAndWhoAloneTakesThirdPerson()
        {
            using var h = new Harness("APP3");
            h.Do("select SubjectDropdown 3");
            // Subject he rebuilds both lists in third-person forms.
            Assert.Equal("VerbDropdown [dropdown 1]: ----- | is | eats | does | did", Line(h, "VerbDropdown"));
            Assert.Equal("AuxiliaryVerbDropdown [dropdown 0]: ----- | can | will | has to | wants to", Line(h, "AuxiliaryVerbDropdown"));
            h.Do("select SubjectDropdown 2");
            h.Do("select InterrogativeDropdown 9");
            h.Do("select SubjectDropdown 0");
            // With Who chosen, clearing the subject still leaves the third-person lists, as Who
            // stands in the subject's place.
            Assert.Equal("VerbDropdown [dropdown 1]: ----- | is | eats | does | did", Line(h, "VerbDropdown"));
            Assert.EndsWith("| has to | had to", Line(h, "AuxiliaryVerbDropdown"));
            h.Do("select VerbDropdown 2");
            // Verb 2 of that list is eats, so Who leads the sentence.
            Sentence(h, "Who eats it?", "だれがそれをたべますか？");
        }

        [Fact]
        public void HelperOffersBeSecondHelperAndDoing()
        {
            using var h = new Harness("APP3");
            h.Do("select AuxiliaryVerbDropdown 1");
            // With How, choosing can offers eat and be, and the verb stays at index 1.
            Assert.Equal("VerbDropdown [dropdown 1]: ----- | eat | be", Line(h, "VerbDropdown"));
            h.Do("select InterrogativeDropdown 1");
            h.Do("select AuxiliaryVerbDropdown 0");
            h.Do("select AuxiliaryVerbDropdown 1");
            // With What, be drops out and the verb falls back to -----.
            Assert.Equal("VerbDropdown [dropdown 0]: ----- | eat", Line(h, "VerbDropdown"));
            h.Do("select AuxiliaryVerbDropdown 2");
            h.Do("select VerbDropdown 2");
            // After will the doing toggle appears, switched off.
            Assert.Equal("DoingToggle [toggle]: off", Line(h, "DoingToggle"));
            h.Do("select AuxiliaryVerbDropdown 4");
            Assert.Null(Line(h, "DoingToggle"));
            // want to hides the doing toggle and shows the second helper dropdown, already on be
            // able to.
            Assert.Equal("AuxiliaryVerbDropdown2 [dropdown 1]: ----- | be able to | start to | keep", Line(h, "AuxiliaryVerbDropdown2"));
            h.Do("select VerbDropdown 1");
            // Both helpers stack before the verb: want to, be able to, eat.
            Sentence(h, "What do you want to be able to eat?", "あなたはなにをたべられるようになりたいですか？");
        }

        [Fact]
        public void HowLongSwapsInHowListAndDashesRestoreIt()
        {
            using var h = new Harness("APP3");
            h.Do("select InterrogativeDropdown 8");
            // How long swaps in the How sublist, with How long selected at index 2.
            Assert.Equal("InterrogativeDropdown [dropdown 2]: ----- | How | How long | How much -1 | How much -2 | How old -1 | How old -2 | How tall | How fast | How far -1 | How far -2 | How far -3 | How late", Line(h, "InterrogativeDropdown"));
            h.Do("select InterrogativeDropdown 7");
            Sentence(h, "How tall are you ?", "あなたはどのくらいせがたかいのですか？");
            // Index 7 of the sublist is How tall, and its subject list shrinks to -----.
            Assert.Equal("SubjectDropdown [dropdown 0]: -----", Line(h, "SubjectDropdown"));
            h.Do("select InterrogativeDropdown 0");
            // Choosing ----- restores the full question list.
            Assert.EndsWith("| How many times | How long | Who", Line(h, "InterrogativeDropdown"));
        }

        [Fact]
        public void TypeLanguageAndSpeechBubble()
        {
            using var h = new Harness("APP3", RuntimePlatform.IPhonePlayer);
            h.Do("click ChangeType");
            // ChangeType switches the Japanese to kanji.
            Sentence(h, "How are you?", "あなたは元気ですか？");
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 1] How are you?", h.Do("click OnFukidasiClickFunc"));
            h.Do("click ChangeLanguage");
            Assert.DoesNotContain("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            h.Do("wait 2");
            // Speech keeps the two-second gap seen in APP2, and the Japanese is spoken from the
            // kanji text.
            Assert.Contains("[TextToSpeech ja_JP pitch 1 rate 1] あなたは元気ですか？", h.Do("click OnFukidasiClickFunc"));
        }

        [Fact]
        public void ShowHideButtonsSettingsAndSite()
        {
            using var h = new Harness("APP3", RuntimePlatform.IPhonePlayer);
            // want to is chosen first so that the second helper dropdown exists and can be checked
            // while hidden and when shown again.
            h.Do("select AuxiliaryVerbDropdown 4");
            // The buttons hide both inputs and all four dropdown groups, and onSettings opens the
            // settings panel.
            foreach (var b in new[] { "OnClickMainInputActiv", "OnClickSubnputActiv", "DropdownOnOff", "DropdownOnOff2", "DropdownOnOff3", "DropdownOnOff4", "onSettings" }) h.Do("click " + b);
            string screen = h.Show();
            Assert.DoesNotContain("[input]", screen);
            Assert.DoesNotContain("[dropdown", screen);
            Assert.Contains("TropDownOnoffText3: ON", screen);
            h.Do("slide settingSpeakSpeedSlider 2");
            Assert.Contains("rate 2]", h.Do("click OnFukidasiClickFunc"));
            h.Do("click OnClickMainInputActiv");
            // Group 3 holds both helper dropdowns, so showing it again brings back
            // AuxiliaryVerbDropdown and AuxiliaryVerbDropdown2.
            h.Do("click DropdownOnOff3");
            // A second onSettings closes the settings, so the slider line is gone.
            h.Do("click onSettings");
            screen = h.Show();
            Assert.Contains("MainInput [input]", screen);
            Assert.Contains("AuxiliaryVerbDropdown [dropdown", screen);
            Assert.Contains("AuxiliaryVerbDropdown2 [dropdown", screen);
            Assert.DoesNotContain("[slider", screen);
            // The site button goes through Application.OpenURL, which here prints the address.
            Assert.Contains("[OpenURL] https://www.learning-site.example/", h.Do("click OnUrlButtonClickFunc"));
        }
    }
}
