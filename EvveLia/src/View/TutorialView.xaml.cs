namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for TutorialView.xaml
    /// </summary>
    public partial class TutorialView : PopupContent
    {
        /// <summary>
        /// Shows a product's tutorial; the Product is its DataContext.
        /// </summary>
        public TutorialView()
        {
            InitializeComponent();
        }
    }
}
