using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.XPath;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Constants shared by the connectors.
    /// </summary>
    public static class CommonConstants
    {
        /// <summary>
        /// The culture used to format and parse values.
        /// </summary>
        public static readonly CultureInfo FormatProviderCultureInfo = CultureInfo.CreateSpecificCulture("en-US");
    }

    /// <summary>
    /// An error of the IDB configuration.
    /// </summary>
    [Serializable]
    public class IdbcsException : Exception
    {
        /// <summary>Creates the exception with its message.</summary>
        public IdbcsException(string message) : base(message)
        {
        }

        /// <summary>Creates the exception with its message and cause.</summary>
        public IdbcsException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A property adapter that holds its own value; the base of the view's local adapters.
    /// </summary>
    public class DefaultAdapter : IPropertyAdapter
    {
        private object m_PropertyValue;

        /// <summary>Raised when the value changes.</summary>
        public virtual event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;

        /// <summary>The value.</summary>
        public virtual object PropertyValue
        {
            get
            {
                return m_PropertyValue;
            }
            set
            {
                if (!Equals(m_PropertyValue, value))
                {
                    m_PropertyValue = value;
                    PropertyChanged?.Invoke(this, new PropertyAdapterUpdateEventArgs(true, false));
                }
            }
        }

        /// <summary>The type of the value.</summary>
        public virtual Type PropertyType
        {
            get { return typeof(string); }
        }

        /// <summary>Whether the value can be edited.</summary>
        public virtual bool Enable
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Base of the view DLCs: holds the payload's core object, the view frame and the view's control.
    /// </summary>
    public abstract class ViewStarterBase : IViewStarter, IServiceProvider
    {
        /// <summary>The control that shows the view.</summary>
        public abstract Control Control { get; }

        /// <summary>The working context the view runs in.</summary>
        public IWorkingContext WorkingContext { get; set; }

        /// <summary>The view's control, once created.</summary>
        protected Control ViewUserControl { get; set; }

        /// <summary>The core object of the payload.</summary>
        protected ICoreObject BaseCoreObject { get; private set; }

        /// <summary>The frame the view is shown in.</summary>
        protected IViewFrame BaseViewFrame { get; set; }

        /// <summary>The frame the view is shown in.</summary>
        public virtual IViewFrame ViewFrame
        {
            get { return BaseViewFrame; }
            set { BaseViewFrame = value; }
        }

        /// <summary>Takes the core object of the payload.</summary>
        public virtual void SetPayload(object payload)
        {
            BaseCoreObject = payload as ICoreObject;
        }

        /// <summary>Returns the core object for ICoreObject, else null.</summary>
        public virtual object GetService(Type serviceType)
        {
            return serviceType == typeof(ICoreObject) ? BaseCoreObject : null;
        }

        /// <summary>Disposes the view's control.</summary>
        public virtual void Close()
        {
            if (ViewUserControl != null)
            {
                ViewUserControl.Dispose();
                ViewUserControl = null;
            }
        }
    }

    /// <summary>
    /// Base of the command targets: shows a view for the command's object in the command's editor frame group.
    /// </summary>
    public abstract class CommandTargetBase
    {
        /// <summary>Is called when a command is invoked.</summary>
        public abstract CommandResult Execute(ICommand command);

        /// <summary>
        /// Shows the configuration view, captioned with its name.
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="commandResult">Set to success once the view is shown</param>
        /// <param name="viewId">The view DLC's name</param>
        /// <param name="viewName">The caption</param>
        /// <param name="activate">Whether the view is brought to the front</param>
        protected void LoadConfigurationView(ICommand command, ref CommandResult commandResult, string viewId, string viewName, bool activate)
        {
            IViewFrame frame = ShowView(command, viewId, viewName);
            if (activate)
            {
                frame.Activate(true);
            }
            commandResult.ReturnCode = CommandReturnCodes.Success;
        }

        /// <summary>
        /// Shows the settings view, captioned with the text of a resource key.
        /// </summary>
        /// <param name="command">The command</param>
        /// <param name="commandResult">Set to success once the view is shown</param>
        /// <param name="viewId">The view DLC's name</param>
        /// <param name="viewName">The caption where the resource has no text</param>
        /// <param name="captionResourceKey">The resource key of the caption</param>
        protected void LoadSettingsView(ICommand command, ref CommandResult commandResult, string viewId, string viewName, string captionResourceKey)
        {
            ShowView(command, viewId, Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.ResourceManager.GetString(captionResourceKey) ?? viewName);
            commandResult.ReturnCode = CommandReturnCodes.Success;
        }

        private static IViewFrame ShowView(ICommand command, string viewId, string caption)
        {
            ICoreObject coreObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
            if (coreObject == null)
            {
                throw new AutomationException(string.Format(CommonConstants.FormatProviderCultureInfo,
                    "Command '{0}' must contain a command object of type '{1}'.", command.CommandID, typeof(ICoreObject)));
            }
            IEditorFrameGroup view = command.Arguments["EditorFrameGroup"] as IEditorFrameGroup;
            IViewFrame frame = view.Show(viewId, coreObject);
            frame.Caption = caption;
            return frame;
        }
    }

    /// <summary>
    /// Writes the IDB XML of a connector's core objects.
    /// </summary>
    public abstract class BaseGetXmls
    {
        /// <summary>The provider node of the provider configuration.</summary>
        public abstract IXPathNavigable GetProviderXmlNode(ICoreObject providerCoreObject);

        /// <summary>The consumer node of the consumer configuration.</summary>
        public abstract IXPathNavigable GetConsumerXmlNode(ICoreObject consumerCoreObject);

        /// <summary>The settings node of the provider settings.</summary>
        public abstract IXPathNavigable GetProviderSettingsXmlNode(ICoreObject settingsCoreObject);

        /// <summary>The data description of a provider connection.</summary>
        public abstract IXPathNavigable GetProviderConnectionXmlNode(ICoreObject providerConnectionCoreObject);

        /// <summary>The data description of a consumer connection.</summary>
        public abstract IXPathNavigable GetConsumerConnectionXmlNode(ICoreObject consumerConnectionCoreObject);

        /// <summary>The settings node of the consumer configuration.</summary>
        public abstract IXPathNavigable GetConsumerSettingsXmlNode(ICoreObject consumerConfig);
    }

    /// <summary>
    /// Reads the IDB XML of a connector into its core objects.
    /// </summary>
    public abstract class BaseSetXmls
    {
        /// <summary>Reads the provider node.</summary>
        public abstract bool SetProviderCoreObject(ICoreObject providerCoreObject, IXPathNavigable providerXmlNode);

        /// <summary>Reads the consumer node.</summary>
        public abstract bool SetConsumerCoreObject(ICoreObject consumerCoreObject, IXPathNavigable consumerXmlNode);

        /// <summary>Reads the provider settings node.</summary>
        public abstract bool SetProviderSettingsCoreObject(ICoreObject settingsCoreObject, IXPathNavigable settingsXmlNode);

        /// <summary>Reads the data description of a provider connection.</summary>
        public abstract bool SetProviderConnectionCoreObject(ICoreObject providerConnectionCoreObject, IXPathNavigable providerConnectionXmlNode);

        /// <summary>Reads the data description of a consumer connection.</summary>
        public abstract bool SetConsumerConnectionCoreObject(ICoreObject consumerConnectionCoreObject, IXPathNavigable consumerConnectionXmlNode);

        /// <summary>Reads the consumer settings node.</summary>
        public abstract bool SetConsumerSettingsCoreObject(ICoreObject consumerConfigCoreObject, IXPathNavigable consumerSettingsXmlNode);
    }
}
