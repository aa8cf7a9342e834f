using Siemens.Automation.ObjectFrame;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Common;
using Siemens.Automation.UI.Controls;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
/// <summary>
/// Hosts the shared Settings control for the WinCC UA group. It first forces the provider database
/// option to MSSQL and the schema to the default, so Settings is built on those values.
/// </summary>
public class WinccuaGroupSetting : Siemens.Automation.UI.Controls.UserControl
{
    /// <summary>
    /// Reference to the database connection item usercontrol.
    /// </summary>
    private Settings m_GroupSettings;

    /// <summary>
    /// Reference to the workingContext.
    /// </summary>
    private IWorkingContext m_WorkingContext = null;

    /// <summary>
    /// Reference to the propertyContainer.
    /// </summary>
    private IPropertyContainer m_PropertyContainer;

    /// <summary>
    /// Reference to the core object.
    /// </summary>
    private ICoreObject m_CoreObject = null;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    #region IDLC
    /// <summary>
    /// standard constructor
    /// </summary>
    /// <param name="workingContext"></param>
    /// <param name="coreObject"></param>
    public WinccuaGroupSetting(IWorkingContext workingContext, ICoreObject coreObject)
    {
        InitializeComponent();

        m_CoreObject = coreObject;
        m_WorkingContext = workingContext;

        // May be null. The schema step below is then skipped, but the provider step still runs on
        // its own container.
        m_PropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);

        // The read method of SQLDirectDatabaseColumn checks if it can reach to the database 
        // in order to fill available column values, but the read method is also triggered
        // when you are in WinCCUA editor and for this cause <none> is not a valid option 
        // when you are filling the database Provider DropDown. For this reason, we need to
        // change to the MsSQL option before creating the editor part and this updates
        // the databaseEnum.
        ICoreObject databaseConnectionGroup = CommonHelper.SingletonInstance.ProviderConfigFromSettings(m_CoreObject);


        // With no provider config, or no DatabaseEnum attribute on it, the database option is left
        // as it is.
        if (databaseConnectionGroup != null)
        {
            IPropertyContainer databaseConnectionGroupPropertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(databaseConnectionGroup);

            if (databaseConnectionGroupPropertyContainer != null)
            {
                IPropertyAdapter databaseSettingsPropertyAdapter = databaseConnectionGroupPropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDatabaseProviderConsumerData.DatabaseEnum"];

                if (databaseSettingsPropertyAdapter != null)
                {
                    DatabaseOptions currentDatabaseOption = (DatabaseOptions)databaseSettingsPropertyAdapter.PropertyValue;

                    // The value is written only when it differs, so an option already set to MSSQL
                    // is not assigned again.
                    if (currentDatabaseOption != DatabaseOptions.MSSQL)
                    {
                        databaseSettingsPropertyAdapter.PropertyValue = DatabaseOptions.MSSQL;
                    }
                }
            }
        }

        // in order to avoid problems with SQL compact (default value <unbenannt>) we set schema to dbo at this point of creation
        if (m_PropertyContainer != null && m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISchemaName.Schema"] != null)
        {
            // Any schema stored before is replaced with "dbo" every time this control is built,
            // not only on first creation.
            m_PropertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISchemaName.Schema"].PropertyValue = WinccuaConstants.DefaultSchema;
        }

        // Must come after both writes above, so that Settings reads the MSSQL option and the
        // default schema.
        m_GroupSettings = new Settings(m_WorkingContext, m_CoreObject, "WinCCUA_SettingsResX");

        Controls.Add(m_GroupSettings);
        m_GroupSettings.Location = new Point(0, 0);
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
        // WinccuaGroupSetting
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
        this.Name = "WinCCUAGroupSetting";
        this.Size = new System.Drawing.Size(574, 140);
        this.ResumeLayout(false);

    }

    #endregion
}
}
