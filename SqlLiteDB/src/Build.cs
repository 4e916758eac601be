/*
 * Adds dirty tracking and validation to Build: setting Name marks it dirty, and a blank Name is
 * reported through IDataErrorInfo.
 */
using System;
using System.Data;
using System.Data.Objects.DataClasses;
using System.ComponentModel;

namespace SqlLiteDB
{
    public partial class Build : IDataErrorInfo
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
            // Only attached entities or unsaved ones (BuildID 0) are flagged; a detached entity
            // with a nonzero key is not.
            if (EntityState != EntityState.Detached || BuildID == 0)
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
                // Only Name is checked, and it fails when null, empty or whitespace; every other
                // column returns an empty string, meaning valid.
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
