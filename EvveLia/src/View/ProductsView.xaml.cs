/*
 * Shows products through a CollectionViewSource taken from the control's resources. A click on an
 * element tagged "go" inside a list item runs the bindable SelectProduct command with that item's
 * Product. Callers can change the sort property or the sort direction. Both Sort overloads need at
 * least one existing sort description. Each one replaces the first description and keeps the half
 * it isn't changing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Data;
using System.ComponentModel;
using SqlLiteDB;
using EvveLia.View;
using EvveLia.ViewModel;

namespace EvveLia.View
{
    /// <summary>
    /// Interaction logic for ProductsView.xaml
    /// </summary>
    public partial class ProductsView : UserControl
    {
        private CollectionViewSource _productsCollection;
        /// <summary>
        /// Looked up once and cached. The cast throws if the resource is missing or is not a
        /// CollectionViewSource.
        /// </summary>
        private CollectionViewSource ProductsCollection
        {
            get
            {
                if (_productsCollection == null)
                    _productsCollection = (CollectionViewSource)Resources["ProductsViewSource"];

                return _productsCollection;
            }
        }

        /// <summary>
        /// Registered as a dependency property so the command can be bound from XAML.
        /// </summary>
        public static readonly DependencyProperty SelectProductProperty = DependencyProperty.Register("SelectProduct",
            typeof(ICommand), typeof(ProductsView));

        [Browsable(true)]
        public ICommand SelectProduct
        {
            get { return (ICommand)GetValue(SelectProductProperty); }
            set { SetValue(SelectProductProperty, value); }
        }

        public ProductsView()
        {
            InitializeComponent();
            // Passing true runs the handler even when the list item has already marked the preview
            // press handled.
            productsList.AddHandler(ListBoxItem.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectProduct_MouseLeftButtonClick), true);
        }

        private void SelectProduct_MouseLeftButtonClick(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;

            // Presses on any element without the "go" tag are left alone, so normal item selection
            // still happens.
            if (element != null && element.Tag != null && element.Tag.ToString() == "go")
            {
                // This cast throws if the clicked element's DataContext is not a Product.
                var product = (Product)element.DataContext;

                if (SelectProduct != null && SelectProduct.CanExecute(product))
                    SelectProduct.Execute(product);

                // Handled stops the press from reaching handlers that skip handled events.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Throws if no sort description exists yet. For example, with Name ascending,
        /// Sort("Price") gives Price ascending.
        /// </summary>
        public void Sort(string propertyName)
        {
            // do it just if propertyName and current is not the same
            if (ProductsCollection.SortDescriptions[0].PropertyName != propertyName)
            {
                var sortDescription = new SortDescription(propertyName, ProductsCollection.SortDescriptions[0].Direction);
                // The first description is replaced instead of edited, because SortDescription is
                // a value type.
                ProductsCollection.SortDescriptions.RemoveAt(0);
                ProductsCollection.SortDescriptions.Add(sortDescription);
            }
        }

        /// <summary>
        /// For example, with Name ascending, Sort(Descending) gives Name descending. Passing the
        /// current direction changes nothing.
        /// </summary>
        public void Sort(ListSortDirection direction)
        {
            // do it just if direction and current is not the same
            if (direction != ProductsCollection.SortDescriptions[0].Direction)
            {
                var propertyName = ProductsCollection.SortDescriptions[0].PropertyName;
                var sortDescription = new SortDescription(propertyName, direction);
                ProductsCollection.SortDescriptions.RemoveAt(0);
                ProductsCollection.SortDescriptions.Add(sortDescription);
            }
        }
    }
}
