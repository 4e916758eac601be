using System.Windows;
using System.Windows.Controls;

namespace EvveLia.Controls
{
    public partial class ucSpinnerSwirl : UserControl
    {
        #region Public Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        public ucSpinnerSwirl()
        {
            // Required to initialize variables.
            InitializeComponent();
        }
        #endregion
    }
}
