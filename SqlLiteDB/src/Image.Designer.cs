using System;
using System.ComponentModel;
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SqlLiteDB {
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="dbModel", Name="Image")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Image : EntityObject {
        #region Factory Method
        
        /// <summary>
        /// Create a new Image object.
        /// </summary>
        /// <param name="imageID">Initial value of the ImageID property.</param>
        /// <param name="productID">Initial value of the ProductID property.</param>
        /// <param name="bitmap">Initial value of the Bitmap property.</param>
        /// <param name="isActive">Initial value of the IsActive property.</param>
        /// <param name="sortIndex">Initial value of the SortIndex property.</param>
        public static Image CreateImage(global::System.Int64 imageID, global::System.Int64 productID, global::System.Byte[] bitmap, global::System.Boolean isActive, global::System.Int64 sortIndex) {
            Image image = new Image();
            image.ImageID = imageID;
            image.ProductID = productID;
            image.Bitmap = bitmap;
            image.IsActive = isActive;
            image.SortIndex = sortIndex;
            return image;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ImageID {
            get {
                return _ImageID;
            }
            set {
                if (_ImageID != value) {
                    OnImageIDChanging(value);
                    ReportPropertyChanging("ImageID");
                    _ImageID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImageID");
                    OnImageIDChanged();
                }
            }
        }
        private global::System.Int64 _ImageID;
        partial void OnImageIDChanging(global::System.Int64 value);
        partial void OnImageIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 ProductID {
            get {
                return _ProductID;
            }
            set {
                OnProductIDChanging(value);
                ReportPropertyChanging("ProductID");
                _ProductID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ProductID");
                OnProductIDChanged();
            }
        }
        private global::System.Int64 _ProductID;
        partial void OnProductIDChanging(global::System.Int64 value);
        partial void OnProductIDChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Byte[] Bitmap {
            get {
                return StructuralObject.GetValidValue(_Bitmap);
            }
            set {
                OnBitmapChanging(value);
                ReportPropertyChanging("Bitmap");
                _Bitmap = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Bitmap");
                OnBitmapChanged();
            }
        }
        private global::System.Byte[] _Bitmap;
        partial void OnBitmapChanging(global::System.Byte[] value);
        partial void OnBitmapChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsActive {
            get {
                return _IsActive;
            }
            set {
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private global::System.Boolean _IsActive;
        partial void OnIsActiveChanging(global::System.Boolean value);
        partial void OnIsActiveChanged();
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 SortIndex {
            get {
                return _SortIndex;
            }
            set {
                OnSortIndexChanging(value);
                ReportPropertyChanging("SortIndex");
                _SortIndex = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SortIndex");
                OnSortIndexChanged();
            }
        }
        private global::System.Int64 _SortIndex;
        partial void OnSortIndexChanging(global::System.Int64 value);
        partial void OnSortIndexChanged();
        
    
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("dbModel", "FK_Images_0", "Product")]
        public Product Product {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Product>("dbModel.FK_Images_0", "Product").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Product>("dbModel.FK_Images_0", "Product").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Product> ProductReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Product>("dbModel.FK_Images_0", "Product");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Product>("dbModel.FK_Images_0", "Product", value);
                }
            }
        }

        #endregion
    }

    #endregion

    
}
