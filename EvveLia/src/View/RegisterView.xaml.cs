/*
 * Registration popup: Activate_Click checks the code held in the button's CommandParameter with
 * Registration.IsValid, then runs the button's command and closes on success, or shows Invalid
 * code until the next left click on the view clears it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using EvveLia.View;
using EvveLia.ViewModel;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for RegisterView.xaml
    /// </summary>
    public partial class RegisterView : PopupContent
    {
        public RegisterView()
        {
            InitializeComponent();
        }

        private void Obtain_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("Now we go to internet for pay \n for debug: DEBUG_CODE_PLACEHOLDER");
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            if (Registration.IsValid(btn.CommandParameter.ToString()))
            {
                btn.Command.Execute(btn.CommandParameter);
                ClosePopup();
            }
            else
            {
                message.Text = "Invalid code";
                this.MouseLeftButtonDown += RegisterView_MouseLeftButtonDown;
            }
        }

        void RegisterView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler removes itself after clearing, so the message lasts only until the next
            // click.
            this.MouseLeftButtonDown -= RegisterView_MouseLeftButtonDown;
            message.Text = string.Empty;
        }

        public override void InitializePopup(object argument)
        {
            // Clears any message left from an earlier failed attempt when the popup opens again.
            message.Text = string.Empty;
            this.Visibility = Visibility.Visible;
        }
    }
}
