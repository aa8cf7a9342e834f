using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Common;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic
{
    /// <summary>
    /// Handles the data binding of a view: binds each child control whose Tag is a property key.
    /// </summary>
    public class ViewAdapter : IDisposable
    {
        private readonly List<FacadeBase> m_Facades = new List<FacadeBase>();

        /// <summary>
        /// Binds every text box and check box under the control whose Tag names an attribute of the container.
        /// </summary>
        /// <param name="control">The view</param>
        /// <param name="container">The property container of the view's object</param>
        public void CreateFacades(System.Windows.Forms.Control control, IPropertyContainer container)
        {
            foreach (System.Windows.Forms.Control child in control.Controls)
            {
                IPropertyAdapter adapter = child.Tag is string ? container[(string)child.Tag] : null;
                if (adapter != null && child is Siemens.Automation.UI.Controls.TextBox)
                {
                    m_Facades.Add(new TextBoxFacade((Siemens.Automation.UI.Controls.TextBox)child) { Adapter = adapter });
                }
                else if (adapter != null && child is Siemens.Automation.UI.Controls.CheckBox)
                {
                    m_Facades.Add(new CheckBoxFacade((Siemens.Automation.UI.Controls.CheckBox)child) { Adapter = adapter });
                }
                CreateFacades(child, container);
            }
        }

        /// <summary>
        /// Unbinds the controls.
        /// </summary>
        public void Dispose()
        {
            foreach (FacadeBase facade in m_Facades)
            {
                facade.Dispose();
            }
            m_Facades.Clear();
        }
    }

    /// <summary>
    /// Binds a combo box to a property adapter both ways.
    /// </summary>
    internal sealed class ComboBoxBinding : IDisposable
    {
        private readonly ComboBox m_ComboBox;
        private readonly IPropertyAdapter m_Adapter;
        private bool m_Updating;

        /// <summary>
        /// Shows the adapter's value in the combo box and writes the chosen or typed value into the adapter.
        /// </summary>
        public ComboBoxBinding(ComboBox comboBox, IPropertyAdapter adapter)
        {
            m_ComboBox = comboBox;
            m_Adapter = adapter;
            m_Adapter.PropertyChanged += Adapter_PropertyChanged;
            m_ComboBox.SelectedIndexChanged += ComboBox_Changed;
            m_ComboBox.TextChanged += ComboBox_Changed;
            Adapter_PropertyChanged(m_Adapter, null);
        }

        /// <summary>
        /// Stops following the adapter.
        /// </summary>
        public void Dispose()
        {
            m_Adapter.PropertyChanged -= Adapter_PropertyChanged;
        }

        private string AdapterText
        {
            get { return Convert.ToString(m_Adapter.PropertyValue, CultureInfo.InvariantCulture); }
        }

        private void ComboBox_Changed(object sender, EventArgs e)
        {
            if (!m_Updating && m_ComboBox.Text != AdapterText)
            {
                m_Adapter.PropertyValue = m_ComboBox.Text;
            }
        }

        private void Adapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            m_Updating = true;
            try
            {
                int index = m_ComboBox.Items.IndexOf(AdapterText);
                if (m_ComboBox.DropDownStyle == ComboBoxStyle.DropDownList || index >= 0)
                {
                    m_ComboBox.SelectedIndex = index;
                }
                else
                {
                    m_ComboBox.Text = AdapterText;
                }
            }
            finally
            {
                m_Updating = false;
            }
        }
    }

    /// <summary>
    /// Lays out the rows of label and field that the views are made of.
    /// </summary>
    internal static class ViewLayout
    {
        /// <summary>Height of one row.</summary>
        internal const int RowHeight = 30;

        /// <summary>
        /// Adds a label and its field as the given row of the parent.
        /// </summary>
        internal static void AddRow(System.Windows.Forms.Control parent, string labelText, System.Windows.Forms.Control field, int row)
        {
            Siemens.Automation.UI.Controls.Label label = new Siemens.Automation.UI.Controls.Label();
            label.Text = labelText;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label.Location = new System.Drawing.Point(12, 12 + row * RowHeight);
            label.Size = new System.Drawing.Size(235, 21);
            field.Location = new System.Drawing.Point(253, 12 + row * RowHeight);
            field.Width = Math.Max(field.Width, 306);
            parent.Controls.Add(label);
            parent.Controls.Add(field);
        }

        /// <summary>
        /// Creates a drop-down list of the given items.
        /// </summary>
        internal static ComboBox CreateComboBox(IEnumerable<string> items, ComboBoxStyle style)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.DropDownStyle = style;
            foreach (string item in items)
            {
                comboBox.Items.Add(item);
            }
            return comboBox;
        }

        /// <summary>
        /// Creates the drop-down list of the data type names of ServerConnectionManager.DataTypeList.
        /// </summary>
        internal static ComboBox CreateDataTypeComboBox()
        {
            return CreateComboBox(ServerConnectionManager.SingletonInstance.DataTypeList().Values, ComboBoxStyle.DropDownList);
        }
    }
}
