using System.Windows.Forms;

namespace CustomGrid
{
    /// <summary>
    /// Control in which the user enters a filter condition as text. HistoriaFiltrow tracks it by
    /// its type name "Filtr".
    /// </summary>
    public class Filtr : TextBox
    {
        /// <summary>
        /// The condition as it stands.
        /// </summary>
        public string WarunekTekstowy
        {
            get { return Text; }
        }

        /// <summary>
        /// Puts the given condition into the control, so WarunekTekstowy returns it afterwards.
        /// </summary>
        public void UstawWarunek(string warunek)
        {
            Text = warunek;
        }
    }
}
