/*
 * Defines an Entity Framework entity for a product row that combines scalar and navigation
 * properties with editing support for a UI. Every scalar setter reports the change to the change
 * tracker before and after storing the value, and most of them then call a private hook that sets
 * IsDirty, which raises PropertyChanged when the flag flips. Validation goes through
 * IDataErrorInfo: the indexer checks Name, ShortDescription, Url and the image list, and Error
 * gathers those messages. Images live in two places, the tracked Images collection and a lazily
 * built, sorted OImages copy for binding, and AddImage, RemoveImage and ResetOImages keep them in
 * step.
 */
namespace SqlLiteDB
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so an entity
    /// reached twice through relationships is written once rather than duplicated.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="Product")]
    public class Product : EntityObject, IDataErrorInfo
    {
        #region Factory Method
        /// <summary>
        /// Fills in every column marked IsNullable=false. Because each of these setters except
        /// ProductID's runs a change hook, the returned product already has IsDirty set to true;
        /// ProductID reports a change only when productID differs from the default 0.
        /// </summary>
        public static Product CreateProduct(long productID, string name, string shortDescription, decimal price, short rating, int votesCount, bool isActive, string url)
        {
            Product product = new Product();
            product.ProductID = productID;
            product.Name = name;
            product.ShortDescription = shortDescription;
            product.Price = price;
            product.Rating = rating;
            product.VotesCount = votesCount;
            product.IsActive = isActive;
            product.Url = url;
            return product;
        }
        #endregion
        #region Primitive Properties
        private long _ProductID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long ProductID
        {
            get
            {
                return _ProductID;
            }
            set
            {
                // Only this setter compares before reporting, so assigning the current key does
                // nothing at all; it also never touches IsDirty.
                if (_ProductID != value)
                {
                    // ReportPropertyChanging has to come before the field is written and
                    // ReportPropertyChanged after it, so the tracker can record the original
                    // value; every setter below keeps this order.
                    ReportPropertyChanging("ProductID");
                    _ProductID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ProductID");
                }
            }
        }

        private string _Name;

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
                // Unlike ProductID, this setter reports the change and marks the product dirty
                // even when the same string is assigned again.
                ReportPropertyChanging("Name");
                // The false argument makes the call reject null, matching IsNullable=false; an
                // empty or blank string still passes here and is caught only by the indexer's
                // check.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }

        private string _ShortDescription;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ShortDescription
        {
            get
            {
                return _ShortDescription;
            }
            set
            {
                ReportPropertyChanging("ShortDescription");
                _ShortDescription = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ShortDescription");
                OnShortDescriptionChanged();
            }
        }

        private decimal _Price;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Price
        {
            get
            {
                return _Price;
            }
            set
            {
                ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }

        private string _Complexity;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Complexity
        {
            get
            {
                return _Complexity;
            }
            set
            {
                ReportPropertyChanging("Complexity");
                // The true argument allows null, since Complexity is an optional column; the same
                // holds for Size, OS, Version and Company.
                _Complexity = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Complexity");
                OnComplexityChanged();
            }
        }

        private short _Rating;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public short Rating
        {
            get
            {
                return _Rating;
            }
            set
            {
                ReportPropertyChanging("Rating");
                _Rating = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Rating");
                OnRatingChanged();
            }
        }

        private int _VotesCount;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int VotesCount
        {
            get
            {
                return _VotesCount;
            }
            set
            {
                ReportPropertyChanging("VotesCount");
                _VotesCount = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("VotesCount");
                OnVotesCountChanged();
            }
        }

        private string _Size;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Size
        {
            get
            {
                return _Size;
            }
            set
            {
                ReportPropertyChanging("Size");
                _Size = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Size");
                OnSizeChanged();
            }
        }

        private string _OS;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OS
        {
            get
            {
                return _OS;
            }
            set
            {
                ReportPropertyChanging("OS");
                _OS = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("OS");
                OnOSChanged();
            }
        }

        private string _Version;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
                OnVersionChanged();
            }
        }

        private Nullable<global::System.DateTime> _Date;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> Date
        {
            get
            {
                return _Date;
            }
            set
            {
                ReportPropertyChanging("Date");
                _Date = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Date");
                OnDateChanged();
            }
        }

        private bool _IsActive;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }

        private string _Company;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Company
        {
            get
            {
                return _Company;
            }
            set
            {
                ReportPropertyChanging("Company");
                _Company = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Company");
                OnCompanyChanged();
            }
        }

        private string _Url;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Url
        {
            get
            {
                return _Url;
            }
            set
            {
                ReportPropertyChanging("Url");
                _Url = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Url");
                OnUrlChanged();
            }
        }

        /// <summary>
        /// Notes, LongDescription and Tutorial are the only scalar properties read through
        /// GetValidValue, and their setters call no change hook, so editing them leaves IsDirty as
        /// it was.
        /// </summary>
        private byte[] _Notes;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] Notes
        {
            get
            {
                return StructuralObject.GetValidValue(_Notes);
            }
            set
            {
                ReportPropertyChanging("Notes");
                _Notes = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Notes");
            }
        }

        private byte[] _LongDescription;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] LongDescription
        {
            get
            {
                return StructuralObject.GetValidValue(_LongDescription);
            }
            set
            {
                ReportPropertyChanging("LongDescription");
                _LongDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LongDescription");
            }
        }

        private byte[] _Tutorial;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] Tutorial
        {
            get
            {
                return StructuralObject.GetValidValue(_Tutorial);
            }
            set
            {
                ReportPropertyChanging("Tutorial");
                _Tutorial = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Tutorial");
            }
        }

        #endregion

        #region Navigation Properties
    
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_Images_0", "Image")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<Image> Images
        {
            get
            {
                // Reads through the relationship manager rather than a stored field; this is the
                // collection that OImages is copied from.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Image>("dbModel.FK_Images_0", "Image");
            }
            set
            {
                // A null assignment is ignored; only a non-null collection is handed to the
                // relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Image>("dbModel.FK_Images_0", "Image", value);
                }
            }
        }
    
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "ProductsCategories", "Category")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<Category> Categories
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("dbModel.ProductsCategories", "Category");
            }
            set
            {
                // As with Images, null is ignored here; Categories has no cached copy and no add
                // or remove helpers in this class.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("dbModel.ProductsCategories", "Category", value);
                }
            }
        }
        #endregion

        #region Additional

        /// <summary>
        /// IsDirty has no EDM attribute, so it is not a stored column; nothing in this class sets
        /// it back to false, so callers must clear it themselves.
        /// </summary>
        private bool _isDirty;
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                // PropertyChanged for IsDirty fires only on a real flip, so a run of edits raises
                // it once until someone resets the flag.
                if(_isDirty!= value)
                {
                    _isDirty = value;
                    OnPropertyChanged("IsDirty");                    
                }
            }
        }


        public string Error
        {
            // IDataErrorExtensions.GetError joins the per-column messages below.
            get { return this.GetError(); }
        }

        public string this[string columnName]
        {
            get
            {
                // A column is invalid when its value is null, empty or only whitespace, so a Name
                // of three spaces passes the setter but gets the message here that the name may
                // not be empty.
                if (columnName == "Name" && string.IsNullOrWhiteSpace(Name))
                {
                    return "имя не может быть пустым";
                }
                if (columnName == "ShortDescription" && string.IsNullOrWhiteSpace(ShortDescription))
                {
                    return "не задано короткое описание";
                }
                if (columnName == "Url" && string.IsNullOrWhiteSpace(Url))
                {
                    return "не задан url";
                }
                // Asking about OImages builds that collection if it has not been built yet, which
                // reads Images; the message demands at least one screenshot.
                if(columnName == "OImages" && OImages.Count == 0)
                {
                    return "должен быть хотя бы один скриншот";
                }
                // Any other column name, and any checked column that passes, yields an empty
                // string, which IDataErrorInfo treats as no error.
                return string.Empty;
            }
        }

        /// <summary>
        /// Cached copy of Images for binding; null means it has not been built since construction
        /// or the last ResetOImages.
        /// </summary>
        private ObservableCollection<Image> _oImages;
        public ObservableCollection<Image> OImages
        {
            get
            {
                if(_oImages == null)
                {
                    // Built once, in ascending SortIndex order: images with SortIndex 3, 1 and 2
                    // appear as 1, 2, 3. Later changes to Images show up only through AddImage,
                    // RemoveImage or a rebuild after ResetOImages.
                    _oImages = new ObservableCollection<Image>(Images.OrderBy(i => i.SortIndex));
                }
                return _oImages;
            }
        }

        /// <summary>
        /// Lets outside code ask bound views to re-read Error when validity changed without going
        /// through AddImage or RemoveImage.
        /// </summary>
        public void ReportErrorChanged()
        {
            OnPropertyChanged("Error");
        }

        public void AddImage(Image image)
        {
            // OImages is updated first: if it is still unbuilt, it is built from Images as they
            // stand, without the new image, so each collection receives the image once.
            OImages.Add(image);
            // The new image goes to the end of OImages whatever its SortIndex; the sorted order
            // returns only after ResetOImages.
            Images.Add(image);
            // Changing the image set marks the product dirty even though no scalar column changed.
            IsDirty = true;
            // Raising Error makes bound views run validation again, since the OImages count rule
            // may now pass or fail.
            OnPropertyChanged("Error");
        }

        public void RemoveImage(Image image)
        {
            // Images is changed first, so if OImages is still unbuilt it is built without the
            // image and the second Remove simply finds nothing.
            Images.Remove(image);
            OImages.Remove(image);
            IsDirty = true;
            // After removing the last image the OImages rule fails, and this notice lets views
            // show that at once.
            OnPropertyChanged("Error");
        }

        public void ResetOImages()
        {
            // Dropping the cache does not mark the product dirty; the notice below makes bindings
            // read OImages again, which rebuilds it from Images in SortIndex order.
            _oImages = null;
            OnPropertyChanged("OImages");
        }

        /// <summary>
        /// Each hook below only marks the product dirty; they run after ReportPropertyChanged, so
        /// tracker notifications go out before IsDirty flips.
        /// </summary>
        private void OnCompanyChanged()
        {
            IsDirty = true;
        }

        private void OnComplexityChanged()
        {
            IsDirty = true;
        }

        private void OnDateChanged()
        {
            IsDirty = true;
        }

        private void OnIsActiveChanged()
        {
            IsDirty = true;
        }

        private void OnNameChanged()
        {
            IsDirty = true;
        }

        private void OnOSChanged()
        {
            IsDirty = true;
        }

        private void OnPriceChanged()
        {
            IsDirty = true;
        }

        private void OnRatingChanged()
        {
            IsDirty = true;
        }

        private void OnShortDescriptionChanged()
        {
            IsDirty = true;
        }

        private void OnSizeChanged()
        {
            IsDirty = true;
        }

        private void OnUrlChanged()
        {
            IsDirty = true;
        }

        private void OnVersionChanged()
        {
            IsDirty = true;
        }

        private void OnVotesCountChanged()
        {
            IsDirty = true;
        }

        #endregion
    }
}
