using System.ServiceModel;
using System.Windows;
using CyreRa.DravoLioUserInfoServiceReference;

namespace CyreRa
{
    /// <summary>
    /// Asks for a name and password and checks them with the user service whose endpoint the
    /// program's config names.
    /// </summary>
    public partial class Login : Window
    {
        public Login()
        {
            InitializeComponent();
        }

        private void OnLogin(object sender, RoutedEventArgs e)
        {
            ChannelFactory<IDravoLioUserInfoService> factory = new ChannelFactory<IDravoLioUserInfoService>("*");
            bool verified = factory.CreateChannel().VerifyUserInfo(usernametb.Text, passwordpb.Password);
            factory.Close();
            if (verified)
            {
                UserDataClass.IsLogin = true;
                UserDataClass.UserName = usernametb.Text;
                this.Close();
            }
            else
            {
                messagetb.Text = "用户名或密码错误";
            }
        }
    }
}
