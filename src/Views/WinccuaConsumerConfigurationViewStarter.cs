using System.Windows.Forms;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls.Inplace;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Representation of WinCCUA Consumer Configuration ViewStarter. This class gets active when WinCCUA Consumer Configuration(attribute) is started.
    /// </summary>
    public class WinccuaConsumerConfigurationViewStarter : ViewStarterBase
    {
        /// <summary>
        /// Component 
        /// </summary>
        public override Control Control
        {
            get
            {
                // Built only on the first get and kept in ViewUserControl, so BaseCoreObject is
                // read just then. Passing false is the only difference from the provider view
                // starter.
                if (ViewUserControl == null)
                {
                    //set initial values           
                    ViewUserControl = new WinccuaConfiguration(BaseCoreObject, false);
                }
                // Every later get returns this same instance.
                return ViewUserControl;
            }
          }


        /// <summary>
        /// Constructor
        /// </summary>
        public WinccuaConsumerConfigurationViewStarter()
        {
        }

    }
}
