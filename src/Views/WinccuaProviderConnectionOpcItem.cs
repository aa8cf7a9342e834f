using Siemens.Automation.ObjectFrame;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Controls;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
/// <summary>
/// Dialog to provider connection configuration.
/// </summary>
public class WinccuaProviderConnectionOpcItem : Siemens.Automation.UI.Controls.UserControl
{

    /// <summary>
    /// Reference to the core object.
    /// </summary>
    private ICoreObject m_CoreObject = null;

    /// <summary>
    /// Reference to the working context.
    /// </summary>
    private IWorkingContext m_WorkingContext = null;

    /// <summary>
    /// Reference to the property adapter that is bound against database 
    /// data type combo.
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

    /// <summary>
    /// Reference to the property adapter that is bound against column name 
    /// text box.
    /// </summary>
    internal Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic.ColumnNameTextBoxAdapter ColumnNameAdapter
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
    /// Reference to the property adapter that is bound against database 
    /// data type combo.
    /// </summary>
    private DatatypeComboBoxAdapter m_DatatypeAdapter;

    /// <summary>
    /// Reference to the property adapter that is bound against column name 
	/// text box.
    /// </summary>
    private Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic.ColumnNameTextBoxAdapter m_ColumnNameAdapter;

    /// <summary>
    /// Reference to the OPC connection mapping usercontrol.
    /// </summary>
    private Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views.OpcdaConnectionMapping m_OpcdaConnectionMapping;

    /// <summary>
    /// Reference to the property container.
    /// </summary>
    private IPropertyContainer m_PropertyContainer;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region IDLC
    /// <summary>
    /// Constructor of the connect tag dialog class.
    /// </summary>
    /// <param name="coreObject">OPC connection core object.</param>
    /// <param name="workingContext"></param>
    public WinccuaProviderConnectionOpcItem(ICoreObject coreObject,
        IWorkingContext workingContext)
    {
        InitializeComponent();
        m_CoreObject = coreObject;
        m_WorkingContext = workingContext;

        // With a null core object the container stays null. Then no adapters and no mapping
        // control are created, and SetItemIDAndDataType does nothing.
        if (m_CoreObject != null)
        {
            m_PropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
        }

        // update the control binding
        if (m_PropertyContainer != null)
        {
            // Each indexer returns null when the object lacks the attribute. The adapter is then
            // built on null.
            m_ColumnNameAdapter = 
                new ColumnNameTextBoxAdapter(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"]);
            m_DatatypeAdapter = 
                new DatatypeComboBoxAdapter(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]);

            // update the controls with the default values from real tags in OPC mapping group
            if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"] != null &&
                Convert.ToBoolean(m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"].PropertyValue, 
                                  System.Globalization.CultureInfo.CreateSpecificCulture("en-US")))
            {
                // Reached only when IsOPCConnection exists and converts to true. A null value
                // converts to false, and a string other than "True" or "False" throws
                // FormatException.
                if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"] != null)
                {
                    // Seeds the adapter with the stored column name, so editing an existing OPC
                    // item starts from its current values.
                    m_ColumnNameAdapter.PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue ;
                }

                if (m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"] != null)
                {
                    m_DatatypeAdapter.PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue;
                }
            }

            // The mapping control gets these same two adapter instances. SetItemIDAndDataType
            // later reads its values back from them.
            m_OpcdaConnectionMapping = 
                new OpcdaConnectionMapping(m_CoreObject, 
                                           m_WorkingContext,
                                           m_ColumnNameAdapter,
                                           m_DatatypeAdapter);

            Controls.Add(m_OpcdaConnectionMapping);
            m_OpcdaConnectionMapping.Location = new Point(0, 0);
            // Dock Fill takes over the placement, so the Location set above has no lasting effect.
            m_OpcdaConnectionMapping.Dock = DockStyle.Fill;
        }
    }

    /// <summary>
    /// Set properties internal id and data type
    /// </summary>
    internal void SetItemIDAndDataType()
    {
        // All four keys must resolve to adapters, and both adapters must exist. None of them is
        // checked for null here.
        if (m_PropertyContainer != null)
        {
            // Marking the item as an OPC connection makes the constructor copy these stored values
            // into the adapters next time.
            m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection"].PropertyValue = true;
            m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue = m_ColumnNameAdapter.PropertyValue;
            m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue = m_DatatypeAdapter.PropertyValue;
            // Must follow the ColumnName write above, so the object's name becomes the column name
            // just entered.
            m_PropertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue;
        }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // WinccuaProviderConnectionOpcItem
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
        this.Name = "WinCCUAProviderConnectionOPCItem";
        this.ResumeLayout(false);

    }

    #endregion
}

}
