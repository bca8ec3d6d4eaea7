/*
 * Drives scene APP2 through a Harness with text commands (click, drag, select, slide, wait), then
 * checks the text screen from Show or the output a command returns. Most checks go through
 * Centres, which turns the screen into the centre word of each shown wheel in screen order:
 * English subject, English predicate, Japanese subject, Japanese predicate. One string therefore
 * shows both sentences, and a hidden language drops its two wheels from it. The platform argument
 * matters where phone-only behaviour is checked: the table copy, speech output and the speed
 * slider's range.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace QuickApps.Tests
{
    public class App2Tests
    {
        /// <summary>
        /// Folder under the data directory that should receive the copied tables on a phone
        /// platform; only the first test reads it.
        /// </summary>
        private const string Phone = "StreamingAssets/Datas/Csv/QuickQuestions/stg/";

        /// <summary>The centre word of each shown wheel (each wheel shows centre, two next, two previous).</summary>
        private static string Centres(Harness h) =>
            string.Join(" | ", h.Show().Split('\n').Where(l => l.StartsWith("wordText: ")).Where((l, i) => i % 5 == 0).Select(l => l.Substring(10)));

        [Fact]
        public void StartCopiesTablesAndShowsSubjectsAndDoSentences()
        {
            using var h = new Harness("APP2", RuntimePlatform.IPhonePlayer);
            Assert.True(File.Exists(Path.Combine(h.DataDir, Phone, "Text.csv")));
            // At the start every wheel is on its first row, with the Japanese in kana and the
            // adverb wrapped in a size tag.
            Assert.Equal("I | often do. | わたし | <size=50>よく</size>する。", Centres(h));
            // They is a neighbour word on a subject wheel, not a centre, so only the full screen
            // shows it.
            Assert.Contains("wordText: They", h.Show());
            // 4 つのホイールが Setup の高さ (240) を 5 語ずつで埋める
            Assert.Equal(20, h.Show().Split('\n').Count(l => l.StartsWith("wordText: ")));
        }

        [Fact]
        public void WheelsMoveByWordsTogetherAndSetPersonAndLevel()
        {
            using var h = new Harness("APP2");
            // A drag on the English subject wheel moves the Japanese subject wheel as well, so
            // both centres become he.
            h.Do("drag En_SubjeskWheel(Clone) 100");
            Assert.Equal("He | often does. | かれ | <size=50>よく</size>する。", Centres(h));
            // A drag on the Japanese predicate wheel likewise moves the English one, and the
            // subject stays he.
            h.Do("drag Jp_ObjectWheel(Clone) 160");
            Assert.Equal("He | once did. | かれ | <size=50>むかし</size>した。", Centres(h));
            // The row reached lies in level 1, so the level dropdown follows the wheel.
            Assert.Contains("LevelDropDown [dropdown 1]", h.Show());
        }

        [Fact]
        public void WheelTurnedPastTheEndKeepsItsRowInAShorterList()
        {
            using var h = new Harness("APP2");
            // ちょうど 1 周 (5 行) 回す
            h.Do("drag Jp_ObjectWheel(Clone) 400");
            Assert.Equal("I | often do. | わたし | <size=50>よく</size>する。", Centres(h));
            // 形容詞の文は 3 行
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseAdjectiv");
            h.Do("click VerdPanelPrefav(Clone)#2");
            // The wheel had been turned a full turn past its start, yet in the three-row adjective
            // list it still shows the first row.
            Assert.Equal("I | really am happy. | わたし | <size=50>ほんとうに</size>しあわせだ。", Centres(h));
        }

        [Fact]
        public void KnowAfterHaveBeenIsPresentInPoliteForm()
        {
            using var h = new Harness("APP2");
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseVerd");
            h.Do("click VerdPanelPrefav(Clone)#2");
            h.Do("select LevelDropDown 2");
            h.Do("drag Jp_ObjectWheel(Clone) 80");
            h.Do("click OnClickKeigoHyouzyun");
            // The polite form of this perfect row is the present しっています, and no size-tagged adverb
            // is shown.
            Assert.Equal("I | have known. | わたし | しっています。", Centres(h));
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseVerd");
            // When the verb panel is reopened, it lists the verb in that same polite present form.
            Assert.Contains("text: しっています\n", h.Show());
        }

        [Fact]
        public void LevelDropDownJumpsToFirstRowOfLevel()
        {
            using var h = new Harness("APP2");
            h.Do("select LevelDropDown 2");
            // Choosing a level moves the predicate wheels to that level's first row, and level 0
            // brings back the default row.
            Assert.Equal("I | have already done. | わたし | <size=50>もう</size>した。", Centres(h));
            h.Do("select LevelDropDown 0");
            Assert.Equal("I | often do. | わたし | <size=50>よく</size>する。", Centres(h));
        }

        [Fact]
        public void VerbPanelListsVerbsAndChoosingOneRebuildsSentences()
        {
            using var h = new Harness("APP2");
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseVerd");
            // At first the panel lists verbs in plain kana form.
            Assert.Contains("text: いく\n", h.Show());
            h.Do("click TypeButton2");
            h.Do("click OnClickKeigoHyouzyun2");
            // One press of TypeButton2 followed by the panel's polite button turns the listed
            // items into polite phrases with their adverb.
            Assert.Contains("text: よくいきます\n", h.Show());
            h.Do("click TypeButton2");
            h.Do("click TypeButton2");
            h.Do("select LevelDropDown2 1");
            // Two more presses of TypeButton2 and the panel's own level dropdown set to 1 bring
            // past rows such as once ate into the list.
            Assert.Contains("text: once ate", h.Show());
            h.Do("click VerdPanelPrefav(Clone)#4");
            string screen = h.Show();
            Assert.DoesNotContain("TypeButton2", screen);
            // Choosing entry #4 closes the panel and puts that verb on the wheels, here in kanji
            // and polite form.
            Assert.Equal("I | once ate. | 私 | <size=50>昔</size>食べました。", Centres(h));
        }

        [Fact]
        public void AdjectivePanelChoosesAdjectiveAndCloses()
        {
            using var h = new Harness("APP2");
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseAdjectiv");
            // Panel entries are counted by their text lines, and closing the panel removes all of
            // them.
            Assert.Equal(2, h.Show().Split('\n').Count(l => l.StartsWith("text: ")));
            h.Do("click OnCloseVerdPanel");
            Assert.DoesNotContain("text: ", h.Show());
            h.Do("click VerdLunObj.SetActive");
            h.Do("click OnjapaneseAdjectiv");
            h.Do("click VerdPanelPrefav(Clone)#2");
            Assert.Equal("I | really am happy. | わたし | <size=50>ほんとうに</size>しあわせだ。", Centres(h));
        }

        [Fact]
        public void PhrasesJoinBothSentencesAndDeleteRemovesThem()
        {
            using var h = new Harness("APP2");
            h.Do("click OnPhraseButton");
            h.Do("click onPhreseJp");
            // The Japanese phrase list is open, and its second button reads まいにち.
            Assert.Contains("PhraseButtonText2: まいにち", h.Show());
            h.Do("click onPhrese3");
            // The chosen phrase goes into both sentences, each added part in its own size tag.
            Assert.Equal("I | often do <size=50>my homework every day</size>. | わたし | <size=50>よく</size><size=50>しゅくだいを</size><size=50>まいにち</size>する。", Centres(h));
            h.Do("click OnPhraseButton");
            h.Do("click onPhreseEn");
            h.Do("click onPhrese4");
            // With the English list open, onPhrese4 removes the phrases, and the default sentence
            // comes back.
            Assert.Equal("I | often do. | わたし | <size=50>よく</size>する。", Centres(h));
        }

        [Fact]
        public void KeigoKanjiAndLanguageSwitches()
        {
            using var h = new Harness("APP2");
            h.Do("click OnClickKeigoHyouzyun");
            h.Do("click ChangeType");
            // Polite form and then kanji change only the Japanese pair; the English stays the
            // same.
            Assert.Equal("I | often do. | 私 | <size=50>よく</size>します。", Centres(h));
            Assert.Contains("KeigoButtonText: 普段語", h.Show());
            h.Do("click OnClick_Jp_ShowOn_Off");
            h.Do("click OnClick_En_ShowOn_Off");
            // With both languages hidden no wheel is left, so Centres is empty.
            Assert.Equal("", Centres(h));
            h.Do("click OnClick_Jp_ShowOn_Off");
            // Showing Japanese again brings back only its two centres.
            Assert.Equal("私 | <size=50>よく</size>します。", Centres(h));
            Assert.Contains("JpOnoffText: Off", h.Show());
        }

        [Fact]
        public void BubbleSpeaksSentenceInChosenLanguageOncePerTwoSeconds()
        {
            using var h = new Harness("APP2", RuntimePlatform.IPhonePlayer);
            // On a phone platform a bubble click speaks the English sentence, and the printed line
            // gives locale, pitch and rate.
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 1] I often do.", h.Do("click OnFukidasiClickFunc"));
            h.Do("click ChangeLanguage");
            // A click within two seconds of the last speech says nothing, even after the language
            // was changed.
            Assert.DoesNotContain("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            h.Do("wait 2");
            // The Japanese is spoken from the kanji text with the size tags removed, although the
            // wheels show kana.
            Assert.Contains("[TextToSpeech ja_JP pitch 1 rate 1] 私よくする。", h.Do("click OnFukidasiClickFunc"));
        }

        [Fact]
        public void SettingsSliderSetsSpeedAndButtonsWork()
        {
            using var h = new Harness("APP2", RuntimePlatform.IPhonePlayer);
            h.Do("click onSettings");
            // On a phone the speed slider runs from 1 to 3 and starts at 1, and setting it to 3
            // sets the spoken rate.
            Assert.Contains("settingSpeakSpeedSlider [slider 1..3]: 1", h.Show());
            h.Do("slide settingSpeakSpeedSlider 3");
            Assert.Contains("rate 3] I often do.", h.Do("click OnFukidasiClickFunc"));
            h.Do("click OnClickMainInputActiv");
            h.Do("click OnClickSubnputActiv");
            Assert.Contains("MainInputText: OFF", h.Show());
            Assert.Contains("SubInputText: OFF", h.Show());
            // The site button goes through Application.OpenURL, which here prints the address.
            Assert.Contains("[OpenURL] https://", h.Do("click OnUrlButtonClickFunc"));
        }

        [Fact]
        public void DesktopSpeedRange()
        {
            using var h = new Harness("APP2");
            h.Do("click onSettings");
            // Without a platform argument the slider range is -10 to 10 instead of 1 to 3.
            Assert.Contains("settingSpeakSpeedSlider [slider -10..10]", h.Show());
        }
    }
}
