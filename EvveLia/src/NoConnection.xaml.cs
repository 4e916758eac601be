/*
 * Window with a single button handler that closes it; it holds no other logic.
 */
using System.Windows;

namespace EvveLia
{
    /// <summary>
    /// Interaction logic for NoConnection.xaml
    /// </summary>
    public partial class NoConnection : Window
    {
        public NoConnection()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
