/*
 * Records the values of the editable controls under a filter control and restores saved sets of
 * those values from a table, cycling through the sets. The constructor walks the control tree once
 * and wraps each editable control in a HistoriaKontrolki that keeps its current value as both
 * default and starting value. It also collects the table's distinct guid values. Nastepny applies
 * the next set, CzyZmiana compares current with starting values, and ZapiszWHistorii makes the
 * current values the new baseline. Values travel as strings through one shared culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace CustomGrid
{
    public class HistoriaFiltrow
    {
        public bool bylaZmiana = false;
        private readonly List<HistoriaKontrolki> Kontrolki = new List<HistoriaKontrolki>();
        private string[] Ustawienia;
        private DataTable DtHistoria { get; set; }
        private Form Parent { get; set; }
        private Control Filtr { get; set; }

        private int IndeksUstawienia = 0;
        /// <summary>
        /// Shared by all instances. The constructor sets it to use a dot for decimals, no group
        /// separator and a yyyy.MM.dd short date, so stored strings are parsed with the same rules
        /// they were written with.
        /// </summary>
        private static readonly CultureInfo Culture = new CultureInfo("pl-PL");


        public HistoriaFiltrow(Form form, Control filtr, DataTable historia, bool ustaw = false)
        {
            Culture.NumberFormat.NumberDecimalSeparator = ".";
            Culture.NumberFormat.NumberGroupSeparator = "";
            Culture.NumberFormat.CurrencyDecimalSeparator = ".";
            Culture.NumberFormat.CurrencyGroupSeparator = "";
            Culture.DateTimeFormat.ShortDatePattern = "yyyy.MM.dd";
            Culture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";

            Parent = form;
            Filtr = filtr;
            DtHistoria = historia;
            // Controls are captured before any set is applied. Their defaults are therefore the
            // form's values at this point, and Reset returns to these until ZapiszWHistorii
            // replaces them.
            HistoriaUtworz(Filtr);
            // The table needs guid, kontrolka and wartosc columns. Distinct keeps the order of
            // first appearance, so the rows of one set need not be adjacent.
            Ustawienia = DtHistoria.AsEnumerable().Select(s => s["guid"].ToString()).Distinct().ToArray();
            if (ustaw)
                Nastepny();
        }

        public void Nastepny()
        {
            if (Kontrolki == null)
                return;

            if (Ustawienia == null || Ustawienia.Length == 0)
                return;

            // Wraps around. With three sets, calls use indexes 0, 1 and 2; the index is then 3,
            // which is not below the length, so the next call starts again at 0.
            if (!(Ustawienia.Length > IndeksUstawienia))
                IndeksUstawienia = 0;

            string guid = Ustawienia[IndeksUstawienia++];

            // Each control takes the first row matching its Name in this set. A control with no
            // row goes back to its default value, so a set need not list every control.
            foreach (HistoriaKontrolki h in Kontrolki)
            {
                var ef = DtHistoria.AsEnumerable().Where(w => (string)w["guid"] == guid && (string)w["kontrolka"] == h.Kontrolka.Name).Select(s => (string)s["wartosc"]);
                if (ef.Any())
                    h.KontrolkaWartoscString = ef.First();
                else
                    h.Reset();
            }
        }

        
        /// <summary>
        /// True when any tracked control's current value differs from the value it had when it was
        /// last loaded, reset or recorded.
        /// </summary>
        public bool CzyZmiana
        {
            get { return Kontrolki.Where(w => w.BylaZmiana).Any(); }
        }


        /// <summary>
        /// Updates only the in-memory baselines: each current value becomes both default and
        /// starting value, and DtHistoria is not written. Does nothing when no control has changed.
        /// </summary>
        public void ZapiszWHistorii()
        {
            if (CzyZmiana)
            {
                foreach (HistoriaKontrolki h in Kontrolki)
                    h.Set();
            }
        }



        private void HistoriaUtworz(Control control)
        {
            Kontrolki.Clear();
            foreach (Control c in GetAllControls(control))
            {
                if (IsControlEdit(c))
                {
                    Kontrolki.Add(new HistoriaKontrolki() { Kontrolka = c }.Set());
                }

            }
        }

        /// <summary>
        /// Returns the root and every descendant in depth-first order, root first. The filter
        /// control itself is therefore tracked when it is an editable type.
        /// </summary>
        public static IEnumerable<Control> GetAllControls(Control c)
        {
            List<Control> controls = new List<Control>();
            controls.Add(c);

            if (c.Controls != null)
                foreach (Control child in c.Controls)
                    controls.AddRange(GetAllControls(child));

            return controls;
        }


        public static bool IsControlEdit(Control c)
        {
            // Matches the exact runtime type name. A class derived from one of these types but
            // named differently is not tracked, while any type named Filtr is.
            switch (c.GetType().Name)
            {
                case "TextBox":
                case "RadioButton":
                case "CheckBox":
                case "DateTimePicker":
                case "ComboBox":
                case "NumericUpDown":
                case "Filtr":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Wraps one control with two remembered values: WartoscDomyslna is what Reset restores,
        /// and WartoscPoczatkowa is what BylaZmiana compares against.
        /// </summary>
        public class HistoriaKontrolki
        {
            public Control Kontrolka { get; set; }
            public object WartoscDomyslna { get; set; }
            public object KontrolkaWartosc
            {
                get
                {
                    object v = null;
                    switch (Kontrolka.GetType().Name)
                    {
                        case "TextBox":
                            v = Kontrolka.Text;
                            break;
                        case "RadioButton":
                            v = ((RadioButton)Kontrolka).Checked;
                            break;
                        case "CheckBox":
                            v = ((CheckBox)Kontrolka).Checked;
                            break;
                        case "DateTimePicker":
                            v = ((DateTimePicker)Kontrolka).Value;
                            break;
                        case "ComboBox":
                            // A missing selection becomes an empty string, which keeps the value
                            // non-null for the Equals call in BylaZmiana.
                            v = ((ComboBox)Kontrolka).SelectedValue ?? "";
                            break;
                        case "NumericUpDown":
                            v = ((NumericUpDown)Kontrolka).Value;
                            break;
                        case "Filtr":
                            v = ((CustomGrid.Filtr)Kontrolka).WarunekTekstowy;
                            break;
                        default:
                            v = null;
                            break;
                    }
                    return v;
                }

                set
                {
                    // Casts the value to the type the getter returns for this control, so values
                    // taken from the getter, as Reset passes them, fit. Any other type throws
                    // InvalidCastException.
                    switch (Kontrolka.GetType().Name)
                    {
                        case "TextBox":
                            Kontrolka.Text = (string)value;
                            break;
                        case "RadioButton":
                            ((RadioButton)Kontrolka).Checked = (bool)value;
                            break;
                        case "CheckBox":
                            ((CheckBox)Kontrolka).Checked = (bool)value;
                            break;
                        case "DateTimePicker":
                            ((DateTimePicker)Kontrolka).Value = (DateTime)value;
                            break;
                        case "ComboBox":
                            ((ComboBox)Kontrolka).SelectedValue = value;
                            break;
                        case "NumericUpDown":
                            ((NumericUpDown)Kontrolka).Value = (decimal)value;
                            break;
                        case "Filtr":
                            ((CustomGrid.Filtr)Kontrolka).UstawWarunek((string)value);
                            break;
                        default:
                            break;
                    }

                }
            }



            public string KontrolkaWartoscString
            {
                get
                {
                    // Check states become "1" or "0". Other values are formatted with the shared
                    // culture, so a NumericUpDown value of 1234.5 gives "1234.5", with no group
                    // separator.
                    switch (Kontrolka.GetType().Name)
                    {
                        case "RadioButton":
                        case "CheckBox":
                            return (bool)KontrolkaWartosc ? "1" : "0";
                        case "TextBox":
                        case "DateTimePicker":
                        case "ComboBox":
                        case "NumericUpDown":
                        case "Filtr":
                            return string.Format(Culture, "{0}", KontrolkaWartosc);
                        default:
                            return "";
                    }
                }
                set
                {
                    // Any failure while applying the string is caught, such as text that does not
                    // parse as a date or a number outside the NumericUpDown range. The control
                    // then returns to its default.
                    try
                    {
                        switch (Kontrolka.GetType().Name)
                        {
                            case "TextBox":
                                Kontrolka.Text = value;
                                break;
                            case "RadioButton":
                                ((RadioButton)Kontrolka).Checked = (value != "0");
                                break;
                            case "CheckBox":
                                ((CheckBox)Kontrolka).Checked = (value != "0");
                                break;
                            case "DateTimePicker":
                                ((DateTimePicker)Kontrolka).Value = Convert.ToDateTime(value, Culture);
                                break;
                            case "ComboBox":
                                ((ComboBox)Kontrolka).SelectedValue = value;
                                break;
                            case "NumericUpDown":
                                ((NumericUpDown)Kontrolka).Value = Convert.ToDecimal(value, Culture);
                                break;
                            case "Filtr":
                                ((CustomGrid.Filtr)Kontrolka).UstawWarunek(value);
                                break;
                            default:
                                break;
                        }
                        // A successfully loaded value becomes the starting value, so loading a set
                        // does not by itself count as a change.
                        WartoscPoczatkowa = KontrolkaWartosc;
                    }
                    catch (Exception)
                    {
                        KontrolkaWartosc = WartoscPoczatkowa = WartoscDomyslna;
                    }
                }
            }



            public void Reset()
            {
                KontrolkaWartosc = WartoscPoczatkowa = WartoscDomyslna;
            }

            /// <summary>
            /// Captures the control's current value as both default and starting value. Returns
            /// this instance so the call can sit inside an object initializer expression.
            /// </summary>
            public HistoriaKontrolki Set()
            {
                WartoscPoczatkowa = WartoscDomyslna = KontrolkaWartosc;
                return this;
            }

            private object WartoscPoczatkowa { get; set; }

            public bool BylaZmiana
            {
                // Compares boxed values with Equals, so two decimals or dates with equal values
                // count as unchanged. The current value must not be null.
                get { return !KontrolkaWartosc.Equals(WartoscPoczatkowa); }
            }
        }





    }
}
