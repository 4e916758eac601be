using System.Windows;
using System.Windows.Controls;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for ArticleView.xaml
    /// </summary>
    public partial class ArticleView : PopupContent
    {
        /// <summary>
        /// Adds no logic here and overrides no PopupContent member.
        /// </summary>
        public ArticleView()
        {
            InitializeComponent();
        }

    }
}
