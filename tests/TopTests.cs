/*
 * Drives the top scene through a Harness against an account server, covering the first-run popup,
 * the registration and login forms, account deletion, the app popups, store results, and the small
 * buttons that open links, clear saved data and quit. Register and Login fill the forms in the
 * order a user would and then submit, so a test can reach a signed-in state in one call. The saved
 * account is JSON under LOGINDATA in PlayerPrefs, which tests read to see what sign-in and
 * purchases recorded, and Restart checks what survives a reload.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace QuickApps.Tests
{
    public class TopTests
    {
        /// <summary>
        /// Fills the mail field and both password fields with the same value and ticks the terms
        /// toggle, which passes every field check shown in RegisterChecksEachFieldThenSignsIn.
        /// </summary>
        private static void Register(Harness h, string mail, string pass = "pw")
        {
            h.Do("click OnClickRegister");
            h.Do("type RegisterMailAdress " + mail);
            h.Do("type RegisterPassword " + pass);
            h.Do("type RegisterPassword_ " + pass);
            h.Do("toggle RegisterToggle");
            h.Do("click OnClickRegisterSubmit");
        }

        /// <summary>
        /// The form stays open after a failed login, so callers that retry close it with
        /// OnClickLoginClose first.
        /// </summary>
        private static void Login(Harness h, string mail, string pass)
        {
            h.Do("click OnClickLogin");
            h.Do("type LoginMailAdress " + mail);
            h.Do("type LoginPassword " + pass);
            h.Do("click OnClickLoginSubmit");
        }

        [Fact]
        public void FirstRunShowsPopupAfterToken()
        {
            using var h = new Harness();
            string screen = h.Show();
            // With a reachable server the load text is gone and the popup shows with its not-login
            // button.
            Assert.DoesNotContain("LoadText", screen);
            Assert.Contains("PopUpText", screen);
            Assert.Contains("OnClickNotLogin [button]", screen);
        }

        [Fact]
        public void ServerDownShowsErrorPopup()
        {
            // With a URL the harness cannot reach, the reload shows the error text, keeps the load
            // text and never shows the popup.
            using var h = new Harness(url: "http://127.0.0.1:9");
            h.Do("click OnClickReload");
            string screen = h.Show();
            Assert.Contains("ErrorText", screen);
            Assert.Contains("LoadText", screen);
            Assert.DoesNotContain("PopUpText", screen);
        }

        [Fact]
        public void DontShowAgainToggleKeepsPopupAwayAfterReload()
        {
            using var h = new Harness();
            // Closing the popup alone does not stop it from returning after a restart, but ticking
            // PopUpToggle before closing does.
            h.Do("click OnClickNotLogin");
            h.Restart();
            Assert.Contains("PopUpText", h.Show());
            h.Do("toggle PopUpToggle");
            h.Do("click OnClickNotLogin");
            Assert.DoesNotContain("PopUpText", h.Show());
            h.Restart();
            string screen = h.Show();
            Assert.DoesNotContain("PopUpText", screen);
            // The user is still signed out, so Login is offered and Logout is not.
            Assert.Contains("OnClickLogin [button]", screen);
            Assert.DoesNotContain("OnClickLogout", screen);
        }

        [Fact]
        public void RegisterChecksEachFieldThenSignsIn()
        {
            using var h = new Harness();
            h.Do("click OnClickRegister");
            // Submit checks in this order: empty fields, then passwords that differ, then the
            // unticked terms toggle, and each failure shows its own message.
            h.Do("click OnClickRegisterSubmit");
            Assert.Contains("RegisterErrorText: 入力されていない項目があります。", h.Show());
            h.Do("type RegisterMailAdress reg@example.com");
            h.Do("type RegisterPassword a");
            h.Do("type RegisterPassword_ b");
            h.Do("click OnClickRegisterSubmit");
            Assert.Contains("RegisterErrorText: パスワードが一致しません。", h.Show());
            h.Do("type RegisterPassword_ a");
            h.Do("click OnClickRegisterSubmit");
            Assert.Contains("RegisterErrorText: 利用規約に同意してください。", h.Show());
            h.Do("toggle RegisterToggle");
            h.Do("click OnClickRegisterSubmit");
            string screen = h.Show();
            Assert.DoesNotContain("RegisterMailAdress", screen);
            Assert.Contains("OnClickLogout [button]", screen);
            // A successful registration signs the user in and saves the account JSON with every
            // app flag at 0 and isFirst at 1.
            Assert.Equal("{\"Email\":\"reg@example.com\",\"APP_1\":0,\"APP_2\":0,\"APP_3\":0,\"APP_4\":0,\"isFirst\":1}", PlayerPrefs.GetString("LOGINDATA"));

            h.Do("click OnClickLogout");
            h.Do("click OnClickRegister");
            h.Do("type RegisterMailAdress reg@example.com");
            h.Do("type RegisterPassword a");
            h.Do("type RegisterPassword_ a");
            // Registering a mail that is already taken ends in a failure message that differs from
            // the field errors.
            h.Do("click OnClickRegisterSubmit");
            Assert.Contains("RegisterErrorText: 登録に失敗しました。", h.Show());
        }

        [Fact]
        public void LoginChecksFieldsAndPassword()
        {
            using var h = new Harness();
            Register(h, "login@example.com", "right");
            h.Do("click OnClickLogout");
            h.Do("click OnClickLogin");
            // An empty login form gives the missing-field message, and a wrong password gives the
            // login failure.
            h.Do("click OnClickLoginSubmit");
            Assert.Contains("LoginErrorText: 入力されていない項目があります。", h.Show());
            h.Do("click OnClickLoginClose");
            Login(h, "login@example.com", "wrong");
            Assert.Contains("LoginErrorText: ログインに失敗しました。", h.Show());
            h.Do("click OnClickLoginClose");
            Login(h, "login@example.com", "right");
            Assert.Contains("OnClickLogout [button]", h.Show());
            Assert.Contains("\"Email\":\"login@example.com\"", PlayerPrefs.GetString("LOGINDATA"));
            // Sign-in is kept over a restart and the first-run popup stays away.
            h.Restart();
            Assert.Contains("OnClickLogout [button]", h.Show());
            Assert.DoesNotContain("PopUpText", h.Show());
        }

        [Fact]
        public void DeleteRemovesAccountAndLogsOut()
        {
            using var h = new Harness();
            Register(h, "del@example.com", "pw");
            h.Do("click OnClickDelete");
            // Confirming the deletion closes the dialog and signs out, and the removed account can
            // no longer sign in.
            h.Do("click OnClickDeleteSubmit");
            string screen = h.Show();
            Assert.DoesNotContain("DeleteText", screen);
            Assert.DoesNotContain("OnClickLogout", screen);
            Login(h, "del@example.com", "pw");
            Assert.Contains("LoginErrorText: ログインに失敗しました。", h.Show());
        }

        [Fact]
        public void AppPopupDependsOnLoginAndPlatform()
        {
            using (var h = new Harness())
            {
                // A guest sees only the first text of an app popup, and a signed-in desktop user
                // sees the second text but no buttons.
                h.Do("click OnClickApp2_Open");
                string guest = h.Show();
                Assert.Contains("APP_2_Text:", guest);
                Assert.DoesNotContain("APP_2_Text2", guest);
                Assert.DoesNotContain("APP_2_Button", guest);
                h.Do("click OnClickApp2_Close");
                Register(h, "linux@example.com");
                h.Do("click OnClickApp2_Open");
                string desktop = h.Show();
                Assert.Contains("APP_2_Text2:", desktop);
                Assert.DoesNotContain("APP_2_Button", desktop);
            }
            using (var h = new Harness(platform: RuntimePlatform.IPhonePlayer))
            {
                // A signed-in iPhone user gets both the buy button and the restore button.
                Register(h, "ios@example.com");
                h.Do("click OnClickApp3_Open");
                string phone = h.Show();
                Assert.Contains("APP_3_Button [button]", phone);
                Assert.Contains("APP_3_Button2 [button]", phone);
            }
        }

        [Fact]
        public void StoreAnswersUnpaidToBuyAndRestore()
        {
            using var h = new Harness(platform: RuntimePlatform.IPhonePlayer);
            Register(h, "buy@example.com");
            h.Do("click OnClickApp1_Open");
            // With no completed purchase, buying ends in the failure message and drops the load
            // text; restore also fails, and APP_1 stays 0.
            h.Do("click APP_1_Button");
            string screen = h.Show();
            Assert.Contains("Message_Title: 購入失敗", screen);
            Assert.DoesNotContain("LoadText", screen);
            h.Do("click MessageClose");
            Assert.DoesNotContain("Message_Title", h.Show());
            h.Do("click APP_1_Button2");
            Assert.Contains("Message_Title: 復元失敗", h.Show());
            Assert.Contains("\"APP_1\":0", PlayerPrefs.GetString("LOGINDATA"));
        }

        [Fact]
        public void CompletedPurchaseIsRecordedOnServerAndInLoginData()
        {
            using var h = new Harness(platform: RuntimePlatform.IPhonePlayer);
            Register(h, "paid@example.com", "pw");
            h.Do("click OnClickApp4_Open");
            // Calls the store completion callback directly with the quiz product id.
            Object.FindObjectOfType<TOP>().OnPurchaseCompleteAll(new Product(new ProductDefinition("com.brilevel.apcollection.quickquiz")));
            // A short wait lets the purchase result reach the screen; after that the success
            // message shows, the popup text is hidden and APP_4 is saved as 1.
            h.Do("wait 0.5");
            Assert.Contains("Message_Title: 購入成功", h.Show());
            Assert.DoesNotContain("APP_4_Text", h.Show());
            Assert.Contains("\"APP_4\":1", PlayerPrefs.GetString("LOGINDATA"));
            h.Do("click OnClickLogout");
            // Signing in again still yields APP_4 as 1, so the flag is kept on the server and not
            // only in the local data.
            Login(h, "paid@example.com", "pw");
            Assert.Contains("\"APP_4\":1", PlayerPrefs.GetString("LOGINDATA"));
            h.Do("click OnClickApp4_Open");
            Assert.DoesNotContain("APP_4_Text", h.Show());
        }

        [Fact]
        public void SmallButtonsOpenUrlClearPrefsAndQuit()
        {
            using var h = new Harness();
            h.Do("toggle PopUpToggle");
            h.Do("click OnClickRegister");
            Assert.Contains("[OpenURL] https://", h.Do("click onClickPrivicyPoricy"));
            h.Do("click OnClickRegisterClose");
            Assert.Contains("\"isFirst\":1", PlayerPrefs.GetString("LOGINDATA"));
            // The Test button clears the saved account data, so GetString falls back to the
            // default it is given.
            h.Do("click Test");
            Assert.Equal("{}", PlayerPrefs.GetString("LOGINDATA", "{}"));
            h.Do("click OnClickEndApp");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void StartButtonsLoadEachAppSceneAndBackTopReturns()
        {
            using var h = new Harness();
            h.Do("click OnClickNotLogin");
            // Scene names line up with app numbers 1 to 4; each start button loads its scene, and
            // BackTOP returns to the top list.
            string[] scenes = { "Resident", "APP2", "APP3", "APP4" };
            for (int n = 1; n <= 4; n++)
            {
                h.Do("click OnClickApp" + n + "_Open");
                h.Do("click OnClickApp" + n + "_Start");
                Assert.Equal(scenes[n - 1], UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.DoesNotContain("OnClickApp1_Open", h.Show());
                h.Do("click BackTOP");
                Assert.Contains("OnClickApp1_Open [button]", h.Show());
            }
        }
    }
}
