/*
 * Serves as the main window's view model. It loads categories, products and articles for the
 * configured build from an entity context, filters products by license level, opens popups through
 * commands, and records click counts and viewing times as statistics rows. Choosing a category
 * first charges the elapsed time to the previous category, then queues a thread-pool job that
 * rebuilds the product list under the model lock. Each popup is created once and adds its live
 * time to the statistics when it closes. An hourly timer, or an explicit call, reads the rows,
 * sends them with machine details and deletes them once the send returns. Model must be set before
 * anything that records statistics runs.
 */
using SqlLiteDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Objects;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using Drametra.App;
using Drametra.Controls;
using Drametra.ViewModel;
using EvveLia.Properties;
using EvveLia.View;
using Statistics = SqlLiteDB.Statistics;

namespace EvveLia.ViewModel
{
    using Settings = EvveLia.Properties.Settings;

    /// <summary>
    /// Outside design mode the constructor builds commands, popups and the timer, and Model
    /// supplies the data. In design mode it fills the lists with sample items instead.
    /// </summary>
    public class MainWindowVM : ViewModelBase
    {
        /// <summary>
        /// Entity context that holds the catalog and the statistics rows. It is read and saved
        /// through the methods below, most of them inside _modelLock.
        /// </summary>
        private dbEntities _model;

        private IList<Product> _products;
        private IList<CategoryInBuild> _categories;
        private IList<Article> _articles;

        /// <summary>
        /// True when the stored registration code is not valid. It hides products whose price is
        /// not above zero.
        /// </summary>
        private Boolean _isLightVersion;

        private CategoryInBuild _selectedCategory;
        /// <summary>
        /// Delegate that ThreadPool runs for each category selection. It is built once in the
        /// constructor so every queue call reuses it.
        /// </summary>
        private WaitCallback _selectCategoryCallback;

        /// <summary>
        /// Start of the interval being timed for the current category. Each time charge measures
        /// from here and then resets it to now.
        /// </summary>
        private DateTime _lastCategoryChange;

        private System.Threading.Timer _statisticsTimer;
        // Model is not thread-safe, and the UI thread, the category worker and the statistics
        // timer all use it.
        private readonly object _modelLock = new object();

        private ProductView _productView;
        private TutorialView _tutorialView;
        private ArticleView _articleView;
        private BrowserView _browserView;

        public dbEntities Model
        {
            get { return _model; }
            // Assigning a context rebuilds all three lists and selects the first category of the
            // build. The product list is built inline here, not through the worker, so it is ready
            // as soon as the setter returns.
            set
            {
                // Null clears the cached lists and notifies bindings. It returns before _model is
                // assigned, so the earlier context stays in use.
                if (value == null)
                {
                    _categories = null;
                    _articles = null;
                    _products = null;
                    _selectedCategory = null;

                    OnPropertyChanged("Categories");
                    OnPropertyChanged("Products");
                    OnPropertyChanged("Articles");

                    return;
                }

                _model = value;

                string buildName = Settings.Default.Build;


                // Keeps only categories whose build name equals the Build setting, ordered by
                // SortIndex. If no category matches, nothing is selected and _products keeps its
                // earlier value.
                _categories = new List<CategoryInBuild>(
                    _model.CategoryInBuilds.Where(c => c.Build.Name == buildName).OrderBy(c => c.SortIndex));

                var selectedCategory = Categories.FirstOrDefault();
                if (selectedCategory != null)
                {
                    _selectedCategory = selectedCategory;
                   
                    // The light version shows active products with a price above zero, and the
                    // full version shows all active products. For example, an active product with
                    // Price 0 appears only in the full version.
                    _products = IsLightVersion ?
                        new List<Product>(selectedCategory.Category.Products.Where(p=> p.IsActive && p.Price > 0)) :
                        new List<Product>(selectedCategory.Category.Products.Where(p=>p.IsActive));
                }
                // Articles is assigned through its setter, which raises its own notification. That
                // is why Articles is not in the list of names raised below.
                Articles = new List<Article>(_model.Articles);

                OnPropertyChanged("Categories");
                OnPropertyChanged("Products");
                OnPropertyChanged("SelectedCategory");

                // Starts timing the newly selected category from the moment the model is loaded.
                _lastCategoryChange = DateTime.Now;
            }
        }

        public int FreeProgramsCount
        {
            get
            {
                // Counts products with Price exactly 0 across the whole context, not only the
                // selected category. The count runs under the lock because the worker and the
                // timer use the same context.
                lock (_modelLock) return Model.Products.Where(p => p.Price == 0).Count();
            }
        }

        public Boolean IsProVersion
        {
            get { return !_isLightVersion; }
            // Stored only as the inverse of IsLightVersion, so setting it goes through that
            // setter's change check and product reload.
            set { IsLightVersion = !value; }
        }

        public Boolean IsLightVersion
        {
            get { return _isLightVersion; }
            set
            {
                // An unchanged value returns early, so there is no notification and no reload.
                if (_isLightVersion == value) return;

                _isLightVersion = value;
                OnPropertyChanged("IsLightVersion");
                OnPropertyChanged("IsProVersion");

                // Assigning the current category back to itself charges its elapsed time and
                // queues a reload, so the product list picks up the new price filter.
                SelectedCategory = _selectedCategory;
                
            }
        }

        public CategoryInBuild SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                // Before switching, the time since _lastCategoryChange is added to the outgoing
                // category. For example, a category viewed for 5 minutes gets 5 minutes added to
                // its Category time row.
                if (_selectedCategory != null)
                {
                    IncreaseTime(Statistics.TimeTypes.Category, _selectedCategory.CategoryID, DateTime.Now - _lastCategoryChange);
                    _lastCategoryChange = DateTime.Now;
                }

                _selectedCategory = value;
                if (value != null)
                {
                    // The product list is rebuilt on a pool thread, so the setter returns before
                    // Products changes. Null skips the reload and leaves the old list in place.
                    ThreadPool.QueueUserWorkItem(_selectCategoryCallback, value);
                }
            }
        }

        public IList<Product> Products
        {
            get { return _products; }
            private set
            {
                // Notifies only when the reference changes. Assigning the same list instance
                // raises nothing.
                if (_products != value)
                {
                    _products = value;
                    OnPropertyChanged("Products");
                }
            }
        }

        public IList<CategoryInBuild> Categories
        {
            get { return _categories; }
            private set
            {
                if (_categories != value)
                {
                    _categories = value;
                    OnPropertyChanged("Categories");
                }
            }
        }

        public IList<Article> Articles
        {
            get { return _articles; }
            set 
            {
                if (_articles != value)
                {
                    _articles = value;
                    OnPropertyChanged("Articles");
                }
            }
        }

        public PopupContainer PopupContainer
        {
            get;
            private set;
        }
        /// <summary>
        /// Creates the product view on first use and reuses it afterwards. On close, the view's
        /// live time is charged to whatever product is its DataContext at that moment.
        /// </summary>
        private ProductView ProductPopup
        {
            get
            {
                if (_productView == null)
                {
                    _productView = new ProductView();
                    _productView.Close += (s, e) =>
                    {
                        Product p = _productView.DataContext as Product;
                        if (p != null) IncreaseTime(Statistics.TimeTypes.Product, p.ProductID, e.LiveTime);
                    };
                }

                return _productView;
            }
        }
        /// <summary>
        /// Created lazily like ProductPopup, but its close time is recorded under the Tutorial time
        /// type.
        /// </summary>
        private TutorialView TutorialPopup
        {
            get
            {
                if (_tutorialView == null)
                {
                    _tutorialView = new TutorialView();
                    _tutorialView.Close += (s, e) =>
                    {
                        Product p = _tutorialView.DataContext as Product;
                        if (p != null) IncreaseTime(Statistics.TimeTypes.Tutorial, p.ProductID, e.LiveTime);
                    };
                }

                return _tutorialView;
            }
        }
        /// <summary>
        /// The article popup charges its live time to the ArticleID of the article in its
        /// DataContext when it closes.
        /// </summary>
        private ArticleView ArticlePopup
        {
            get
            {
                if (_articleView == null)
                {
                    _articleView = new ArticleView();
                    _articleView.Close += (s, e) =>
                    {
                        Article a = _articleView.DataContext as Article;
                        if (a != null) IncreaseTime(Statistics.TimeTypes.Article, a.ArticleID, e.LiveTime);
                    };
                }

                return _articleView;
            }
        }
        /// <summary>
        /// The purchase browser popup records its close time as BuyDialog time for the displayed
        /// product.
        /// </summary>
        private BrowserView BrowserPopup
        {
            get
            {
                if (_browserView == null)
                {
                    _browserView = new BrowserView();
                    _browserView.Close += (s, e) =>
                    {
                        Product p = _browserView.DataContext as Product;
                        if (p != null) IncreaseTime(Statistics.TimeTypes.BuyDialog, p.ProductID, e.LiveTime);
                    };
                }
                return _browserView;
            }
        }

        public WeakDelegateCommand<Product> ShowProduct { get; private set; }
        public WeakDelegateCommand<Product> ShowTutorial { get; private set; }
        public WeakDelegateCommand<Article> ShowArticle { get; private set; }

        public WeakDelegateCommand<Product> ShowBuyNow { get; private set; }
        public WeakDelegateCommand<Product> ShowFastBuyNow { get; private set; }
        public WeakDelegateCommand<Product> ShowTutorailBuyNow { get; private set; }
        public WeakDelegateCommand ShowWhyUpgrade { get; private set; }
        public WeakDelegateCommand ShowUpgrade { get; private set; }
        public WeakDelegateCommand ShowSettings { get; private set; }
        public WeakDelegateCommand<string> Activate { get; private set; }
        public WeakDelegateCommand OnHided { get; private set; }
        public WeakDelegateCommand OnShowed { get; private set; }

        public MainWindowVM()
        {

            // Everything that touches settings, registration or the database runs only outside the
            // designer.
            if (!IsInDesignMode)
            {
                Settings.Default.Code = null;
                // The light flag is the inverse of the registration check on the stored code.
                _isLightVersion = !Registration.IsValid(Settings.Default.Code);

                PopupContainer = new PopupContainer();

                ShowProduct = new WeakDelegateCommand<Product>(
                    (p) =>
                    {
                        // Each show command fills the shared popup, adds it to the container, then
                        // records a click. IncreaseClicks reads p.ProductID, so these commands
                        // expect a non-null item.
                        ProductPopup.InitializePopup(p);
                        PopupContainer.Add(ProductPopup);
                        IncreaseClicks(Statistics.ClickTypes.Product, p.ProductID);
                    });
                ShowTutorial = new WeakDelegateCommand<Product>(
                    (p) =>
                    {
                        TutorialPopup.InitializePopup(p);
                        PopupContainer.Add(TutorialPopup);
                        IncreaseClicks(Statistics.ClickTypes.Tutorial, p.ProductID);
                    });
                ShowArticle = new WeakDelegateCommand<Article>(
                    (a) =>
                    {
                        ArticlePopup.InitializePopup(a);
                        PopupContainer.Add(ArticlePopup);
                        IncreaseClicks(Statistics.ClickTypes.Article, a.ArticleID);

                    },
                    (a) => a != null);

                ShowBuyNow = new WeakDelegateCommand<Product>(
                    p =>
                    {
                        ShowBrowser(p);
                        IncreaseClicks(Statistics.ClickTypes.BuyNow, p.ProductID);
                    },
                    p => p != null);

                ShowFastBuyNow = new WeakDelegateCommand<Product>(
                    p =>
                    {
                        ShowBrowser(p);
                        IncreaseClicks(Statistics.ClickTypes.FastBuyNow, p.ProductID);
                    });
                ShowTutorailBuyNow = new WeakDelegateCommand<Product>(
                    p =>
                    {
                        ShowBrowser(p);
                        IncreaseClicks(Statistics.ClickTypes.TutorialBuyNow, p.ProductID);
                    });
                ShowWhyUpgrade = new WeakDelegateCommand(
                    () => PopupContainer.Add(new WhyUpgradeView()));
                ShowUpgrade = new WeakDelegateCommand(
                    () => PopupContainer.Add(new RegisterView()));
                ShowSettings = new WeakDelegateCommand(
                    () => { EvveLia.Settings settings = new EvveLia.Settings(); settings.Owner = System.Windows.Application.Current.MainWindow; settings.ShowDialog(); });
                Activate = new WeakDelegateCommand<string>(
                    (code) =>
                    {
                        // Only a code that passes validation is stored. Switching to the full
                        // version then reloads products without the price filter.
                        if (Registration.IsValid(code))
                        {
                            Settings.Default.Code = code;
                            IsLightVersion = false;
                        }
                    }
                    );

                OnHided = new WeakDelegateCommand(
                    () =>
                    {
                        // When the window is hidden, the time shown so far is charged to the
                        // current category so hidden time is not counted.
                        if (SelectedCategory == null) return;

                          IncreaseTime(Statistics.TimeTypes.Category, SelectedCategory.CategoryID, DateTime.Now - _lastCategoryChange);
                            _lastCategoryChange = DateTime.Now;
                            
                    });
                OnShowed = new WeakDelegateCommand(
                    () =>
                    {
                        // Restarts the category clock when the window is shown again, so the
                        // interval while hidden is dropped.
                        _lastCategoryChange = DateTime.Now;
                       
                    });

                _selectCategoryCallback = (category) =>
                {
                    // Products are rebuilt under the lock because the context is shared with the
                    // timer and UI commands. The notification is raised afterwards on the pool
                    // thread.
                    lock (_modelLock)
                    {
                        ChangeProducts(category);
                    }
                    OnPropertyChanged("Products");
                    GC.Collect();
                };


                // The single-argument constructor starts the timer disabled. Change then makes the
                // first tick fire one hour after construction. The field keeps the timer from
                // being collected.
                _statisticsTimer = new System.Threading.Timer((o)=>SendStatistics());
                // One hour is 3,600,000 milliseconds. It is used as both the first delay and the
                // period.
                int hour = (int)TimeSpan.FromHours(1).TotalMilliseconds;
                _statisticsTimer.Change(hour, hour);
            }

            if (IsInDesignMode)
            {
                // Designer sample data is written straight into the fields, with no notifications,
                // statistics or timer.
                _articles = new List<Article>();
                _categories = new List<CategoryInBuild>();
                _products = new List<Product>();

                for (int i = 0; i < 4; i++)
                {
                    _articles.Add(
                        new Article()
                        {
                            Title = "Article #" + i,
                            Document = GetSimpleFlowDoc(" Text of article " + i).ToArray()
                        });
                    _categories.Add(
                        new CategoryInBuild()
                        {
                            CategoryName = "Category # " + i,
                            SortIndex = i
                        });
                    var product = new Product()
                    {
                        ShortDescription = " Short description of product #" + i,
                        Name = "Product " + i,
                        Date = DateTime.Now,
                        Complexity = "Easy",
                        OS = "Windows",
                        Price = 10.1M,
                        Version = i + ".05",
                        Company = "Drametra LTD.",
                        Rating = 5,
                        VotesCount = 512,
                        Url = "http://stackoverflow.com",
                        LongDescription = GetSimpleFlowDoc("Long description of product # " + i).ToArray(),
                        Tutorial = GetSimpleFlowDoc("Tutorial of product # " + i).ToArray()
                    };

                    for (int j = 0; j < 3; j++)
                    {
                        product.Categories.Add(new Category() { Name = "Category #" + j });
                        Image image = new Image() { IsActive = true };
                        // Copies the packaged image resource into memory so its bytes can be
                        // stored on the sample Image.
                        using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                        {
                            System.Windows.Application.GetResourceStream(
                                new Uri("pack://application:,,,/EvveLia;component/ImagesUI/drametra.png")).
                                Stream.CopyTo(ms);
                            image.Bitmap = ms.ToArray();
                        }
                        product.Images.Add(image);
                    }

                    _products.Add(product);
                }

                // The first sample category is preselected so the designer shows a selection.
                _selectedCategory = _categories[0];
            }
        }

        /// <summary>
        /// Wraps plain text in a one-paragraph FlowDocument. The sample items then store it through
        /// their ToArray extension.
        /// </summary>
        private FlowDocument GetSimpleFlowDoc(String text)
        {
            return new FlowDocument()
            {
                Blocks =
                {
                    new Paragraph(
                        new Run(text))
                }
            };
        }
        /// <summary>
        /// Runs on the pool thread under _modelLock. It assigns the field, not the Products setter,
        /// so the callback raises the notification itself.
        /// </summary>
        private void ChangeProducts(Object category)
        {

            var selectedCategory = category as CategoryInBuild;
            if (selectedCategory != null)
            {
                // If building the list throws a NullReferenceException, for example when the entry
                // has no Category, _products keeps its previous list and no click is recorded.
                try
                {
                    _products = IsLightVersion ?
                               new List<Product>(selectedCategory.Category.Products.Where(p => p.IsActive && p.Price > 0)) :
                               new List<Product>(selectedCategory.Category.Products.Where(p => p.IsActive));
                    // Counts the selection as a Category click once the list has been built.
                    IncreaseClicks(Statistics.ClickTypes.Category, selectedCategory.CategoryID);
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>
        /// Keeps one row per (type, id) pair; the first click creates a row with count 1. Saves on
        /// every call. It runs on whichever thread calls it: UI commands, the category worker or
        /// the statistics timer, one at a time under the model lock.
        /// </summary>
        private void IncreaseClicks(Statistics.ClickTypes type, long id)
        {
            lock (_modelLock)
            {
                var statistic = Model.ClicksStatistics.FirstOrDefault(i => i.ClickType == (int)type && i.ItemID == id);
                if (statistic != null)
                {
                    statistic.ClicksCount++;
                }
                else
                {
                    statistic = new ClicksStatistic();
                    statistic.ClicksCount = 1;
                    statistic.ClickType = (int)type;
                    statistic.ItemID = id;
                    Model.AddToClicksStatistics(statistic);
                }
                Model.SaveChanges();
            }
        }
        /// <summary>
        /// Adds span to the stored time for the (type, id) pair, or creates a row holding span. For
        /// example, a row at 2 minutes that gets 30 seconds ends at 2 minutes 30 seconds. It saves
        /// on every call, under the lock.
        /// </summary>
        private void IncreaseTime(Statistics.TimeTypes type, long id, TimeSpan span)
        {
            lock (_modelLock)
            {
                var statistic = Model.TimeStatistics.FirstOrDefault(i => i.TimeType == (int)type && i.ItemID == id);
                if (statistic != null)
                {
                    statistic.Time += span;
                }
                else
                {
                    statistic = new TimeStatistic();
                    statistic.Time = span;
                    statistic.TimeType = (int)type;
                    statistic.ItemID = id;
                    Model.AddToTimeStatistics(statistic);
                }
                Model.SaveChanges();
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional("DEBUG")]
        private void PrintTime()
        {
        }

        /// <summary>
        /// With the system browser option set, the template code is appended to the product URL as
        /// a templateId parameter and the URL is opened externally. Otherwise the page opens in the
        /// in-app browser popup.
        /// </summary>
        private void ShowBrowser(Product p)
        {
            if (Settings.Default.UseSystemBrowser) System.Diagnostics.Process.Start(p.Url + "&templateId=" + Settings.Default.TemplateCode);
            else
            {
                BrowserPopup.InitializePopup(p);
                PopupContainer.Add(BrowserPopup);
            }
        }

        /// <summary>
        /// Reading the two getters builds the product and browser views ahead of their first use.
        /// </summary>
        public void LazyCreateProductPopUp()
        {
            ProductView pr = ProductPopup;
            BrowserView bv = BrowserPopup;
        }

        public void BeginSendStatistics()
        {
            // The thread is a foreground thread, so the process does not exit until the send
            // finishes.
            new System.Threading.Thread(new System.Threading.ThreadStart(() => SendStatistics())) { IsBackground = false }.Start();
        }
        /// <summary>
        /// Any exception anywhere in the method is swallowed, so a failed send leaves the rows in
        /// place for the next attempt.
        /// </summary>
        public void SendStatistics()
        {
            try
            {
                // Charges the current category's time first so it is part of this report. If
                // SelectedCategory is null, this throws and the catch ends the call with nothing
                // sent.
                IncreaseTime(Statistics.TimeTypes.Category, SelectedCategory.CategoryID, DateTime.Now - _lastCategoryChange);
                _lastCategoryChange = DateTime.Now;

                List<ClicksStatistic> clicks;
                List<TimeStatistic> times;

                List<ClickStatisticItem> clickItems = new List<ClickStatisticItem>();
                List<TimeStatisticItem> timeItems = new List<TimeStatisticItem>();

                // The model is locked while the report is read from it, but not during the send.
                lock (_modelLock)
                {
                    // Both lists hold tracked entities, and these same objects are deleted after
                    // the send.
                    clicks = GetClicks();
                    times = GetTimes();

                    foreach (var item in clicks)
                    {
                        clickItems.Add(new ClickStatisticItem()
                        {
                            Count = item.ClicksCount,
                            ClickType = ((Statistics.ClickTypes)item.ClickType).ToString(),
                            ID = item.ItemID,
                            Name = GetClickName(item.ItemID, (Statistics.ClickTypes)item.ClickType)
                        });

                    }
                    foreach (var item in times)
                    {
                        timeItems.Add(new TimeStatisticItem()
                        {
                            ID = item.ItemID,
                            Time = item.Time.ToString(),
                            TimeType = ((Statistics.TimeTypes)item.TimeType).ToString(),
                            Name = GetTimeName(item.ItemID, (Statistics.TimeTypes)item.TimeType)
                        });
                    }
                }
                // Runs on the calling thread, not the UI thread. It comes before the request
                // because the request reads the window's InMinimized, InNormal and InTray values.
                MainWindow.Instance.MeasureTimes();
                _lastCategoryChange = DateTime.Now;

                StatisticRequest request = new StatisticRequest()
                {
                    LocalDate = System.DateTime.Now,
                    Hash = SystemInfo.GetHash(),
                    IP = SystemInfo.IP,
                    Memory = SystemInfo.Memory,
                    Processor = SystemInfo.Prosessor,
                    OS = SystemInfo.OS,
                    ClientName = Settings.Default.Build,
                    ScreenWidth = Screen.PrimaryScreen.Bounds.Width,
                    ScreenHeight = Screen.PrimaryScreen.Bounds.Height,
                    InMinimized = MainWindow.Instance.InMinimized.ToString(),
                    InNormal = MainWindow.Instance.InNormal.ToString(),
                    InTray = MainWindow.Instance.InTray.ToString(),
                    Clicks = clickItems,
                    Times = timeItems
                };


                // Send is called outside the lock, so other threads can record statistics while it
                // runs. Anything recorded meanwhile is not in clicks or times.
                request.Send("http://www.drametra.com/UpdateInfo");

                // Clears the reported click and time rows only after a send that did not throw.
                lock (_modelLock)
                {
                    foreach (var item in clicks)
                    {
                        Model.DeleteObject(item);
                    }
                    foreach (var item in times)
                    {
                        Model.DeleteObject(item);
                    }

                    // After the reported rows are marked for deletion, every click row still
                    // returned by the store query is also marked for deletion before the single
                    // save.
                    if (Model.ClicksStatistics.Any())
                    {
                        foreach (var item in Model.ClicksStatistics)
                        {
                            Model.DeleteObject(item);
                        }
                    }
                    Model.SaveChanges();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Merges rows already saved in the store with ClicksStatistic entities still in the Added
        /// state. For example, a pending (Product, 7) row with count 2 and a saved (Product, 7) row
        /// with count 5 give one entry with count 7. Counts are added into the pending entity in
        /// place. A saved row with no pending match is added to the list as it is.
        /// </summary>
        private List<ClicksStatistic> GetClicks()
        {
            var saved = Model.ClicksStatistics.ToList();
            // Added entities are read from the state manager because the store query returns only
            // rows that have been saved.
            var pending = Model.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(o => o.Entity != null).Select(o => o.Entity).OfType<ClicksStatistic>().ToList();

            if (saved.Any())
            {
                foreach (var item in saved)
                {
                    var old = pending.FirstOrDefault(c => c.ClickType == item.ClickType && c.ItemID == item.ItemID);
                    if (old != null)
                    {
                        old.ClicksCount += item.ClicksCount;
                    }
                    else pending.Add(item);
                }
            }

            return pending;
        }
        /// <summary>
        /// Same merge as GetClicks for time rows, summing Time for a matching (type, id) pair. For
        /// example, 1 minute pending plus 4 minutes saved gives 5 minutes on the pending entity.
        /// </summary>
        private List<TimeStatistic> GetTimes()
        {
            var saved = Model.TimeStatistics.ToList();
            var pending = Model.ObjectStateManager.GetObjectStateEntries(EntityState.Added).Where(o => o.Entity != null).Select(o => o.Entity).OfType<TimeStatistic>().ToList();

            if (saved.Any())
            {
                foreach (var item in saved)
                {
                    var old = pending.FirstOrDefault(c => c.TimeType == item.TimeType && c.ItemID == item.ItemID);
                    if (old != null)
                    {
                        old.Time += item.Time;
                    }
                    else pending.Add(item);
                }
            }

            return pending;
        }

        /// <summary>
        /// All five product-related click types resolve to the product name, Article to the article
        /// title and Category to the category name. A missing item or any other type gives null.
        /// </summary>
        private String GetClickName(long id, Statistics.ClickTypes type)
        {
            if (type == Statistics.ClickTypes.Product ||
                type == Statistics.ClickTypes.Tutorial ||
                type == Statistics.ClickTypes.FastBuyNow ||
                type == Statistics.ClickTypes.BuyNow ||
                type == Statistics.ClickTypes.TutorialBuyNow)
            {
                var p = Model.Products.FirstOrDefault(i => i.ProductID == id);
                return p != null ? p.Name : null;
            }

            if (type == Statistics.ClickTypes.Article)
            {
                var a = Model.Articles.FirstOrDefault(i => i.ArticleID == id);
                return a != null ? a.Title : null;
            }
            if (type == Statistics.ClickTypes.Category)
            {
                var c = Model.Categories.FirstOrDefault(i => i.CategoryID == id);
                return c != null ? c.Name : null;
            }

            return null;
        }
        /// <summary>
        /// Product, Tutorial and BuyDialog times name the product, Article the title and Category
        /// the category name. Anything unmatched gives null.
        /// </summary>
        private String GetTimeName(long id, Statistics.TimeTypes type)
        {
            if (type == Statistics.TimeTypes.Product ||
                type == Statistics.TimeTypes.Tutorial ||
                type == Statistics.TimeTypes.BuyDialog)
            {
                var p = Model.Products.FirstOrDefault(i => i.ProductID == id);
                return p != null ? p.Name : null;
            }

            if (type == Statistics.TimeTypes.Article)
            {
                var a = Model.Articles.FirstOrDefault(i => i.ArticleID == id);
                return a != null ? a.Title : null;
            }
            if (type == Statistics.TimeTypes.Category)
            {
                var c = Model.Categories.FirstOrDefault(i => i.CategoryID == id);
                return c != null ? c.Name : null;
            }

            return null;
        }
    }
}
