/*
 * Builds a window with a row of filter controls, a row of buttons and a grid over a small table of
 * names and amounts. HistoriaFiltrow is given the filter panel and a table of saved settings, and
 * it puts the first setting into the controls. Następny moves to the next setting and Zapisz saves
 * the current values. Filtruj rebuilds the grid's view from the Filtr's condition and writes the
 * sum of the shown amounts into the Kwota header. A label shows whether the controls differ from
 * the values last applied or saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace CustomGrid.Przyklad
{
    /// <summary>
    /// Example of a calling program: a filter panel whose settings HistoriaFiltrow cycles through,
    /// and a grid made from CustomGridColumnDO, filtered by the Filtr, with the sum in its header.
    /// </summary>
    public class FormaPrzyklad : Form
    {
        /// <summary>
        /// HistoriaFiltrow gets this panel as the container whose edit controls it reads and sets,
        /// so any filter control must be placed here to be saved and restored.
        /// </summary>
        private readonly FlowLayoutPanel panelFiltrow = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// Each Name matches a kontrolka value in the saved settings built below; saved rows are
        /// matched to controls by this name.
        /// </summary>
        private readonly TextBox tekst = new TextBox() { Name = "tekst" };
        private readonly CheckBox tylkoAktywne = new CheckBox() { Name = "tylkoAktywne", Text = "Tylko aktywne" };
        /// <summary>
        /// The two radio buttons share one container, so checking one clears the other; a saved
        /// setting gives "1" to one and "0" to the other.
        /// </summary>
        private readonly RadioButton rosnaco = new RadioButton() { Name = "rosnaco", Text = "Rosnąco", Checked = true };
        private readonly RadioButton malejaco = new RadioButton() { Name = "malejaco", Text = "Malejąco" };
        private readonly DateTimePicker data = new DateTimePicker() { Name = "data" };
        /// <summary>
        /// Maximum is raised above the NumericUpDown default of 100, so a saved amount such as
        /// 1500.50 can be set without going out of range.
        /// </summary>
        private readonly NumericUpDown kwota = new NumericUpDown() { Name = "kwota", DecimalPlaces = 2, Maximum = 1000000000 };
        private readonly ComboBox waluta = new ComboBox() { Name = "waluta", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Filtr filtr = new Filtr() { Name = "filtr", Width = 200 };
        private readonly Label etykietaZmiany = new Label() { AutoSize = true };
        /// <summary>
        /// With AutoGenerateColumns off, only the columns built from the CustomGridColumnDO list
        /// appear, even though the DataTable could supply its own.
        /// </summary>
        private readonly DataGridView siatka = new DataGridView() { Dock = DockStyle.Fill, AutoGenerateColumns = false, ColumnHeadersHeight = 60 };
        private readonly DataTable dane = new DataTable();
        private readonly HistoriaFiltrow historiaFiltrow;

        public FormaPrzyklad()
        {
            Text = "CustomGrid";
            Width = 800;
            Height = 500;

            panelFiltrow.Controls.AddRange(new Control[] { tekst, tylkoAktywne, rosnaco, malejaco, data, kwota, waluta, filtr });

            Button nastepny = new Button() { Text = "Następny", AutoSize = true };
            Button zapisz = new Button() { Text = "Zapisz", AutoSize = true };
            FlowLayoutPanel panelPrzyciskow = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true };
            panelPrzyciskow.Controls.AddRange(new Control[] { nastepny, zapisz, etykietaZmiany });

            // The Fill grid is added first, so docking lays it out last and it takes the space
            // left under both Top panels. The filter panel, added last, ends up at the very top.
            Controls.Add(siatka);
            Controls.Add(panelPrzyciskow);
            Controls.Add(panelFiltrow);
            // Bound once the combo is on the form, so that its values can be selected.
            waluta.DisplayMember = "Nazwa";
            waluta.ValueMember = "Kod";
            waluta.DataSource = new[] { new { Nazwa = "Złoty", Kod = "PLN" }, new { Nazwa = "Euro", Kod = "EUR" } }.ToList();

            // Columns of the grid are made from their descriptions.
            List<CustomGridColumnDO> kolumny = new List<CustomGridColumnDO>()
            {
                new CustomGridColumnDO() { Name = "Nazwa", Header = "Nazwa", DataMember = "Nazwa", Width = 200, ReadOnly = true },
                new CustomGridColumnDO() { Name = "Kwota", Header = "Kwota", DataMember = "Kwota", Width = 150, ReadOnly = true, Format = "N2" }
            };
            // The column Name set here is what Filtruj uses to find the column via
            // Columns["Kwota"], so renaming the description breaks that lookup.
            foreach (CustomGridColumnDO k in kolumny)
            {
                DataGridViewTextBoxColumn kolumna = new DataGridViewTextBoxColumn() { Name = k.Name, HeaderText = k.Header, DataPropertyName = k.DataMember, Width = k.Width, Visible = k.Visible, ReadOnly = k.ReadOnly };
                kolumna.DefaultCellStyle.Format = k.Format;
                siatka.Columns.Add(kolumna);
            }

            // Kwota is typed decimal, so a condition like "Kwota > 100" compares numbers and the
            // (decimal) cast in Filtruj succeeds; every row added below has a value.
            dane.Columns.Add("Nazwa", typeof(string));
            dane.Columns.Add("Kwota", typeof(decimal));
            dane.Rows.Add("Kowalski", 1200.50m);
            dane.Rows.Add("Nowak", 80m);
            dane.Rows.Add("Wiśniewska", 350.25m);
            dane.Rows.Add("Nowicki", 45.10m);

            // Two saved settings, in the formats that HistoriaFiltrow reads back.
            DataTable historia = new DataTable();
            historia.Columns.Add("guid", typeof(string));
            historia.Columns.Add("kontrolka", typeof(string));
            historia.Columns.Add("wartosc", typeof(string));
            string[] nazwy = { "tekst", "tylkoAktywne", "rosnaco", "malejaco", "data", "kwota", "waluta", "filtr" };
            // Each inner array runs parallel to nazwy, one value per control in the same order.
            // Check boxes and radio buttons use "1"/"0", the date uses "yyyy.MM.dd HH:mm:ss", and
            // the combo gets its Kod, not its Nazwa.
            string[][] ustawienia =
            {
                new[] { "Kowalski", "1", "1", "0", "2026.01.31 00:00:00", "1500.50", "PLN", "Kwota > 100" },
                new[] { "Nowak", "0", "0", "1", "2026.06.30 12:00:00", "250.00", "EUR", "Nazwa LIKE 'N*'" }
            };
            foreach (string[] wartosci in ustawienia)
            {
                // All eight rows of one setting share a fresh guid, and that shared guid is what
                // groups them into one setting.
                string guid = Guid.NewGuid().ToString();
                for (int i = 0; i < nazwy.Length; i++)
                    historia.Rows.Add(guid, nazwy[i], wartosci[i]);
            }

            // The first setting is applied here, so filtr already holds "Kwota > 100" when Filtruj
            // runs. The shown rows are then Kowalski and Wiśniewska, with a sum of 1200.50 +
            // 350.25 = 1550.75.
            historiaFiltrow = new HistoriaFiltrow(this, panelFiltrow, historia, true);
            Filtruj();

            // Handlers are attached only after historiaFiltrow is set. Otherwise control changes
            // made while it is built, or while waluta is bound, would call PokazZmiane while the
            // field is still null.
            nastepny.Click += (s, e) => { historiaFiltrow.Nastepny(); Filtruj(); };
            zapisz.Click += (s, e) => { historiaFiltrow.ZapiszWHistorii(); PokazZmiane(); };
            // Filtering runs when focus leaves the Filtr, not on every keystroke; typing only
            // updates the change label.
            filtr.Leave += (s, e) => Filtruj();
            tekst.TextChanged += (s, e) => PokazZmiane();
            filtr.TextChanged += (s, e) => PokazZmiane();
            tylkoAktywne.CheckedChanged += (s, e) => PokazZmiane();
            rosnaco.CheckedChanged += (s, e) => PokazZmiane();
            malejaco.CheckedChanged += (s, e) => PokazZmiane();
            data.ValueChanged += (s, e) => PokazZmiane();
            kwota.ValueChanged += (s, e) => PokazZmiane();
            waluta.SelectedValueChanged += (s, e) => PokazZmiane();
        }

        /// <summary>
        /// Filters the rows by the Filtr's condition and puts the sum of the rows shown into the
        /// "Kwota" header. A condition that DataView cannot read leaves the rows unfiltered.
        /// </summary>
        private void Filtruj()
        {
            // A new view is built on each call, so no filter from an earlier call carries over
            // into this one.
            DataView widok = new DataView(dane);
            try
            {
                widok.RowFilter = filtr.WarunekTekstowy;
            }
            catch (Exception)
            {
                widok.RowFilter = "";
            }
            siatka.DataSource = widok;
            DataGridViewColumn kolumnaKwota = siatka.Columns["Kwota"];
            // HeaderPodsuma replaces any sum already in the header, so repeated calls keep a
            // single sum. For "Nazwa LIKE 'N*'" the shown rows are Nowak and Nowicki, giving 80 +
            // 45.10 = 125.10.
            kolumnaKwota.HeaderText = CustomGridColumnDO.HeaderPodsuma(kolumnaKwota.HeaderText, widok.Cast<DataRowView>().Sum(r => (decimal)r["Kwota"]));
            PokazZmiane();
        }

        private void PokazZmiane()
        {
            // After Zapisz the label reads "Bez zmian", because saving makes the current values
            // the ones CzyZmiana compares against.
            etykietaZmiany.Text = historiaFiltrow.CzyZmiana ? "Filtry zmienione" : "Bez zmian";
        }

        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormaPrzyklad());
        }
    }
}
