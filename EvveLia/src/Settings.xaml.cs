using System.Windows;

namespace EvveLia
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        /// <summary>
        /// Adds no logic of its own; all content comes from its XAML.
        /// </summary>
        public Settings()
        {
            InitializeComponent();
        }
    }
}
