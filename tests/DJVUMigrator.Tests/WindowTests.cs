/*
 * Drives a shown MainWindow through its private controls, reached by field name. It checks that
 * the advanced check box toggles its panel and that each mode radio button enables only its own
 * input boxes.
 */
using System.Windows.Forms;
using Xunit;

namespace DJVUMigrator.Tests
{
    public class WindowTests
    {
        [Fact]
        public void AdvancedEnablesItsPanelAndEachModeItsBoxes()
        {
            using (Window window = new Window())
            {
                Panel panel = window.Get<Panel>("advancedPanel");
                Assert.False(panel.Enabled);
                // Setting Checked raises the change event at once, so any handler has run before
                // the next assert reads the panel.
                window.Get<CheckBox>("advancedCheckBox").Checked = true;
                Assert.True(panel.Enabled);

                Control first = window.Get<NumericUpDown>("firstNumericUpDown"), second = window.Get<NumericUpDown>("secondNumericUpDown"), custom = window.Get<TextBox>("customTextBox");
                window.Get<RadioButton>("numericRadioButton").Checked = true;
                Assert.Equal(new[] { true, true, false }, new[] { first.Enabled, second.Enabled, custom.Enabled });
                window.Get<RadioButton>("customRadioButton").Checked = true;
                Assert.Equal(new[] { false, false, true }, new[] { first.Enabled, second.Enabled, custom.Enabled });
                window.Get<RadioButton>("noneRadioButton").Checked = true;
                Assert.Equal(new[] { false, false, false }, new[] { first.Enabled, second.Enabled, custom.Enabled });

                // Clearing the box again disables the panel, so the toggle holds both ways.
                window.Get<CheckBox>("advancedCheckBox").Checked = false;
                Assert.False(panel.Enabled);
            }
        }
    }
}
