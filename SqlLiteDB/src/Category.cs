/*
 * Gives Category dirty tracking and validation: a Name change flags it dirty, and a blank Name
 * surfaces as an IDataErrorInfo error.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.ComponentModel;

namespace SqlLiteDB
{
    public partial class Category : IDataErrorInfo
    {
        private bool _isDirty;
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

        private void OnNameChanged()
        {
            // Flags attached entities and unsaved ones (CategoryID 0); a detached entity with a
            // nonzero key is not flagged.
            if (EntityState != EntityState.Detached || CategoryID == 0)
            {
                IsDirty = true;
            }
        }

        #region IDataErrorInfo
        public string Error
        {
            // Joins each property's indexer message; for example, a Name of "  " yields that
            // single message with its first letter capitalized.
            get { return this.GetError(); }
        }

        public string this[string columnName]
        {
            get
            {
                if (columnName == "Name")
                {
                    if (String.IsNullOrWhiteSpace(Name))
                        return "имя не может быть пустым";
                }

                return String.Empty;
            }
        }
        #endregion
    }
}
