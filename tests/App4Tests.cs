/*
 * Drives the quiz scene through a Harness with text commands such as click, toggle, slide and
 * wait, and checks the screen dump that Show returns. It also checks files under the harness data
 * directory and values in PlayerPrefs. Start opens the scene and waits out the first-run copy,
 * Pairs reads the dealt cards straight from the live scene objects, and Clear matches every pair
 * to reach the clear screen. Each test builds and disposes its own Harness, while scene objects
 * and PlayerPrefs are read through static engine calls, so every read reflects the harness that is
 * running at that moment.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace QuickApps.Tests
{
    /// <summary>Quick Quiz (scene APP4), driven as a user drives it.</summary>
    public class App4Tests
    {
        /// <summary>APP4 after the first-run copy has ended.</summary>
        private static Harness Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            var h = new Harness("APP4", platform);
            // Six seconds of simulated time is the wait after which
            // FirstStartCopiesWithCounterAndShowsL1Only_SecondStartCopiesNothing expects the
            // Loadtext counter to be gone, so tests built on Start begin on the level screen.
            h.Do("wait 6");
            return h;
        }

        /// <summary>The shown cards of each dealt question: [Japanese or picture card, English or word card].</summary>
        private static string[][] Pairs() => Engine.AllSceneObjects()
            .Where(g => g.activeInHierarchy && (g.GetComponent<ButtonQustion>() != null || g.GetComponent<ButtonQustion2>() != null))
            .Select(g => (g.name, q: g.GetComponent<ButtonQustion>()?.question ?? g.GetComponent<ButtonQustion2>().question,
                first: g.GetComponent<ButtonQustion>()?.isJp ?? g.GetComponent<ButtonQustion2>().isImage))
            .GroupBy(c => c.q).Select(p => p.OrderBy(c => !c.first).Select(c => c.name).ToArray()).ToArray();

        /// <summary>
        /// First throws when no object has the given name, so callers pass names taken from Pairs.
        /// </summary>
        private static string Text(string card) => Engine.AllSceneObjects().First(g => g.name == card).GetComponent<Text>().text;

        /// <summary>Matches every pair, each other one in the reverse order; returns the clear time shown.</summary>
        private static string Clear(Harness h, string clearTime)
        {
            // Pairs is read once before any click, so the array keeps naming cards after they are
            // matched and disabled; the group order follows AllSceneObjects.
            var pairs = Pairs();
            // A round deals ten questions, so ten groups of two cards are expected.
            Assert.Equal(10, pairs.Length);
            for (int i = 0; i < pairs.Length; i++)
            {
                // i % 2 alternates 0 and 1: for i = 0 the first card (Japanese or picture) is
                // clicked and then the second, and for i = 1 the English or word card goes first,
                // so a match must count in either click order.
                h.Do("click " + pairs[i][i % 2]);
                h.Do("click " + pairs[i][1 - i % 2]);
            }
            var screen = h.Show();
            // Clera is the screen object name as it stands; its CLEAR text is checked after the
            // last pair.
            Assert.Contains("Clera: CLEAR", screen);
            // clearTime names the label to read, ClerTime for sentence rounds and ClerTime2 for
            // picture rounds; for a screen line "ClerTime: 37" the group yields "37", and an empty
            // string when the label is missing.
            return Regex.Match(screen, clearTime + @": (\d+)").Groups[1].Value;
        }

        [Fact]
        public void FirstStartCopiesWithCounterAndShowsL1Only_SecondStartCopiesNothing()
        {
            using var h = new Harness("APP4");
            // A fresh harness has no copied data, so right after start the Loadtext counter shows
            // progress out of 307 items.
            Assert.Matches(@"Loadtext: \d+/307", h.Show());
            h.Do("wait 6");
            var screen = h.Show();
            Assert.DoesNotContain("Loadtext", screen);
            Assert.Contains("OnClickLevel1 [button]", screen);
            Assert.DoesNotContain("OnClickLevel2", screen);
            // The first run copies both pictures and stage CSV files under StreamingAssets in the
            // harness data directory.
            string picture = Path.Combine(h.DataDir, "StreamingAssets/Datas/Images/1happy.png");
            Assert.True(File.Exists(picture));
            Assert.True(File.Exists(Path.Combine(h.DataDir, "StreamingAssets/Datas/Csv/QuickQuiz/Stg/L-5.csv")));

            // One copied file is deleted and the scene is started again through the top scene; the
            // file must still be missing after the wait, which shows the second start copies
            // nothing.
            File.Delete(picture);
            h.Do("click BackTOP");
            h.Do("click OnClickApp4_Open");
            h.Do("click OnClickApp4_Start");
            Assert.DoesNotContain("Loadtext", h.Show());
            h.Do("wait 6");
            Assert.False(File.Exists(picture));
        }

        [Fact]
        public void CopyCutShortByAQuitGoesOnAtTheNextStart()
        {
            using var h = new Harness("APP4");
            Assert.Matches(@"Loadtext: \d+/307", h.Show());
            // The restart comes while the counter is still shown, which cuts the copy short; the
            // next start must finish it, checked by files from both the image and CSV folders.
            h.Restart("APP4");
            h.Do("wait 6");
            Assert.DoesNotContain("Loadtext", h.Show());
            Assert.True(File.Exists(Path.Combine(h.DataDir, "StreamingAssets/Datas/Images/9park.png")));
            Assert.True(File.Exists(Path.Combine(h.DataDir, "StreamingAssets/Datas/Csv/QuickQuiz/Stg/L-5.csv")));
        }

        [Fact]
        public void TimeLimitAndLevelOpenTheRounds_SwitchFlipsTheButtonGroups()
        {
            using var h = Start();
            // Toggling nolimit and then sec45 makes the L-1 round start with a 45 second timer and
            // deal cards up to Card20.
            h.Do("toggle nolimit");
            h.Do("toggle sec45");
            h.Do("click OnClickLevel1");
            var screen = h.Show();
            Assert.Contains("level: L-1", screen);
            Assert.Contains("Timer: 45", screen);
            Assert.Contains("Card20: ", screen);
            h.Do("click OnClickTop");
            // Going back to the top leaves no dealt cards in the scene.
            Assert.DoesNotContain("Card1", h.Show());

            // Swich hides the level buttons and offers the language buttons; toggling nolimit
            // again leaves the timer with no number.
            h.Do("click OnClickSwich");
            h.Do("toggle nolimit");
            h.Do("click OnClickEn");
            screen = h.Show();
            Assert.DoesNotContain("OnClickLevel1", screen);
            Assert.Contains("SubTitle: English", screen);
            Assert.Contains("level: 形容詞", screen);
            // Carriage returns are removed so the empty timer line matches whatever line ending
            // the dump uses.
            Assert.Contains("Timer: \n", screen.Replace("\r", ""));
            // Each language button is checked by one card text that it deals.
            Assert.Contains(": thirsty", screen);
            h.Do("click OnClickTop");
            h.Do("click OnClickJp");
            Assert.Contains(": のどが渇いた", h.Show());
            h.Do("click OnClickTop");
            h.Do("click OnClickSwich");
            // A second Swich press brings the level buttons back.
            Assert.Contains("OnClickLevel1 [button]", h.Show());
        }

        [Fact]
        public void SentenceRound_MatchesResetsClearsAndTimesOut()
        {
            using var h = Start();
            h.Do("click OnClickLevel1");
            var p = Pairs();
            Assert.Equal(10, p.Length);
            h.Do("click " + p[0][0]);
            h.Do("click " + p[1][0]); // 同じ言語
            // A wrong pick disables no card.
            Assert.DoesNotContain("disabled", h.Show());
            h.Do("click " + p[0][1]);
            h.Do("click " + p[1][0]); // 違うペア
            Assert.DoesNotContain("disabled", h.Show());
            // The two cards of one question match in either order, here with the second card
            // clicked first, and both become disabled.
            h.Do("click " + p[0][1]);
            h.Do("click " + p[0][0]);
            var screen = h.Show();
            Assert.Contains(p[0][0] + " [button, disabled]", screen);
            Assert.Contains(p[0][1] + " [button, disabled]", screen);
            // onClickReset deals again and enables every card once more.
            h.Do("click onClickReset");
            Assert.DoesNotContain("disabled", h.Show());

            string time = Clear(h, "ClerTime");
            // Clearing stores the shown time under TIME1, and the next L-1 round shows that value
            // as FastestTime.
            Assert.Equal(int.Parse(time), PlayerPrefs.GetInt("TIME1"));
            h.Do("click OnClickTop");
            h.Do("toggle nolimit");
            h.Do("toggle sec30");
            h.Do("click OnClickLevel1");
            Assert.Contains("FastestTime: " + time, h.Show());
            // With a 30 second limit and no clicks, waiting 30 seconds runs the timer down to 0
            // and shows TIME UP.
            h.Do("wait 30");
            screen = h.Show();
            Assert.Contains("Timer: 0", screen);
            Assert.Contains("Fild: TIME UP", screen);
        }

        [Fact]
        public void PictureRound_LoadsPicturesMatchesAndClears()
        {
            using var h = Start();
            // Swich followed by Jp2 opens a picture round instead of a sentence round.
            h.Do("click OnClickSwich");
            h.Do("click OnClickJp2");
            Assert.Contains("level: 副詞", h.Show());
            // Each Picture object must hold a loaded sprite; if the sprite or its texture is
            // missing the lambda throws and the test fails, and the width is compared to 1 as it
            // stands.
            Assert.All(Engine.AllSceneObjects().Where(g => g.name.StartsWith("Picture")),
                g => Assert.Equal(1, g.GetComponent<Image>().sprite.texture.width));
            var p = Pairs();
            // A picture card paired with another question's word card is a wrong pick and disables
            // nothing.
            h.Do("click " + p[0][0]);
            h.Do("click " + p[1][1]);
            Assert.DoesNotContain("disabled", h.Show());
            string time = Clear(h, "ClerTime2");
            // Picture-round clear times are kept under TIME_KEI_3, not under TIME1.
            Assert.Equal(int.Parse(time), PlayerPrefs.GetInt("TIME_KEI_3"));
        }

        [Fact]
        public void SpeechBubbleSpeaksTheChosenItemInTheLabelsLanguageAtTheSliderSpeed()
        {
            // Do returns the speech log line checked below only for a run started on the iPhone
            // player.
            using var h = Start(RuntimePlatform.IPhonePlayer);
            h.Do("click onSettings");
            // The slider is set to 2.5 but the speech line logs rate 2, so the value is turned
            // into the whole number 2 before it is used.
            h.Do("slide settingSpeakSpeedSlider 2.5");
            h.Do("click OnClickLevel1");
            // Before any card is chosen the bubble speaks nothing.
            Assert.DoesNotContain("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            var p = Pairs()[0];
            h.Do("click " + p[0]);
            // Picking the first card makes the bubble speak its partner card in en-US at the
            // slider rate.
            Assert.Contains("[TextToSpeech en-US pitch 1 rate 2] " + Text(p[1]), h.Do("click OnFukidasiClickFunc"));
            h.Do("click ChangeLanguage");
            Assert.Contains("SpeakLunText: 日本語", h.Show());
            // The bubble was pressed just before, so a press straight away is silent; after two
            // seconds it speaks the chosen card itself in ja_JP.
            Assert.DoesNotContain("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            h.Do("wait 2");
            Assert.Contains("[TextToSpeech ja_JP pitch 1 rate 2] " + Text(p[0]), h.Do("click OnFukidasiClickFunc"));

            h.Do("click OnClickTop");
            h.Do("click OnClickSwich");
            h.Do("click OnClickEn");
            p = Pairs()[0];
            h.Do("click " + p[0]);
            // In an English round the same click order still makes the bubble speak the second
            // card.
            Assert.Contains("] " + Text(p[1]), h.Do("click OnFukidasiClickFunc"));
        }

        [Fact]
        public void NewDealForgetsTheChoiceAndAShownRoundSpeaksAgain()
        {
            using var h = Start(RuntimePlatform.IPhonePlayer);
            h.Do("click OnClickLevel1");
            h.Do("click " + Pairs()[0][0]);
            // Reset deals anew and forgets the chosen card, so the bubble stays silent until a
            // card is picked again.
            h.Do("click onClickReset");
            Assert.DoesNotContain("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            h.Do("click " + Pairs()[0][0]);
            Assert.Contains("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
            // Leaving the round and opening it again also lets the bubble speak once a card is
            // picked.
            h.Do("click OnClickTop");
            h.Do("click OnClickLevel1");
            h.Do("click " + Pairs()[0][0]);
            Assert.Contains("[TextToSpeech", h.Do("click OnFukidasiClickFunc"));
        }

        [Fact]
        public void SettingsAndWebSites()
        {
            using var h = Start(RuntimePlatform.IPhonePlayer);
            h.Do("click onSettings");
            // The slider ranges from 1 to 3 and starts at 1; a second press of onSettings closes
            // the panel.
            Assert.Contains("settingSpeakSpeedSlider [slider 1..3]: 1", h.Show());
            h.Do("click onSettings");
            Assert.DoesNotContain("settingSpeakSpeedSlider", h.Show());
            // The link button opens one site from the top screen and a different one once a round
            // is open.
            Assert.Contains("[OpenURL] https://study-app.example/", h.Do("click OnUrlButtonClickFunc"));
            h.Do("click OnClickLevel1");
            Assert.Contains("[OpenURL] https://lessons.example/", h.Do("click OnUrlButtonClickFunc"));
            h.Do("click onSettings");
            // Moving the slider while a round is open sets the rate used by the next speech.
            h.Do("slide settingSpeakSpeedSlider 3");
            h.Do("click " + Pairs()[0][0]);
            Assert.Contains(" rate 3] ", h.Do("click OnFukidasiClickFunc"));
        }
    }
}
