/*
 * Pairs a combo box with a NumericDownUp spinner whose Value is data-bound to the combo's
 * SelectedIndex, so stepping the spinner moves the selection and picking an item moves the
 * spinner. ItemsSet refills the list and resizes the spinner's range to match. Every selection
 * change raises PropertyChanged for Selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace Stencil
{
    public partial class comboDownUpBox : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public comboDownUpBox()
        {
            InitializeComponent();
            // A one-item placeholder gives the spinner a valid 0..0 range before the binding below
            // is added.
            ItemsSet(new string[] { "Empty" });

            // Bind to numeric box then sync
            comboBox.DataBindings.Add("SelectedIndex", numericDownUp, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
            comboBox.SelectedValueChanged += comboBox_SelectedValueChanged;
            this.Load += comboDownUpBox_Load;
        }

        void comboDownUpBox_Load(object sender, EventArgs e)
        {
            
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 400;
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ShowAlways = false;
        }

        /// <summary>
        /// Throws on a null or empty array; index is the position selected afterwards and defaults
        /// to the first item.
        /// </summary>
        public void ItemsSet(object[] items, int index = 0)
        {
            if (items == null)
                throw new ArgumentNullException("items", "Must provide a list of items.");

            if (items.Length < 1)
                throw new ArgumentException("List of items must contain at least one element.", "items");

            // It would be better to set the maximum first, but this isn't allowed.
            numericDownUp.Value = 0;

           // Set up the comboBox items.
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items);

            // Set up the numericDownUp controls.
            // For some reason, it won't let you set the maximum below the current value.
            numericDownUp.Maximum = comboBox.Items.Count - 1;
            // With three items, Maximum becomes 2, so Value goes 0, then 2, then index.
            numericDownUp.Value = numericDownUp.Maximum;
            numericDownUp.Value = index;
        }

        public string Selection
        {
            // The cast assumes the items are strings.
            get { return (string)comboBox.SelectedItem; }
            set { if ((string)comboBox.SelectedItem != value) { comboBox.SelectedItem = value; } }
        }

        void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            NotifyPropertyChanged("Selection");
        }

        void NotifyPropertyChanged(String info)
        {
            // When there are no subscribers, the notification is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
