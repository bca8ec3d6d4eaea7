/*
 * Drives the sentence creator scene through a Harness. The subject, verb and object wheels, the
 * arrows and the category and title buttons rebuild the sentence shown in the input field, and the
 * pencil editor, clipboard, settings and speech bubble act on that sentence. The Commons fields
 * are static and outlive each test within the process, so the constructor puts them back to their
 * start values before every test. Most tests read the screen dump through Field, while MemoAndSite
 * starts the player as a separate dotnet process with stub programs first on PATH and reads its
 * standard output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace QuickApps.Tests
{
    /// <summary>The sentence creator: scene Resident and its main scenes, as a user drives them.</summary>
    public class ResidentTests
    {
        /// <summary>
        /// Prefix of the sentence input line in the screen dump; sentenceInpufField is the object
        /// name as it stands.
        /// </summary>
        private const string Field = "sentenceInpufField [input]: ";

        /// <summary>
        /// xUnit builds a new instance for every test, so these resets run before each test.
        /// </summary>
        public ResidentTests()
        {
            // 起動直後の状態 (static はプロセスの間残る)
            Commons.jpTextType = SentenceCreatorUtils.CsvUtils.TextTypes.Hiragana;
            Commons.currentCategory = ModelCommons.Categories.C1;
            Commons.subjectPersonTypes = ModelCommons.SubjectPersonTypes._1stPerson;
            // Click sound starts on, which SettingsOkAppliesSpeedAndClickSound relies on when it
            // turns the sound off.
            Commons.isEnableClickSound = true;
        }

        [Fact]
        public void StartFillsWheelsTitleAndSentence()
        {
            using var h = new Harness("Resident");
            string screen = h.Show();
            Assert.Contains("titleText: SVO", screen);
            Assert.Contains("wordText: わたしは", screen);
            Assert.Contains("wordText: をたべます", screen);
            Assert.Contains(Field + "I eat an apple.", screen);
            // ホイールは親が決めた高さ (580) を語で埋める: 中央と下 4 語・上 4 語
            var rows = screen.Split('\n').SkipWhile(l => l != "titleText: Subjects").Skip(1).TakeWhile(l => l.StartsWith("wordText: "));
            // SkipWhile moves past the Subjects title and TakeWhile stops at the first line that
            // is not a word row, so only that one wheel's rows are counted.
            Assert.Equal(9, rows.Count());
        }

        [Fact]
        public void WheelsArrowsCategoryAndTitleRematchTheSentence()
        {
            using var h = new Harness("Resident");
            // One title click moves on from the SVO pattern, and the sentence is rebuilt for the
            // new pattern.
            h.Do("click OnTitleTextClick");
            Assert.Contains(Field + "I am a teacher.", h.Show());
            h.Do("drag VerbWheel(Clone) 80");  // look: only He/We, object happy
            Assert.Contains(Field + "He looks happy.", h.Show());
            // Each drag changes one wheel, and the sentence is rebuilt from all three choices with
            // subject and verb kept in agreement.
            h.Do("drag SubjectWheel(Clone) 80");
            h.Do("drag ObjectWheel(Clone) 80");
            Assert.Contains(Field + "We are teachers.", h.Show());

            // After the next arrow and one category click, the prev arrow is shown, the category
            // reads C-2 and the sentence is in the past tense; the prev arrow then brings back the
            // present.
            h.Do("click nextArrowGameObject");
            h.Do("click OnCategoryButtonClickFunc");
            string screen = h.Show();
            Assert.Contains("prevArrowGameObject [button]", screen);
            Assert.Contains("categoriesButtonText: C-2", screen);
            Assert.Contains(Field + "We were teachers.", screen);
            h.Do("click prevArrowGameObject");
            screen = h.Show();
            Assert.Contains("nextArrowGameObject [button]", screen);
            Assert.Contains(Field + "We are teachers.", screen);

            // Further title clicks keep cycling patterns while the chosen subject stays.
            h.Do("click OnTitleTextClick");
            Assert.Contains("titleText: SV + Phrase", h.Show());
            Assert.Contains(Field + "We go to school.", h.Show());
            h.Do("click OnTitleTextClick");
            Assert.Contains(Field + "We eat apples.", h.Show());
        }

        [Fact]
        public void KanjiModeAndLanguageChangeBringUpTheOtherScene()
        {
            using var h = new Harness("Resident", RuntimePlatform.IPhonePlayer);
            // Once kanji mode is on, the wheels show kanji and the button label reads the other
            // mode.
            h.Do("click OnClickSelectKanjiMode");
            string screen = h.Show();
            Assert.Contains("kanjiModeButtonText: ひらがな", screen);
            Assert.Contains("wordText: 私は", screen);

            // The language change loads the other scene after about a second; the wheels then show
            // English, the field holds the Japanese sentence and the bubble speaks the English
            // one.
            h.Do("click OnLanguageChangeClickFunc");
            h.Do("wait 1");
            screen = h.Show();
            Assert.Contains("wordText: eat", screen);
            Assert.Contains(Field + "私はりんごを食べます。", screen);
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 1] I eat an apple.", h.Do("click OnFukidasiClickFunc"));
            // Pressing kanji mode here switches the field back to hiragana.
            h.Do("click OnClickSelectKanjiMode");
            Assert.Contains(Field + "わたしはりんごをたべます。", h.Show());
            // 切り替えた文は入力扱いにならない
            h.Do("wait 2");
            // After two seconds the bubble may speak again, and it still speaks the English
            // sentence rather than the hiragana text now in the field.
            Assert.Contains("] I eat an apple.", h.Do("click OnFukidasiClickFunc"));

            // 読みの無い漢字 (近くの) はその後の読み付きの漢字に飲まれない
            h.Do("click OnTitleTextClick");
            h.Do("click OnTitleTextClick");
            h.Do("click OnCategoryButtonClickFunc");
            h.Do("click OnCategoryButtonClickFunc");
            Assert.Contains(Field + "わたしは近くのがっこうにいきます。", h.Show());
        }

        [Fact]
        public void PencilMenuPastesResetsAndOkPutsTheEditCancelLeavesIt()
        {
            using var h = new Harness("Resident");
            // The pencil opens a simple editor that starts with the current sentence.
            h.Do("click OnPencilClickFunc");
            Assert.Contains("simpleInputField [input]: I eat an apple.", h.Show());
            h.Do("type simpleInputField I eat.");
            h.Do("copy two apples");
            h.Do("click OnClipClickFunc#2");
            Assert.Contains("simpleInputField [input]: I eat two apples.", h.Show());
            // OK closes the editor and puts its text into the sentence field.
            h.Do("click OnOkClickFunc");
            Assert.DoesNotContain("simpleInputField", h.Show());
            Assert.Contains(Field + "I eat two apples.", h.Show());

            // 右から左へ選んだ "two apples" も貼り付けで置き換わる
            h.Do("click OnPencilClickFunc");
            var input = Engine.AllSceneObjects().First(g => g.name == "simpleInputField").GetComponent<InputField>();
            input.selectionAnchorPosition = 16;
            input.selectionFocusPosition = 6;
            h.Do("copy an apple");
            h.Do("click OnClipClickFunc#2");
            Assert.Contains("simpleInputField [input]: I eat an apple.", h.Show());
            h.Do("click OnCancelClickFunc");

            h.Do("click OnPencilClickFunc");
            h.Do("type simpleInputField No.");
            // Reset puts back the sentence the editor opened with, discarding the typed text.
            h.Do("click OnResetTextButtonClickFunc");
            Assert.Contains("simpleInputField [input]: I eat an apple.", h.Show());
            h.Do("click OnOkClickFunc");
            Assert.Contains(Field + "I eat an apple.", h.Show());

            h.Do("click OnPencilClickFunc");
            h.Do("type simpleInputField No.");
            // Cancel drops the typed text and leaves the field as it was.
            h.Do("click OnCancelClickFunc");
            Assert.DoesNotContain("simpleInputField", h.Show());
            Assert.Contains(Field + "I eat an apple.", h.Show());
        }

        [Fact]
        public void SettingsOkAppliesSpeedAndClickSound()
        {
            using var h = new Harness("Resident", RuntimePlatform.IPhonePlayer);
            h.Do("click OnSettingsButtonClickFunc");
            Assert.Contains("settingSpeakSpeedSlider [slider 1..3]: 1", h.Show());
            Assert.Contains("settingClickSoundToggle [toggle]: on", h.Show());
            h.Do("slide settingSpeakSpeedSlider 2");
            // The toggle starts on and is turned off here; OK applies both the rate of 2 and the
            // sound flag.
            h.Do("toggle settingClickSoundToggle");
            h.Do("click OnOkClickFunc");
            Assert.DoesNotContain("settingSpeakSpeedSlider", h.Show());
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 2] I eat an apple.", h.Do("click OnFukidasiClickFunc"));

            // 開き直すとトグルはフラグ (オフ) を映す。シーンを読み直しても同じ
            h.Do("click OnSettingsButtonClickFunc");
            Assert.Contains("settingClickSoundToggle [toggle]: off", h.Show());
            h.Do("click OnOkClickFunc");
            // Going through the language change reloads the scene, and the toggle still shows off
            // because the flag lives in the static Commons.
            h.Do("click OnLanguageChangeClickFunc");
            h.Do("wait 1");
            h.Do("click OnSettingsButtonClickFunc");
            Assert.Contains("settingClickSoundToggle [toggle]: off", h.Show());
            Assert.False(Commons.isEnableClickSound);
        }

        [Fact]
        public void ClipPasteViewAndTypedTextSpoken()
        {
            using var h = new Harness("Resident", RuntimePlatform.IPhonePlayer);
            h.Do("copy Hello.");
            // Paste puts the clipboard text in front of the sentence with a space, while
            // OnClipClickFunc without a suffix replaces the whole field.
            h.Do("click OnClickPaste");
            Assert.Contains(Field + "Hello. I eat an apple.", h.Show());
            h.Do("click OnClipClickFunc");
            Assert.Contains(Field + "Hello.", h.Show());

            // The view button hides the field and changes its label, and a second press shows the
            // field again.
            h.Do("click OnCkickTextView");
            Assert.DoesNotContain(Field, h.Show());
            Assert.Contains("ViewButtonText: 表示", h.Show());
            h.Do("click OnCkickTextView");
            h.Do("type sentenceInpufField Good morning.");
            // Typed text is what the bubble speaks.
            Assert.Contains("] Good morning.", h.Do("click OnFukidasiClickFunc"));

            // 長い入力のあとに文が短く組み直されても、貼り付けは文の終わりに入る
            h.Do("type sentenceInpufField Good morning to all of you here.");
            // After the long typed text, the subject drag rebuilds a shorter sentence; the
            // expected line shows the pasted text after that rebuilt sentence.
            h.Do("drag SubjectWheel(Clone) 80");
            h.Do("click OnClickPaste");
            Assert.Contains(Field + "He eats an apple Hello.", h.Show());
        }

        [Fact]
        public void BubbleSpeaksInChosenVoiceAndVoiceButtonWaits()
        {
            using var h = new Harness("Resident", RuntimePlatform.IPhonePlayer);
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 1] I eat an apple.", h.Do("click OnFukidasiClickFunc"));
            // A second press right after the first is ignored, and the voice button stays disabled
            // meanwhile, so the harness refuses a click on it.
            Assert.DoesNotContain("TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            Assert.Contains("voiceSelectButton [button, disabled]", h.Show());
            Assert.Contains("not interactable", h.Do("click voiceSelectButton", refused: true));

            // After two seconds the button works again and switches to the Japanese voice, which
            // speaks the Japanese sentence in ja_JP.
            h.Do("wait 2");
            h.Do("click voiceSelectButton");
            Assert.Contains("voiceSelectButtonText: Japanese Voice", h.Show());
            Assert.Contains("[TextToSpeech ja_JP pitch 1 rate 1] 私は りんご を食べます", h.Do("click OnFukidasiClickFunc"));
        }

        [Fact]
        public void OnlyAnUnbrokenHoldOfBothMouseButtonsQuits()
        {
            using var h = new Harness("Resident");
            // Three presses of both buttons, each released at once, do not quit.
            for (int i = 0; i < 3; i++)
            {
                h.Do("mouse 1 1");
                h.Do("mouse 0 0");
            }
            Assert.False(Engine.QuitRequested);
            // Holding both buttons for a second does quit.
            h.Do("mouse 1 1");
            h.Do("wait 1");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void MemoAndSite()
        {
            // Walks up from the test output folder until the solution file is found, which gives
            // the root that holds the stubs and StreamingAssets.
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "QuickApps.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // A fresh data folder under temp keeps this run apart from other runs, and it is
            // deleted once the player exits.
            string data = Path.Combine(Path.GetTempPath(), "resident-" + Guid.NewGuid().ToString("N"));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var a in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--data", data, "Resident" }) start.ArgumentList.Add(a);
            // Putting the stubs bin folder first on PATH makes the player find the stub programs;
            // the ':' separator is the one used on Unix-like systems.
            start.Environment["PATH"] = Path.Combine(root, "stubs", "bin") + ":" + start.Environment["PATH"];
            using (var player = Process.Start(start))
            {
                // Standard error is drained asynchronously so that a full error pipe cannot stall
                // the child while standard output is read to its end.
                player.BeginErrorReadLine();
                player.StandardInput.Write("click OnMemoButtonClickFunc\nclick OnUrlButtonClickFunc\n");
                // Closing standard input ends the command list after the two clicks.
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                player.WaitForExit();
                Directory.Delete(data, true);
                // The memo button runs notepad.exe on the memo file under StreamingAssets at the
                // root, and the stub logs the call to standard output.
                Assert.Contains("[notepad.exe] " + Path.Combine(root, "StreamingAssets", "SentenceCreatorMemo.txt"), output);
                Assert.Contains("[OpenURL] https://", output);
            }
        }
    }
}
