using System.Windows.Controls;
using EvveLia.ViewModel;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for WhyUpgradeView.xaml
    /// </summary>
    public partial class WhyUpgradeView : PopupContent
    {
        public WhyUpgradeView()
        {
            InitializeComponent();
        }
    }
}
