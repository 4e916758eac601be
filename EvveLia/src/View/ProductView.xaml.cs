using System.Windows.Controls;
using EvveLia.ViewModel;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for ProductView.xaml
    /// </summary>
    public partial class ProductView : PopupContent
    {
        public ProductView()
        {
            InitializeComponent();
        }
    }
}
