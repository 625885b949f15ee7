/*
 * Tests comboDownUpBox through its embedded NumericDownUp: pressing up moves the selection to the
 * item above and raises PropertyChanged, and ItemsSet refuses both a null list and an empty one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Stencil.Tests
{
    public class ComboDownUpBoxTests
    {
        [Fact]
        public void UpButton_MovesToTheItemAboveAndRaisesSelection()
        {
            comboDownUpBox box = new comboDownUpBox();
            // ItemsSet takes the items and a start index; index 2 selects "Times", so one step up
            // lands on "Courier".
            box.ItemsSet(new object[] { "Arial", "Courier", "Times" }, 2);
            Assert.Equal("Times", box.Selection);
            string changed = null;
            box.PropertyChanged += (s, e) => changed = e.PropertyName;

            // Single finds the one NumericDownUp child, and pressing its up button works as a user
            // click would.
            box.Controls.OfType<NumericDownUp>().Single().UpButton();

            Assert.Equal("Courier", box.Selection);
            Assert.Equal("Selection", changed);
        }

        [Fact]
        public void ItemsSet_RejectsNoListAndAnEmptyList()
        {
            comboDownUpBox box = new comboDownUpBox();

            ArgumentNullException none = Assert.Throws<ArgumentNullException>(() => box.ItemsSet(null));
            Assert.Equal("items", none.ParamName);
            ArgumentException empty = Assert.Throws<ArgumentException>(() => box.ItemsSet(new object[0]));
            Assert.Equal("items", empty.ParamName);
        }
    }
}
