/*
 * Describes one grid column as a set of bindable settings. Each setter stores its value and then
 * raises PropertyChanged with that property's own name, so a bound grid can react to a single
 * change. Two static helpers add or remove a sum line at the end of a header, using
 * NAGLOWEK_LINIA_SUMY to find where the plain header ends.
 */
using System;
using System.ComponentModel;

namespace CustomGrid
{
    [Serializable]
    public class CustomGridColumnDO : INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilt on each read from Environment.NewLine, thirteen dashes, another line break and
        /// the sigma sign with a space. HeaderBezPodsuma searches for this exact text, so it
        /// depends on the platform's line break.
        /// </summary>
        public static string NAGLOWEK_LINIA_SUMY { get { return Environment.NewLine + new string('-', 13) + Environment.NewLine + "Σ "; } }

        private int displayIndex;

        public int DisplayIndex
        {
            get { return displayIndex; }
            set { displayIndex = value; NotifyPropertyChanged("DisplayIndex"); }
        }

        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        private string header;

        public string Header
        {
            get { return header; }
            set { header = value; NotifyPropertyChanged("Header"); }
        }

        private string dataMember;

        public string DataMember
        {
            get { return dataMember; }
            set { dataMember = value; NotifyPropertyChanged("DataMember"); }
        }

        /// <summary>
        /// New columns start 50 wide, visible, read-only and with an empty format, unlike the type
        /// defaults used by GridColumnDO.
        /// </summary>
        private int width = 50;

        public int Width
        {
            get { return width; }
            set { width = value; NotifyPropertyChanged("Width"); }
        }

        private int foreColor;

        public int ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; NotifyPropertyChanged("ForeColor"); }
        }

        private int backColor;

        public int BackColor
        {
            get { return backColor; }
            set { backColor = value; NotifyPropertyChanged("BackColor"); }
        }

        private bool visible = true;

        public bool Visible
        {
            get { return visible; }
            set { visible = value; NotifyPropertyChanged("Visible"); }
        }

        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; NotifyPropertyChanged("Type"); }
        }

        private string[] comboData;

        public string[] ComboData
        {
            get { return comboData; }
            set { comboData = value; NotifyPropertyChanged("ComboData"); }
        }

        private bool readOnly = true;

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; NotifyPropertyChanged("ReadOnly"); }
        }

        private string format = "";

        public string Format
        {
            get { return format; }
            set { format = value; NotifyPropertyChanged("Format"); }
        }

        /// <summary>
        /// Any earlier sum is stripped first, so repeated calls replace the sum instead of stacking
        /// lines. For example, header "Kwota" with sum 12.5 gives "Kwota", then the separator, then
        /// 12.5 formatted by the current culture.
        /// </summary>
        public static string HeaderPodsuma(string header, decimal suma)
        {
            return string.Format("{0}{1}{2}", HeaderBezPodsuma(header), NAGLOWEK_LINIA_SUMY, suma);
        }

        /// <summary>
        /// Cuts at the first occurrence of the separator and returns the text before it, or returns
        /// the header unchanged when there is none. The header must not be null, because Contains
        /// is called on it.
        /// </summary>
        public static string HeaderBezPodsuma(string header)
        {
            if (header.Contains(NAGLOWEK_LINIA_SUMY))
            {
                return header.Substring(0, header.IndexOf(NAGLOWEK_LINIA_SUMY));
            }
            else { return header; }

        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters call this even when the value is unchanged, so every assignment raises the
        /// event. With no subscribers, the null check makes it a no-op.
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
