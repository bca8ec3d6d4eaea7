// Scene TOP: the hub. One TOP component with the popups, forms, per-app popups, message box and loading
// panel its fields name; each button calls the handler it is named after.
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class TopScene
    {
        /// <summary>
        /// Entry n - 1 is the product for app n, both for its buy button and for its restore
        /// button.
        /// </summary>
        private static readonly string[] ProductIds =
        {
            "com.brilevel.apcollection.quickbasics2", "com.brilevel.apcollection.superquick",
            "com.brilevel.apcollection.quickquestion", "com.brilevel.apcollection.quickquiz",
        };

        [Scene("TOP")]
        public static void Build()
        {
            var root = Obj("TOP");
            var top = root.AddComponent<TOP>();
            // The store listener's initialisation callback goes to TOP.OnInitialized.
            Wire(root.AddComponent<IAPListener>().onInitialized, top, nameof(TOP.OnInitialized));

            // ホーム画面
            for (int n = 1; n <= 4; n++) Btn(root, top, "OnClickApp" + n + "_Open");
            var guest = Obj("ButtonsObject", root);
            Btn(guest, top, nameof(TOP.OnClickRegister));
            Btn(guest, top, nameof(TOP.OnClickLogin));
            // The guest and member button groups are built side by side, only the member group
            // with the flag false; which group shows is left to TOP.
            var member = Obj("ButtonsObject_", root, false);
            Btn(member, top, nameof(TOP.OnClickLogout));
            Btn(member, top, nameof(TOP.OnClickDelete));
            Btn(root, top, nameof(TOP.OnClickEndApp));
            Btn(root, top, nameof(TOP.Test));

            // 初回ポップアップ
            var popUp = Obj("PopUpObject", root, false);
            Label("PopUpText", popUp, "ログインすると有料版を購入できます。");
            Obj<Toggle>("PopUpToggle", popUp);
            Btn(popUp, top, nameof(TOP.OnClickRegister));
            Btn(popUp, top, nameof(TOP.OnClickLogin));
            Btn(popUp, top, nameof(TOP.OnClickNotLogin));

            // ログイン
            var login = Obj("LoginObject", root, false);
            Obj<InputField>("LoginMailAdress", login);
            Obj<InputField>("LoginPassword", login);
            // The error labels start empty and carry the flag false, as their forms do.
            Label("LoginErrorText", login, "", false);
            Btn(login, top, nameof(TOP.OnClickLoginSubmit));
            Btn(login, top, nameof(TOP.OnClickLoginClose));

            // 会員登録
            var register = Obj("RegisterObject", root, false);
            Obj<InputField>("RegisterMailAdress", register);
            Obj<InputField>("RegisterPassword", register);
            Obj<InputField>("RegisterPassword_", register);
            Obj<Toggle>("RegisterToggle", register);
            Btn(register, top, nameof(TOP.onClickPrivicyPoricy));
            Label("RegisterErrorText", register, "", false);
            Btn(register, top, nameof(TOP.OnClickRegisterSubmit));
            Btn(register, top, nameof(TOP.OnClickRegisterClose));

            // アプリごとのポップアップ
            for (int n = 1; n <= 4; n++)
            {
                var app = Obj("APP_" + n + "_PopUpObject", root, false);
                Label("APP_" + n + "_Text", app, "無料版です。");
                Label("APP_" + n + "_Text2", app, "有料版を購入できます。");
                // One object carries both the Button, which runs ShowLoad, and an IAPButton for
                // that app's product. All four apps report success and failure to the same two
                // handlers.
                var buy = Btn(app, top, nameof(TOP.ShowLoad), "APP_" + n + "_Button");
                var buyIap = buy.gameObject.AddComponent<IAPButton>();
                buyIap.productId = ProductIds[n - 1];
                Wire(buyIap.onPurchaseComplete, top, nameof(TOP.OnPurchaseCompleteAll));
                Wire(buyIap.onPurchaseFailed, top, nameof(TOP.OnPurchaseFailed));
                var restore = Obj<IAPButton>("APP_" + n + "_Button2", app);
                // The restore object is an IAPButton first, with a plain Button added so that it
                // can be clicked.
                restore.gameObject.AddComponent<Button>();
                restore.productId = ProductIds[n - 1];
                restore.buttonType = IAPButton.ButtonType.Restore;
                string suffix = n == 1 ? "" : n.ToString();
                // App 1 uses fukugenComplete and fukugenFailed, and apps 2 to 4 add their number,
                // as in fukugenComplete3.
                Wire(restore.onRestoreComplete, top, "fukugenComplete" + suffix);
                Wire(restore.onRestoreFailed, top, "fukugenFailed" + suffix);
                Btn(app, top, "OnClickApp" + n + "_Start");
                Btn(app, top, "OnClickApp" + n + "_Close");
            }

            var error = Obj("Error_PopUpObject", root, false);
            Label("ErrorText", error, "サーバーに接続できませんでした。");
            Btn(error, top, nameof(TOP.OnClickReload));
            Btn(error, top, nameof(TOP.OnClickEndApp));

            // The loading panel is created without the false flag that the other popups carry.
            var load = Obj("Load_PopUpObject", root);
            Label("LoadText", load, "Now Loading...");

            var delete = Obj("Delete_PopUpObject", root, false);
            Label("DeleteText", delete, "アカウントを削除しますか？");
            Btn(delete, top, nameof(TOP.OnClickDeleteSubmit));
            Btn(delete, top, nameof(TOP.OnClicDeleteClose));

            var message = Obj("Message", root, false);
            Label("Message_Title", message, "");
            Label("Message_body", message, "");
            Btn(message, top, nameof(TOP.MessageClose));

            // Bind runs last, once every popup, form and button named above exists.
            Bind(top, root);
        }
    }
}
