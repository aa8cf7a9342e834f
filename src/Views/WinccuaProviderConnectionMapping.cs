/*
 * Hosts a ColumnMapping editor for one core object's column name and data type. The constructor
 * builds a text-box adapter and a combo-box adapter over the object's property container, seeds
 * them from the stored values when the object is not flagged as an OPC connection, and docks the
 * editor to fill the control. The starter view pushes later model changes into the adapters
 * through the internal properties. It calls SetAttributeValues to copy edited values back, which
 * also clears the OPC and array flags and renames the object after its column.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Globalization;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Everything below InitializeComponent is built only when a property container is found.
    /// Without one, the control stays empty and both adapters stay null.
    /// </summary>
    public class WinccuaProviderConnectionMapping : Siemens.Automation.UI.Controls.UserControl
    {
        ColumnMapping m_WinCCColumnMapping;
        ICoreObject m_CoreObject = null;
        IWorkingContext m_WorkingContext = null;
        IPropertyContainer m_PropertyContainer = null;
        DatatypeComboBoxAdapter m_DatatypeAdapter;
        ColumnNameTextBoxAdapter m_ColumnNameAdapter;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The setters only replace the field. Nothing here passes a new adapter on to the
        /// ColumnMapping editor, which received the originals in the constructor.
        /// </summary>
        internal DatatypeComboBoxAdapter DatatypeAdapter
        {
            get
            {
                return m_DatatypeAdapter;
            }
            set
            {
                m_DatatypeAdapter = value;
            }
        }

        internal ColumnNameTextBoxAdapter ColumnNameAdapter
        {
            get
            {
                return m_ColumnNameAdapter;
            }
            set
            {
                m_ColumnNameAdapter = value;
            }
        }
        /// <summary>
        /// Constructor for WinccuaProviderConnectionMapping
        /// </summary>
        /// <param name="coreObj">Core Object</param>
        /// <param name="workingContext">Working Context</param>
        public WinccuaProviderConnectionMapping(ICoreObject coreObj, IWorkingContext workingContext)
        {
            InitializeComponent();
            m_CoreObject = coreObj;
            m_WorkingContext = workingContext;
            // The container is obtained through the same helper the starter view uses, keyed by
            // the same core object.
            m_PropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);

            if (null != m_PropertyContainer)
            {
                // The adapters wrap the container's ColumnName and DataType entries directly.
                m_ColumnNameAdapter = new ColumnNameTextBoxAdapter(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"]);
                m_DatatypeAdapter = new DatatypeComboBoxAdapter(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]);

                // Here IsOPCConnection is parsed with a newly created en-US culture rather than
                // the shared format provider. Seeding happens only when the flag exists and is
                // false, so an OPC-flagged object starts with the adapters' own initial values.
                if ((null != m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"]) && (false == Convert.ToBoolean(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"].PropertyValue, CultureInfo.CreateSpecificCulture("en-US"))))
                {
                    //Set the attribute values to Adapter.
                    if (null != m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"])
                    {
                        m_ColumnNameAdapter.PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue;
                    }
                    if (null != m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"])
                    {
                        m_DatatypeAdapter.PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue;
                    }
                }

                // The editor receives the same adapter instances that the starter later writes
                // into.
                m_WinCCColumnMapping = new ColumnMapping(m_CoreObject, m_WorkingContext, string.Empty, m_ColumnNameAdapter, m_DatatypeAdapter, false);

                Controls.Add(m_WinCCColumnMapping);

                // Docking to fill makes the editor resize with this control, so the fixed location
                // only matters before layout runs.
                m_WinCCColumnMapping.Location = new System.Drawing.Point(0, 0);
                m_WinCCColumnMapping.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// Sets the attribute values from the view to the property container.
        /// </summary>
        internal void SetAttributeValues()
        {
            // The OPC and array flags are reset to false before the edited values are stored.
            // Order matters in the last step: ColumnName is written before Name is copied from it,
            // so Name gets the value just edited. For example, a column entered as "Temp1" renames
            // the object to "Temp1".
            if (null != m_PropertyContainer)
            {
                m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"].PropertyValue = false;
                m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType.ArrayType"].PropertyValue = false;
                m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue = m_ColumnNameAdapter.PropertyValue;
                m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue = m_DatatypeAdapter.PropertyValue;
                m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WinCCUAProviderConnectionMapping
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "WinCCUAProviderConnectionMapping";
            this.Size = new System.Drawing.Size(656, 291);
            this.ResumeLayout(false);
        }

    }
}
