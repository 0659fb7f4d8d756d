/*
 * Holds the same kind of column settings as CustomGridColumnDO under lower-case property names,
 * with constructors that fill every setting at once. Each setter stores its value and raises
 * PropertyChanged with the property's own name, which is what a binding needs to match. No field
 * defaults are set, so a parameterless instance has width 0, columnVisible and columnReadOnly
 * false, and null strings and array.
 */
using System;
using System.ComponentModel;

namespace CustomGrid
{
    [Serializable]
    public class GridColumnDO : INotifyPropertyChanged
    {

        /// <summary>
        /// Leaves every setting at its type default, so values must be assigned afterwards through
        /// the properties.
        /// </summary>
        public GridColumnDO()
        {
        }

        /// <summary>
        /// Assigns through the properties, so each assignment runs NotifyPropertyChanged. No
        /// handler can be attached during construction, so these calls raise nothing. The comboData
        /// array is stored by reference, not copied.
        /// </summary>
        public GridColumnDO(int order, string columnName, string columnHeader, string dataMember, int columnWidth, int columnForeColor, int columnBackColor, bool columnVisible, string columnType, string[] comboData, bool columnReadOnly)
        {
            this.order = order;
            this.columnName = columnName;
            this.columnHeader = columnHeader;
            this.dataMember = dataMember;
            this.columnWidth = columnWidth;
            this.columnForeColor = columnForeColor;
            this.columnBackColor = columnBackColor;
            this.columnVisible = columnVisible;
            this.columnType = columnType;
            this.comboData = comboData;
            this.columnReadOnly = columnReadOnly;
        }

        /// <summary>
        /// Same as the longer overload but without combo items. comboData is set to null, so code
        /// reading it must handle null.
        /// </summary>
        public GridColumnDO(int order, string columnName, string columnHeader, string dataMember, int columnWidth, int columnForeColor, int columnBackColor, bool columnVisible, string columnType, bool columnReadOnly)
        {
            this.order = order;
            this.columnName = columnName;
            this.columnHeader = columnHeader;
            this.dataMember = dataMember;
            this.columnWidth = columnWidth;
            this.columnForeColor = columnForeColor;
            this.columnBackColor = columnBackColor;
            this.columnVisible = columnVisible;
            this.columnType = columnType;
            this.comboData = null;
            this.columnReadOnly = columnReadOnly;
        }

        private int _Order;

        /// <summary>
        /// The property name is lower case and the setter raises the same lower-case name. Renaming
        /// a property requires changing its string too, or bound controls stop seeing its updates.
        /// </summary>
        public int order
        {
            get { return _Order; }
            set { _Order = value; NotifyPropertyChanged("order"); }
        }

        private string _ColumnName;

        public string columnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; NotifyPropertyChanged("columnName"); }
        }

        private string _ColumnHeader;

        public string columnHeader
        {
            get { return _ColumnHeader; }
            set { _ColumnHeader = value; NotifyPropertyChanged("columnHeader"); }
        }

        private string _DataMember;

        public string dataMember
        {
            get { return _DataMember; }
            set { _DataMember = value; NotifyPropertyChanged("dataMember"); }
        }

        private int _ColumnWidth;

        public int columnWidth
        {
            get { return _ColumnWidth; }
            set { _ColumnWidth = value; NotifyPropertyChanged("columnWidth"); }
        }

        private int _ColumnForeColor;

        public int columnForeColor
        {
            get { return _ColumnForeColor; }
            set { _ColumnForeColor = value; NotifyPropertyChanged("columnForeColor"); }
        }

        private int _ColumnBackColor;

        public int columnBackColor
        {
            get { return _ColumnBackColor; }
            set { _ColumnBackColor = value; NotifyPropertyChanged("columnBackColor"); }
        }

        private bool _ColumnVisible;

        public bool columnVisible
        {
            get { return _ColumnVisible; }
            set { _ColumnVisible = value; NotifyPropertyChanged("columnVisible"); }
        }

        private string _ColumnType;

        public string columnType
        {
            get { return _ColumnType; }
            set { _ColumnType = value; NotifyPropertyChanged("columnType"); }
        }

        private string[] _ComboData;

        /// <summary>
        /// Assigning a new array raises the event, but changing an element of the current array
        /// does not, because no setter runs.
        /// </summary>
        public string[] comboData
        {
            get { return _ComboData; }
            set { _ComboData = value; NotifyPropertyChanged("comboData"); }
        }

        private bool _ColumnReadOnly;

        public bool columnReadOnly
        {
            get { return _ColumnReadOnly; }
            set { _ColumnReadOnly = value; NotifyPropertyChanged("columnReadOnly"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Same pattern as in CustomGridColumnDO. The event fires on every set, even when the value
        /// is unchanged, and nothing happens when no handler is subscribed.
        /// </summary>
        private void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }



    }



}
