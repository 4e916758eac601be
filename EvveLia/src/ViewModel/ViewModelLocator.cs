using SqlLiteDB;

namespace EvveLia.ViewModel
{
    /// <summary>
    /// Holds the view models that the windows bind to.
    /// </summary>
    public class ViewModelLocator
    {
        private static readonly ViewModelLocator _instance = new ViewModelLocator();

        public static ViewModelLocator Instance
        {
            get { return _instance; }
        }

        public MainWindowVM Main { get; private set; }

        public ViewModelLocator()
        {
            Main = new MainWindowVM();
            // The designer works on the view model's sample data and opens no database.
            if (!Main.IsInDesignMode)
            {
                Main.Model = new dbEntities();
            }
        }
    }
}
