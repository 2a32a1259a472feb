/*
 * Login page. It prefills the first remembered local account and requires both fields to be
 * filled. It then signs in on a thread-pool thread and returns to the UI thread through the
 * Dispatcher to re-enable the button and either open Dashboard or show the outcome's description.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using ZenleLia.Enums;
using ZenleLia.Helper;
using ZenleLia.Model;

namespace ZenleLia.Pages
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : Page
    {
        public Login()
        {
            InitializeComponent();
            // With no remembered account, the null-conditional leaves the box empty.
            tb_Account.Text = RecordHelper.GetAllLocalAccounts().FirstOrDefault()?.LoginName;
        }

        private void btn_Login_Click(object sender, RoutedEventArgs e)
        {
            // Only the name is trimmed; the password is sent exactly as typed.
            string loginName = tb_Account.Text.Trim();
            string password = pb_Password.Password;
            if (loginName.Length == 0 || password.Length == 0)
            {
                ShowState(LoginState.FiledEmpty);
                return;
            }
            ShowState(LoginState.Logining);
            // The button stays disabled until the reply arrives, so a second click cannot start a
            // second sign-in.
            btn_Login.IsEnabled = false;
            ThreadPool.QueueUserWorkItem(s =>
            {
                LoginState state = SignIn(loginName, password);
                // Controls belong to the UI thread, so every change after the request is
                // marshalled back to it.
                Dispatcher.Invoke(() =>
                {
                    btn_Login.IsEnabled = true;
                    if (state == LoginState.LoginSuccess)
                        NavigationService.Navigate(new Dashboard());
                    else
                        ShowState(state);
                });
            });
        }

        /// <summary>
        /// 登录，成功时保存令牌与当前账户并记住账户
        /// </summary>
        private static LoginState SignIn(string loginName, string password)
        {
            string json = WebHelper.Post("https://api.example/account/login", new { LoginName = loginName, Password = password });
            // A null reply counts as a network error, and any reply with State false counts as an
            // account error.
            if (json == null) return LoginState.NetError;
            DtoLoginResult result = JsonConvert.DeserializeObject<DtoLoginResult>(json);
            if (!result.State) return LoginState.AccountError;

            // The token and account are kept in globals for the rest of the program. SaveAccount
            // puts this account at the front of the local list, which is what the constructor
            // prefills next time.
            ProgramConstant.Token = result;
            ProgramConstant.CurAccount = result.Account;
            LoginAccount account = new LoginAccount { LoginName = result.Account.LoginName };
            // The avatar is saved only when the server sent a path. SaveAvatar's result becomes
            // the local path stored with the account.
            if (!string.IsNullOrEmpty(result.Account.AvatarPath))
                account.AvatarPath = RecordHelper.SaveAvatar(result.Account, account);
            RecordHelper.SaveAccount(account);
            return LoginState.LoginSuccess;
        }

        private void ShowState(LoginState state)
        {
            tb_Message.Text = EnumHelper.GetDescription(state);
        }
    }
}
