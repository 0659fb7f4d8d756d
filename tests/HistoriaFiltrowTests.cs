/*
 * Builds a form whose panel holds one control of each tracked kind, each with a known starting
 * value. A history table of guid, kontrolka and wartosc rows is filled per test through Dodaj.
 * Each test then constructs HistoriaFiltrow and checks the control values after construction,
 * after Nastepny and after ZapiszWHistorii, as well as what CzyZmiana reports. The tests expect
 * rows sharing a guid to form one setting, taken in order of first appearance. A control with no
 * readable value in a setting goes back to its starting or last saved value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomGrid.Tests
{
    /// <summary>
    /// A form with a filter panel holding one control of each tracked kind, built as a calling
    /// program builds it.
    /// </summary>
    public class HistoriaFiltrowTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly Panel panel = new Panel();
        /// <summary>
        /// These starting values are what the tests expect back when a setting has no row for a
        /// control or cannot read it, for example 7 in liczba.
        /// </summary>
        private readonly TextBox tekst = new TextBox() { Name = "tekst", Text = "domyslny" };
        private readonly CheckBox check = new CheckBox() { Name = "check" };
        private readonly RadioButton radio1 = new RadioButton() { Name = "radio1", Checked = true };
        private readonly RadioButton radio2 = new RadioButton() { Name = "radio2" };
        private readonly DateTimePicker data = new DateTimePicker() { Name = "data", Value = new DateTime(2020, 1, 1) };
        /// <summary>
        /// Maximum is raised above the default of 100, so the saved 1234.5 can be set without going
        /// out of range.
        /// </summary>
        private readonly NumericUpDown liczba = new NumericUpDown() { Name = "liczba", DecimalPlaces = 2, Maximum = 100000, Value = 7 };
        private readonly ComboBox combo = new ComboBox() { Name = "combo" };
        private readonly Filtr filtr = new Filtr() { Name = "filtr" };
        private readonly DataTable historia = new DataTable();

        public HistoriaFiltrowTests()
        {
            // The order added here is the order the GetAllControls test expects for the panel's
            // direct controls.
            panel.Controls.AddRange(new Control[] { tekst, check, radio1, radio2, data, liczba, combo, filtr });
            form.Controls.Add(panel);
            combo.DisplayMember = "Nazwa";
            combo.ValueMember = "Kod";
            // The combo is already inside the form when it is bound, so a saved Kod such as "b"
            // can become its SelectedValue.
            combo.DataSource = new[] { new { Nazwa = "Pierwsza", Kod = "a" }, new { Nazwa = "Druga", Kod = "b" } }.ToList();
            // Columns added by name alone are string columns, so every saved value is stored as
            // text.
            historia.Columns.Add("guid");
            historia.Columns.Add("kontrolka");
            historia.Columns.Add("wartosc");
        }

        public void Dispose()
        {
            // Disposing the form also disposes the panel and every control inside it.
            form.Dispose();
        }

        /// <summary>
        /// One call adds one control's value to the setting named by guid.
        /// </summary>
        private void Dodaj(string guid, string kontrolka, string wartosc)
        {
            historia.Rows.Add(guid, kontrolka, wartosc);
        }

        [Fact]
        public void UstawStosujePierwszeUstawienieDoKazdejKontrolki()
        {
            Dodaj("g1", "tekst", "abc");
            Dodaj("g1", "check", "1");
            Dodaj("g1", "radio1", "0");
            Dodaj("g1", "radio2", "1");
            // Dates are saved as "yyyy.MM.dd HH:mm:ss", and this one is read back as 15 March
            // 2024, 10:30.
            Dodaj("g1", "data", "2024.03.15 10:30:00");
            Dodaj("g1", "liczba", "1234.5");
            Dodaj("g1", "combo", "b");
            Dodaj("g1", "filtr", "Kwota > 100");

            HistoriaFiltrow h = new HistoriaFiltrow(form, panel, historia, true);

            Assert.Equal("abc", tekst.Text);
            Assert.True(check.Checked);
            Assert.False(radio1.Checked);
            Assert.True(radio2.Checked);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0), data.Value);
            Assert.Equal(1234.5m, liczba.Value);
            Assert.Equal("b", combo.SelectedValue);
            Assert.Equal("Kwota > 100", filtr.WarunekTekstowy);
            // Applying a setting does not count as a change.
            Assert.False(h.CzyZmiana);
        }

        [Fact]
        public void NastepnyIdzieWKolejnosciGuidowResetujeBrakujaceIWracaNaPoczatek()
        {
            // "g2" is seen first, so it is the first setting although "g1" sorts before it.
            Dodaj("g2", "tekst", "drugi");
            Dodaj("g2", "check", "1");
            Dodaj("g1", "tekst", "pierwszy");
            Dodaj("g2", "filtr", "Kwota > 5");

            HistoriaFiltrow h = new HistoriaFiltrow(form, panel, historia, true);
            Assert.Equal("drugi", tekst.Text);

            // g1 has no check or filtr row, so those return to their starting values, unchecked
            // and "".
            h.Nastepny();
            Assert.Equal("pierwszy", tekst.Text);
            Assert.False(check.Checked);
            Assert.Equal("", filtr.WarunekTekstowy);

            // There are only two guids, so the second Nastepny wraps back to g2.
            h.Nastepny();
            Assert.Equal("drugi", tekst.Text);
            Assert.Equal("Kwota > 5", filtr.WarunekTekstowy);
        }

        [Fact]
        public void WartoscNieDoOdczytaniaPrzywracaDomyslna()
        {
            Dodaj("g1", "liczba", "1234.5");
            Dodaj("g2", "liczba", "abc");

            HistoriaFiltrow h = new HistoriaFiltrow(form, panel, historia, true);
            // The constructor applies g1 (1234.5). Then g2's "abc" cannot be read, so liczba
            // returns to its starting 7, and that is not reported as a change.
            h.Nastepny();

            Assert.Equal(7m, liczba.Value);
            Assert.False(h.CzyZmiana);
        }

        [Fact]
        public void ZmianaPoUstawieniuAZapisJestNowymDomyslnym()
        {
            Dodaj("g1", "tekst", "abc");
            Dodaj("g2", "check", "1");

            HistoriaFiltrow h = new HistoriaFiltrow(form, panel, historia, true);
            tekst.Text = "zmieniony";
            Assert.True(h.CzyZmiana);

            // Saving makes the current values the new reference point, so CzyZmiana drops back to
            // false.
            h.ZapiszWHistorii();
            Assert.False(h.CzyZmiana);

            // "g2" has no row for the text box, so it is reset to the saved value.
            h.Nastepny();
            Assert.Equal("zmieniony", tekst.Text);
        }

        [Fact]
        public void SledzoneSaKontrolkiEdycyjneTakzeZagniezdzone()
        {
            // The GroupBox itself is not expected in the result, but the TextBox inside it is.
            GroupBox grupa = new GroupBox();
            TextBox zagniezdzony = new TextBox();
            grupa.Controls.Add(zagniezdzony);
            panel.Controls.Add(grupa);
            panel.Controls.Add(new Label());
            // PoleTekstowe derives from TextBox, yet the test expects it left out, so a derived
            // type is not matched as its base type.
            panel.Controls.Add(new PoleTekstowe());

            List<Control> sledzone = HistoriaFiltrow.GetAllControls(panel).Where(HistoriaFiltrow.IsControlEdit).ToList();

            // The nested text box is expected after all the panel's own edit controls.
            Assert.Equal(new Control[] { tekst, check, radio1, radio2, data, liczba, combo, filtr, zagniezdzony }, sledzone);
        }

        private class PoleTekstowe : TextBox
        {
        }
    }
}
