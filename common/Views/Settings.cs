/*
 * Edits a group's provider settings by binding text boxes and a combo box to the settings object's
 * property container. Each text box carries its property key in its Tag, and the whole view is
 * handed to a ViewAdapter with the container. The multi-row combo box is bound separately through
 * a ComboBoxBinding, and only when the container has that key. Without a container, every control
 * stays unbound.
 */
using System;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the provider settings of a group: table, schema, multi-row handling and the trigger.
    /// </summary>
    public class Settings : Siemens.Automation.UI.Controls.UserControl
    {
        #region Constants

        /// <summary>
        /// These strings are container property keys in the same form as ResultOptionKey, which
        /// indexes the container directly.
        /// </summary>
        private const string SchemaKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISchemaName.Schema";
        private const string ResultOptionKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IMultiRowHandling.ResultOption";
        private const string OPCServerNameKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCServerData.OPCServerName";
        private const string TriggerItemKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ITriggerSettingsData.TriggerItem";

        #endregion

        #region Fields

        private readonly ViewAdapter m_ViewAdapter = new ViewAdapter();
        /// <summary>
        /// Not readonly, because it is set only when the container holds the result option, so it
        /// may stay null.
        /// </summary>
        private ComboBoxBinding m_ResultOptionBinding;
        private Siemens.Automation.UI.Controls.Label HeadingLabel;
        private Siemens.Automation.UI.Controls.TextBox TableTextBox;
        private Siemens.Automation.UI.Controls.TextBox SchemaTextBox;
        private ComboBox ResultOptionComboBox;
        private Siemens.Automation.UI.Controls.TextBox OPCServerTextBox;
        private Siemens.Automation.UI.Controls.TextBox TriggerItemTextBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view for a settings object.
        /// </summary>
        /// <param name="workingContext">The working context</param>
        /// <param name="settingsCoreObject">The settings object</param>
        /// <param name="headingResourceKey">The resource key of the heading</param>
        public Settings(IWorkingContext workingContext, ICoreObject settingsCoreObject, string headingResourceKey)
        {
            InitializeComponent();
            // The heading comes from the resources by key instead of being passed in as text.
            HeadingLabel.Text = Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.ResourceManager.GetString(headingResourceKey);
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCoreObject);
            if (container != null)
            {
                m_ViewAdapter.CreateFacades(this, container);
                // The key is looked up twice; if it is missing, the combo box still lists the enum
                // names but edits nothing.
                if (container[ResultOptionKey] != null)
                {
                    m_ResultOptionBinding = new ComboBoxBinding(ResultOptionComboBox, container[ResultOptionKey]);
                }
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Unbinds the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ViewAdapter.Dispose();
                // Matches the conditional creation in the constructor.
                if (m_ResultOptionBinding != null)
                {
                    m_ResultOptionBinding.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The combo box lists the ResultOptions names and uses DropDownList, so only those names
        /// can be chosen. Row 0 holds the heading, so the fields use rows 1 to 5, and the height 12
        /// + 6 * RowHeight covers all six rows.
        /// </summary>
        private void InitializeComponent()
        {
            this.HeadingLabel = new Siemens.Automation.UI.Controls.Label();
            this.TableTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.SchemaTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.ResultOptionComboBox = ViewLayout.CreateComboBox(Enum.GetNames(typeof(ResultOptions)), ComboBoxStyle.DropDownList);
            this.OPCServerTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.TriggerItemTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.SuspendLayout();
            this.HeadingLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.HeadingLabel.Location = new System.Drawing.Point(12, 12);
            this.HeadingLabel.Size = new System.Drawing.Size(547, 18);
            this.TableTextBox.Tag = NamingConstants.ITableNameTable;
            this.SchemaTextBox.Tag = SchemaKey;
            this.OPCServerTextBox.Tag = OPCServerNameKey;
            this.TriggerItemTextBox.Tag = TriggerItemKey;
            this.Controls.Add(this.HeadingLabel);
            ViewLayout.AddRow(this, "Table name:", this.TableTextBox, 1);
            ViewLayout.AddRow(this, "Schema:", this.SchemaTextBox, 2);
            ViewLayout.AddRow(this, "Multi-row handling:", this.ResultOptionComboBox, 3);
            ViewLayout.AddRow(this, "OPC server of the trigger:", this.OPCServerTextBox, 4);
            ViewLayout.AddRow(this, "Item that triggers the transfer:", this.TriggerItemTextBox, 5);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "Settings";
            this.Size = new System.Drawing.Size(574, 12 + 6 * ViewLayout.RowHeight);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
