using System;
using System.ComponentModel;
using System.Data;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmSchemaAttribute()]
#region EDM Relationship Metadata

[assembly: EdmRelationshipAttribute("dbModel", "FK_Images_0", "Product", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(SqlLiteDB.Product), "Image", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SqlLiteDB.Image), true)]
[assembly: EdmRelationshipAttribute("dbModel", "ProductsCategories", "Product", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SqlLiteDB.Product), "Category", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SqlLiteDB.Category))]
[assembly: EdmRelationshipAttribute("dbModel", "FK_CategoriesInBuilds_0", "Build", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(SqlLiteDB.Build), "CategoriesInBuild", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SqlLiteDB.CategoryInBuild), true)]
[assembly: EdmRelationshipAttribute("dbModel", "FK_CategoriesInBuilds_1", "Category", System.Data.Metadata.Edm.RelationshipMultiplicity.One, typeof(SqlLiteDB.Category), "CategoriesInBuild", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(SqlLiteDB.CategoryInBuild), true)]

#endregion

namespace SqlLiteDB
{
    #region Contexts
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class dbEntities : ObjectContext
    {
        #region Private Fields

        private ObjectSet<Article> _Articles;
        private ObjectSet<Build> _Builds;
        private ObjectSet<Category> _Categories;
        private ObjectSet<CategoryInBuild> _CategoryInBuilds;
        private ObjectSet<Image> _Images;
        private ObjectSet<Product> _Products;
        private ObjectSet<ClicksStatistic> _ClicksStatistics;
        private ObjectSet<TimeStatistic> _TimeStatistics;

        #endregion
        #region Constructors
        
        /// <summary>
        /// The context containing all of the entity sets and relationship sets.
        /// </summary>
        public dbEntities() : base("name=dbEntities", "dbEntities")
        {
            // Lazy loading lets navigation properties such as Build.CategoriesInBuild and
            // CategoryInBuild.Build fetch related rows on first access. That needs this context to
            // still be open. Every constructor sets it, so the behaviour does not depend on which
            // one is used.
            ContextOptions.LazyLoadingEnabled = true;
        }
        
    	/// <exclude />
    	public dbEntities(string connectionString) : base(connectionString, "dbEntities")
        {
            // The setting matches the parameterless constructor. The connection string is passed
            // through unchanged and the container name stays "dbEntities".
            ContextOptions.LazyLoadingEnabled = true;
        }
        
        /// <exclude />
    	public dbEntities(global::System.Data.EntityClient.EntityConnection connection) : base(connection, "dbEntities")
        {
            // The same setting again; the given connection is used as it is.
            ContextOptions.LazyLoadingEnabled = true;
        }
        
        #endregion
    	#region ObjectSet Properties
    
    	/// <exclude />
    	public ObjectSet<Article> Articles
        {
            // The set is created on first request and then reused for the life of this context.
            // The name must match the entity set in the "dbEntities" container, and a wrong name
            // fails only when the set is first requested.
            get { return _Articles  ?? (_Articles = CreateObjectSet<Article>("Articles")); }
        }

    	/// <exclude />
    	public ObjectSet<Build> Builds
        {
            get { return _Builds  ?? (_Builds = CreateObjectSet<Build>("Builds")); }
        }

    	/// <exclude />
    	public ObjectSet<Category> Categories
        {
            get { return _Categories  ?? (_Categories = CreateObjectSet<Category>("Categories")); }
        }

    	/// <exclude />
    	public ObjectSet<CategoryInBuild> CategoryInBuilds
        {
            get { return _CategoryInBuilds  ?? (_CategoryInBuilds = CreateObjectSet<CategoryInBuild>("CategoryInBuilds")); }
        }

    	/// <exclude />
    	public ObjectSet<Image> Images
        {
            get { return _Images  ?? (_Images = CreateObjectSet<Image>("Images")); }
        }

    	/// <exclude />
    	public ObjectSet<Product> Products
        {
            get { return _Products  ?? (_Products = CreateObjectSet<Product>("Products")); }
        }

    	/// <exclude />
    	public ObjectSet<ClicksStatistic> ClicksStatistics
        {
            get { return _ClicksStatistics  ?? (_ClicksStatistics = CreateObjectSet<ClicksStatistic>("ClicksStatistics")); }
        }

    	/// <exclude />
    	public ObjectSet<TimeStatistic> TimeStatistics
        {
            get { return _TimeStatistics  ?? (_TimeStatistics = CreateObjectSet<TimeStatistic>("TimeStatistics")); }
        }

        #endregion

        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the Articles EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToArticles(Article article)
        {
            // The string names the target entity set and has to agree with the Articles property;
            // Articles.AddObject(article) does the same through the typed set.
            base.AddObject("Articles", article);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Builds EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBuilds(Build build)
        {
            base.AddObject("Builds", build);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Categories EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCategories(Category category)
        {
            base.AddObject("Categories", category);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the CategoryInBuilds EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToCategoryInBuilds(CategoryInBuild categoryInBuild)
        {
            base.AddObject("CategoryInBuilds", categoryInBuild);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Images EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToImages(Image image)
        {
            base.AddObject("Images", image);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the Products EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToProducts(Product product)
        {
            base.AddObject("Products", product);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the ClicksStatistics EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToClicksStatistics(ClicksStatistic clicksStatistic)
        {
            base.AddObject("ClicksStatistics", clicksStatistic);
        }

        /// <summary>
        /// Deprecated Method for adding a new object to the TimeStatistics EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToTimeStatistics(TimeStatistic timeStatistic)
        {
            base.AddObject("TimeStatistics", timeStatistic);
        }

        #endregion
    }
    

    #endregion
    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="Article")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Article : EntityObject, IDataErrorInfo
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long ArticleID
        {
            get
            {
                return _ArticleID;
            }
            set
            {
                // Assigning the current key value again does nothing, so no change is reported for
                // it. Only a real key change goes through the change-tracking calls.
                if (_ArticleID != value)
                {
                    ReportPropertyChanging("ArticleID");
                    _ArticleID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ArticleID");
                }
            }
        }
        private long _ArticleID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public byte[] Document
        {
            get
            {
                // GetValidValue hands back a copy of the stored bytes. Editing the returned array
                // in place therefore neither changes the document nor marks the entity dirty;
                // assign a new array instead.
                return StructuralObject.GetValidValue(_Document);
            }
            set
            {
                // There is no equality check here. Every assignment, even of the same array, is
                // reported as a change and goes through OnDocumentChanged.
                ReportPropertyChanging("Document");
                // With isNullable false, SetValidValue throws a ConstraintException for null.
                // Document can therefore only be null on an instance that has never had it
                // assigned.
                _Document = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Document");
                // This runs after the new value is stored and reported, so the dirty flag is never
                // set ahead of the actual change.
                OnDocumentChanged();
            }
        }
        private byte[] _Document;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                ReportPropertyChanging("Title");
                // A null title throws here for the same reason. An empty or whitespace title is
                // accepted and is only caught by the validation indexer below.
                _Title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Title");
                OnTitleChanged();
            }
        }
        private string _Title;
        #endregion

        /// <summary>
        /// The flag is kept only in memory. It is not mapped, so SaveChanges neither stores nor
        /// clears it, and the caller has to reset it after saving.
        /// </summary>
        private bool _isDirty;

        #region Factory Methods
        /// <summary>
        /// Create a new Article object.
        /// </summary>
        /// <param name="articleID">Initial value of the ArticleID property.</param>
        /// <param name="document">Initial value of the Document property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        public static Article CreateArticle(long articleID, byte[] document, string title)
        {
            Article article = new Article();
            // Each setter here runs on a detached entity, so Title and Document mark it dirty only
            // when articleID is 0. CreateArticle(0, doc, "A") returns with IsDirty true, while
            // CreateArticle(7, doc, "A") returns with IsDirty false. A null document or title
            // throws.
            article.ArticleID = articleID;
            article.Document = document;
            article.Title = title;
            return article;
        }
        #endregion

        /// <summary>
        /// Unlike Build, Category and CategoryInBuild, this setter raises the IsDirty notification
        /// on every assignment, not only when the value changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (value != _isDirty)
                {
                    _isDirty = value;
                }
                OnPropertyChanged("IsDirty");
            }
        }

        private void OnTitleChanged()
        {
            // A tracked entity counts as edited, and so does a detached one whose key is still 0.
            // A detached entity with a nonzero key is left clean.
            if (EntityState != EntityState.Detached || ArticleID == 0)
            {
                IsDirty = true;
            }
        }

        private void OnDocumentChanged()
        {
            // The rule is the same as for Title, so either property alone is enough to set the
            // flag.
            if (EntityState != EntityState.Detached || ArticleID == 0)
            {
                IsDirty = true;
            }
        }

        #region IDataErrorInfo
        /// <summary>
        /// This combines the indexer's messages for every property and is empty when none of them
        /// fails.
        /// </summary>
        public string Error
        {
            get { return this.GetError(); }
        }

        /// <summary>
        /// WPF binding validation calls this with a property name. An empty string means valid, and
        /// that includes any name not checked here.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Names are compared case-sensitively and must match the property names exactly.
                if (columnName == "Title")
                {
                    if (String.IsNullOrWhiteSpace(Title))
                        return "Заголовок не может быть пустым";
                }

                if (columnName == "Document")
                {
                    // Document is null only on an Article that never had a document assigned,
                    // since the setter rejects null; an empty array passes this check.
                    if (Document == null)
                        return "не загружен документ";
                }

            
                return String.Empty;
            }
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="Build")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Build : EntityObject, IDataErrorInfo
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long BuildID
        {
            get
            {
                return _BuildID;
            }
            set
            {
                // As with ArticleID, reassigning the same key reports nothing.
                if (_BuildID != value)
                {
                    ReportPropertyChanging("BuildID");
                    _BuildID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BuildID");
                }
            }
        }
        private long _BuildID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // A null name throws inside SetValidValue, while blank names get through to
                // validation.
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                // This is implemented in the Build partial class and marks the build dirty under
                // the same rule as Article.
                OnNameChanged();
            }
        }
        private string _Name;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_CategoriesInBuilds_0", "CategoriesInBuild")]
        public EntityCollection<CategoryInBuild> CategoriesInBuild
        {
            get
            {
                // The collection is resolved through the FK_CategoriesInBuilds_0 relationship.
                // With lazy loading on, the first read on an attached build loads the rows.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CategoryInBuild>("dbModel.FK_CategoriesInBuilds_0", "CategoriesInBuild");
            }
            set
            {
                // A null assignment is ignored, so the collection cannot be replaced by setting it
                // to null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CategoryInBuild>("dbModel.FK_CategoriesInBuilds_0", "CategoriesInBuild", value);
                }
            }
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Create a new Build object.
        /// </summary>
        /// <param name="buildID">Initial value of the BuildID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Build CreateBuild(long buildID, string name)
        {
            Build build = new Build();
            // As with CreateArticle, Name marks the new build dirty only when buildID is 0.
            build.BuildID = buildID;
            build.Name = name;
            return build;
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="CategoryInBuild")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class CategoryInBuild : EntityObject, IDataErrorInfo
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long CategoryInBuildID
        {
            get
            {
                return _CategoryInBuildID;
            }
            set
            {
                if (_CategoryInBuildID != value)
                {
                    ReportPropertyChanging("CategoryInBuildID");
                    _CategoryInBuildID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CategoryInBuildID");
                }
            }
        }
        private long _CategoryInBuildID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long BuildID
        {
            get
            {
                return _BuildID;
            }
            set
            {
                // Changing BuildID or CategoryID does not set IsDirty; only SortIndex and
                // CategoryName do.
                ReportPropertyChanging("BuildID");
                _BuildID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BuildID");
            }
        }
        private long _BuildID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long CategoryID
        {
            get
            {
                return _CategoryID;
            }
            set
            {
                ReportPropertyChanging("CategoryID");
                _CategoryID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CategoryID");
            }
        }
        private long _CategoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long SortIndex
        {
            get
            {
                return _SortIndex;
            }
            set
            {
                ReportPropertyChanging("SortIndex");
                _SortIndex = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortIndex");
                // Any long is accepted, and the row is marked dirty under the same rule as
                // Article.
                OnSortIndexChanged();
            }
        }
        private long _SortIndex;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CategoryName
        {
            get
            {
                return _CategoryName;
            }
            set
            {
                ReportPropertyChanging("CategoryName");
                // The name is held on this row itself. Nothing here copies it from Category.Name,
                // so the two can differ.
                _CategoryName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CategoryName");
                OnCategoryNameChanged();
            }
        }
        private string _CategoryName;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_CategoriesInBuilds_0", "Build")]
        public Build Build
        {
            get
            {
                // Value is null when no build is related. With lazy loading on, reading it on an
                // attached entity may load the build first.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Build>("dbModel.FK_CategoriesInBuilds_0", "Build").Value;
            }
            // Assigning null removes the link to the build.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Build>("dbModel.FK_CategoriesInBuilds_0", "Build").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Build> BuildReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Build>("dbModel.FK_CategoriesInBuilds_0", "Build");
            }
            set
            {
                // Null is ignored, as with the collection setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Build>("dbModel.FK_CategoriesInBuilds_0", "Build", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_CategoriesInBuilds_1", "Category")]
        public Category Category
        {
            get
            {
                // This is resolved through FK_CategoriesInBuilds_1 and behaves like Build above,
                // including lazy loading and a null result when nothing is related.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("dbModel.FK_CategoriesInBuilds_1", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("dbModel.FK_CategoriesInBuilds_1", "Category").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Category> CategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("dbModel.FK_CategoriesInBuilds_1", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("dbModel.FK_CategoriesInBuilds_1", "Category", value);
                }
            }
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Create a new CategoryInBuild object.
        /// </summary>
        /// <param name="categoryInBuildID">Initial value of the CategoryInBuildID property.</param>
        /// <param name="buildID">Initial value of the BuildID property.</param>
        /// <param name="categoryID">Initial value of the CategoryID property.</param>
        /// <param name="sortIndex">Initial value of the SortIndex property.</param>
        /// <param name="categoryName">Initial value of the CategoryName property.</param>
        public static CategoryInBuild CreateCategoryInBuild(long categoryInBuildID, long buildID, long categoryID, long sortIndex, string categoryName)
        {
            CategoryInBuild categoryInBuild = new CategoryInBuild();
            categoryInBuild.CategoryInBuildID = categoryInBuildID;
            categoryInBuild.BuildID = buildID;
            categoryInBuild.CategoryID = categoryID;
            // Each setter runs on a detached entity, so SortIndex and CategoryName mark the result
            // dirty only when categoryInBuildID is 0. A null categoryName throws.
            categoryInBuild.SortIndex = sortIndex;
            categoryInBuild.CategoryName = categoryName;
            return categoryInBuild;
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="Category")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Category : EntityObject, IDataErrorInfo
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long CategoryID
        {
            get
            {
                return _CategoryID;
            }
            set
            {
                if (_CategoryID != value)
                {
                    ReportPropertyChanging("CategoryID");
                    _CategoryID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CategoryID");
                }
            }
        }
        private long _CategoryID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                // This is implemented in the Category partial class under the same dirty rule.
                OnNameChanged();
            }
        }
        private string _Name;
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_CategoriesInBuilds_1", "CategoriesInBuild")]
        public EntityCollection<CategoryInBuild> CategoriesInBuilds
        {
            get
            {
                // This is the other end of FK_CategoriesInBuilds_1: the rows placing this category
                // in builds.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CategoryInBuild>("dbModel.FK_CategoriesInBuilds_1", "CategoriesInBuild");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CategoryInBuild>("dbModel.FK_CategoriesInBuilds_1", "CategoriesInBuild", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "ProductsCategories", "Product")]
        public EntityCollection<Product> Products
        {
            get
            {
                // The collection is reached through the ProductsCategories relationship and is
                // lazy-loaded like the other collections.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Product>("dbModel.ProductsCategories", "Product");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Product>("dbModel.ProductsCategories", "Product", value);
                }
            }
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Create a new Category object.
        /// </summary>
        /// <param name="categoryID">Initial value of the CategoryID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        public static Category CreateCategory(long categoryID, string name)
        {
            Category category = new Category();
            category.CategoryID = categoryID;
            // Name marks the new category dirty only when categoryID is 0. A null name throws.
            category.Name = name;
            return category;
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="ClicksStatistic")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ClicksStatistic : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long ClickStatID
        {
            get
            {
                return _ClickStatID;
            }
            set
            {
                if (_ClickStatID != value)
                {
                    // This entity has no IsDirty flag or validation, so edits show up only in the
                    // context's own change tracking.
                    ReportPropertyChanging("ClickStatID");
                    _ClickStatID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ClickStatID");
                }
            }
        }
        private long _ClickStatID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int ClickType
        {
            get
            {
                return _ClickType;
            }
            set
            {
                // Non-key setters have no equality check, so reassigning the same value is still
                // reported as a change.
                ReportPropertyChanging("ClickType");
                _ClickType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ClickType");
            }
        }
        private int _ClickType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long ItemID
        {
            get
            {
                return _ItemID;
            }
            set
            {
                ReportPropertyChanging("ItemID");
                _ItemID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ItemID");
            }
        }
        private long _ItemID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long ClicksCount
        {
            get
            {
                return _ClicksCount;
            }
            set
            {
                ReportPropertyChanging("ClicksCount");
                _ClicksCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ClicksCount");
            }
        }
        private long _ClicksCount;
        #endregion
        #region Factory Methods
        /// <summary>
        /// Create a new ClicksStatistic object.
        /// </summary>
        /// <param name="clickStatID">Initial value of the ClickStatID property.</param>
        /// <param name="clickType">Initial value of the ClickType property.</param>
        /// <param name="itemID">Initial value of the ItemID property.</param>
        /// <param name="clicksCount">Initial value of the ClicksCount property.</param>
        public static ClicksStatistic CreateClicksStatistic(long clickStatID, int clickType, long itemID, long clicksCount)
        {
            ClicksStatistic clicksStatistic = new ClicksStatistic();
            // All four values come straight from the arguments; nothing here sets a default for
            // ClicksCount.
            clicksStatistic.ClickStatID = clickStatID;
            clicksStatistic.ClickType = clickType;
            clicksStatistic.ItemID = itemID;
            clicksStatistic.ClicksCount = clicksCount;
            return clicksStatistic;
        }
        #endregion
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="TimeStatistic")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TimeStatistic : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long TimeStatID
        {
            get
            {
                return _TimeStatID;
            }
            set
            {
                if (_TimeStatID != value)
                {
                    ReportPropertyChanging("TimeStatID");
                    _TimeStatID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TimeStatID");
                }
            }
        }
        private long _TimeStatID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int TimeType
        {
            get
            {
                return _TimeType;
            }
            set
            {
                ReportPropertyChanging("TimeType");
                _TimeType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TimeType");
            }
        }
        private int _TimeType;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long ItemID
        {
            get
            {
                return _ItemID;
            }
            set
            {
                ReportPropertyChanging("ItemID");
                _ItemID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ItemID");
            }
        }
        private long _ItemID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        private long Ticks
        {
            // Ticks is private so that callers go through Time, yet it is still the mapped and
            // serialised value.
            get
            {
                return _Ticks;
            }
            set
            {
                ReportPropertyChanging("Ticks");
                _Ticks = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Ticks");
            }
        }
        private long _Ticks;

        /// <summary>
        /// Time has no storage of its own and wraps Ticks, where one tick is 100 ns. For example,
        /// 1.5 seconds is stored as 15,000,000, and the conversion is exact both ways.
        /// </summary>
        public TimeSpan Time
        {
            get { return new TimeSpan(Ticks); }
            // Every assignment is reported as a change of Ticks, even when the value is unchanged.
            set { Ticks = value.Ticks; }
        }

        #endregion
        #region Factory Methods
        /// <summary>
        /// Create a new TimeStatistic object.
        /// </summary>
        /// <param name="timeStatID">Initial value of the TimeStatID property.</param>
        /// <param name="timeType">Initial value of the TimeType property.</param>
        /// <param name="itemID">Initial value of the ItemID property.</param>
        public static TimeStatistic CreateTimeStatistic(long timeStatID, int timeType, long itemID)
        {
            TimeStatistic timeStatistic = new TimeStatistic();
            // The factory never sets Ticks, so a new statistic starts with Time equal to
            // TimeSpan.Zero.
            timeStatistic.TimeStatID = timeStatID;
            timeStatistic.TimeType = timeType;
            timeStatistic.ItemID = itemID;
            return timeStatistic;
        }
        #endregion
    }
    
    #endregion
    
}
