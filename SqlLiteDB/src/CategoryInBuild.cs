/*
 * Adds dirty tracking and validation to CategoryInBuild: changing SortIndex or CategoryName flags
 * it dirty, and a blank CategoryName is reported through IDataErrorInfo.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.ComponentModel;

namespace SqlLiteDB
{
    public partial class CategoryInBuild : IDataErrorInfo
    {
        private bool _isDirty;
        /// <summary>
        /// Raises a notification only when the flag actually changes.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (value != _isDirty)
                {
                    _isDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }

        private void OnSortIndexChanged()
        {
            // Attached entities or unsaved ones (CategoryInBuildID 0) are flagged; a detached
            // entity with a nonzero key is not.
            if (EntityState != EntityState.Detached || CategoryInBuildID == 0)
            {
                IsDirty = true;
            }
        }

        private void OnCategoryNameChanged()
        {
            if (EntityState != EntityState.Detached || CategoryInBuildID == 0)
            {
                IsDirty = true;
            }
        }

        #region IDataErrorInfo
        public string Error
        {
            get { return this.GetError(); }
        }

        public string this[string columnName]
        {
            get
            {
                // Only CategoryName is validated; BuildID, CategoryID and SortIndex always pass
                // with an empty string.
                if (columnName == "CategoryName")
                {
                    if (String.IsNullOrWhiteSpace(CategoryName))
                        return "имя не может быть пустым";
                }

                return String.Empty;
            }
        }
        #endregion
    }
}
