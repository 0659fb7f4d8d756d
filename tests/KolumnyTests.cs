/*
 * Checks the column description types by reflection and through their header helpers. One test
 * sets every public instance property of both types and expects each setter to raise
 * PropertyChanged exactly once, with its own name. The other checks that HeaderPodsuma replaces
 * any sum already in a header instead of adding a second one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Xunit;

namespace CustomGrid.Tests
{
    public class KolumnyTests
    {
        [Theory]
        [InlineData(typeof(CustomGridColumnDO))]
        [InlineData(typeof(GridColumnDO))]
        public void KazdySetterZglaszaSwojaNazwe(Type typ)
        {
            INotifyPropertyChanged kolumna = (INotifyPropertyChanged)Activator.CreateInstance(typ);
            List<string> zgloszone = new List<string>();
            kolumna.PropertyChanged += (s, e) => zgloszone.Add(e.PropertyName);

            foreach (PropertyInfo p in typ.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                zgloszone.Clear();
                // Value types get their default and references get null. A setter that skips
                // unchanged values would fail whenever the property already holds that value, and
                // a property without a setter makes SetValue throw.
                p.SetValue(kolumna, p.PropertyType.IsValueType ? Activator.CreateInstance(p.PropertyType) : null);
                Assert.Equal(new[] { p.Name }, zgloszone);
            }
        }

        [Fact]
        public void HeaderPodsumaZastepujeSumeZamiastJejDokladac()
        {
            string naglowek = CustomGridColumnDO.HeaderPodsuma("Kwota", 150);
            Assert.Equal("Kwota" + CustomGridColumnDO.NAGLOWEK_LINIA_SUMY + "150", naglowek);

            // Passing the already-summed header with 20 gives only the new sum, "20", after the
            // separator.
            Assert.Equal("Kwota" + CustomGridColumnDO.NAGLOWEK_LINIA_SUMY + "20", CustomGridColumnDO.HeaderPodsuma(naglowek, 20));
            // A header that carries no sum comes back unchanged.
            Assert.Equal("Kwota", CustomGridColumnDO.HeaderBezPodsuma("Kwota"));
        }
    }
}
