using Siemens.Automation.UI.Controls;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
/// <summary>
/// This ViewStarter (Define Loading Context DLC) is used to load the usercontrol WinccuaGroupSetting
/// </summary>
public class WinccuaGroupSettingViewStarter : ViewStarterBase
{
    
    /// <summary>
    /// Show custom user control
    /// </summary>
    /// <value>Returns the ViewUserControl(type of UserControl)</value>
    public override Control Control 
    {
        get
        {
            // The control is built on the first read and kept, so later reads return the same
            // instance while ViewUserControl is set, built from the context and core object
            // present then.
            if (this.ViewUserControl == null)
            {
                // initialize the user control and pass its coreObject and workingContext
                this.ViewUserControl = new WinccuaGroupSetting(this.WorkingContext, this.BaseCoreObject);
            }
            return this.ViewUserControl;
        }     
    }
}
}
