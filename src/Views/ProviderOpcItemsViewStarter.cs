using System;
using System.Windows.Forms;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Starter class for provider ui connection opc item view
    /// </summary>
    public class ProviderOpcItemsViewStarter : ViewStarterBase
    {
        /// <summary>
        /// Adapter over the connection in edit value of the settings
        /// </summary>
        private IPropertyAdapter m_ConnectionInEdit;

        /// <summary>
        /// Adapter over the data type value of the connection
        /// </summary>
        private IPropertyAdapter m_DataTypeAdap;

        /// <summary>
        /// Removes the three handlers attached in SetPayload and the ViewFrame setter. The null
        /// checks cover a payload whose containers lacked the properties, where nothing was
        /// attached. A newly created delegate removes the earlier one because delegates compare
        /// equal by target and method.
        /// </summary>
        public override void Close()
        {    
            if (m_ConnectionInEdit != null)
            {
                // unregister for the event
                m_ConnectionInEdit.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
            }

            if (m_DataTypeAdap != null)
            {
                // unregister for the event
                m_DataTypeAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(DataTypeAdap_PropertyChanged);
            }

            if (BaseViewFrame != null)
            {
                // unregister for the event
                BaseViewFrame.VisibleChanged -= new EventHandler(ViewFrame_VisibleChanged);
            }

            base.Close();
        }

        /// <summary>
        /// Creates the OPC item user control on first access.
        /// </summary>
        public override Control Control
        {
            get
            {
                // Created once and reused. Until this getter has run, the event handlers below
                // find no OPC item control and do nothing.
                if (ViewUserControl == null)
                {
                    this.ViewUserControl = new WinccuaProviderConnectionOpcItem(BaseCoreObject, WorkingContext);
                }
                return ViewUserControl;
            }
        }

        /// <summary>
        /// The view frame of this view. Setting it activates the frame when an OPC link is selected
        /// and registers for its visibility changes.
        /// </summary>
        public override IViewFrame ViewFrame
        {
            set
            {
                // Stored before the OPC check so that the activation and the registration below
                // act on the new frame.
                BaseViewFrame = value;

                IPropertyContainer coreAttribContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                if (coreAttribContainer != null)
                {
                    // A missing IsOPCConnection property leaves the frame inactive. A null value
                    // converts to false, and a string other than "True" or "False" makes
                    // Convert.ToBoolean throw FormatException.
                    if (coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection] != null)
                    {
                        //Check if OPC Link is selected
                        if (Convert.ToBoolean(coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection].PropertyValue, CultureInfo.CreateSpecificCulture("en-US")))
                        {
                            if (BaseViewFrame != null && BaseViewFrame.CanActivate)
                            {
                                BaseViewFrame.Activate(true);
                            }
                        }
                    }
                }

                if (BaseViewFrame != null)
                {
                    // register for the event
                    BaseViewFrame.VisibleChanged += new EventHandler(ViewFrame_VisibleChanged);
                }
            }
            get
            {
                return BaseViewFrame;
            }
        }

        public override void SetPayload(object payload)
        {
            base.SetPayload(payload);
            //Registration of DatatypeChanged, to update UI control based on connection type change
            if (BaseCoreObject != null)
            {
                // The connection-in-edit adapter is taken from the parent settings object, while
                // the data type adapter comes from this view's own core object. Each handler is
                // attached only when its container holds the property.
                IPropertyContainer settingsPropContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject.GetParent());
                if (settingsPropContainer != null && settingsPropContainer[NamingConstants.ISettingsDataConnectionInEdit] != null)
                {
                    m_ConnectionInEdit = settingsPropContainer[NamingConstants.ISettingsDataConnectionInEdit];

                    // register for the event
                    m_ConnectionInEdit.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
                }

                IPropertyContainer dataTypePropContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                if (dataTypePropContainer != null && dataTypePropContainer[NamingConstants.IDataTypeDataType] != null)
                {
                    m_DataTypeAdap = dataTypePropContainer[NamingConstants.IDataTypeDataType];

                    // register for the event
                    m_DataTypeAdap.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(DataTypeAdap_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Method to get parent core object to work with datatype container to set information entered in common UI.
        /// CoreObject is object that is associated with the concerned dialog.
        /// </summary>
        /// <param name="serviceType">the ServiceType searched</param>
        /// <returns>Attributes of core object connection</returns>
        public override object GetService(Type serviceType)
        {
            // Requests for ICoreObject get the parent of this view's core object, not the core
            // object itself. Every other type, or a null core object, goes to the base.
            if (serviceType == typeof(ICoreObject) && BaseCoreObject != null)
            {
                return BaseCoreObject.GetParent();
            }
            return base.GetService(serviceType);
        }

        /// <summary>
        ///  Handles the data type changed event raised by connection core object and updates the datatype of the OPC item control when an OPC link is selected.
        /// </summary>
        /// <param name="sender">The sender of the datatype changed event</param>
        /// <param name="e">The Event arguments</param>
        private void DataTypeAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Pushes the connection's data type into the control only while the OPC link flag is
            // true and the OPC item control already exists. Otherwise the change is ignored.
            IPropertyContainer coreAttribContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
            if (coreAttribContainer != null)
            {
                if (coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection] != null)
                {
                    //Check if OPC Link is selected
                    if (Convert.ToBoolean(coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection].PropertyValue, CommonConstants.FormatProviderCultureInfo))
                    {
                        if (ViewUserControl is WinccuaProviderConnectionOpcItem)
                        {
                            if (m_DataTypeAdap != null)
                            {
                                (ViewUserControl as WinccuaProviderConnectionOpcItem).DatatypeAdapter.PropertyValue = m_DataTypeAdap.PropertyValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fired when VisibleChanged event is triggered
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event argumements</param>
        private void ViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on hiding as well as showing. Only showing refreshes the item
            // ID and data type.
            if (BaseViewFrame != null && BaseViewFrame.Visible)
            {
                if (ViewUserControl is WinccuaProviderConnectionOpcItem)
                {
                    (ViewUserControl as WinccuaProviderConnectionOpcItem).SetItemIDAndDataType();
                }
            }
        }

        /// <summary>
        /// Handles the property changed event raised by Connection core object
        /// </summary>
        /// <param name="sender">The sender of the propertychanged event</param>
        /// <param name="e">The Event arguments</param>
        private void ConnectionInEditAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            // Acts only when the parent's settings data names a connection in edit. A null or
            // empty ConnectionInEdit ends the handler.
            if (BaseCoreObject != null)
            {
                ICoreObject parent = BaseCoreObject.GetParent();
                if (parent != null && (parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData) != null
                    && !string.IsNullOrEmpty((parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ConnectionInEdit))
                {
                    IPropertyContainer coreAttribContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                    if (coreAttribContainer != null)
                    {
                        if (coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection] != null)
                        {
                            //Check if OPC Link is selected
                            if (Convert.ToBoolean(coreAttribContainer[NamingConstants.IOPCConnectionIsOPCConnection].PropertyValue, CommonConstants.FormatProviderCultureInfo))
                            {
                                // Activation is requested only when the frame is hidden and
                                // CanActivate is true. A visible frame is left as it is.
                                if (!ViewFrame.Visible)
                                {
                                    if (ViewFrame.CanActivate)
                                    {
                                        ViewFrame.Activate(true);
                                    }
                                }
                                if (ViewUserControl is WinccuaProviderConnectionOpcItem)
                                {
                                    WinccuaProviderConnectionOpcItem viewControl = (ViewUserControl as WinccuaProviderConnectionOpcItem);

                                    // Each value is copied only when the source property exists
                                    // and the control exposes the target adapter. Convert.ToString
                                    // turns a null value into an empty string, so a null column
                                    // name clears the field.
                                    if (coreAttribContainer[NamingConstants.IColumnNameColumnName] != null)
                                    {
                                        if (viewControl.ColumnNameAdapter != null)
                                        {
                                            viewControl.ColumnNameAdapter.PropertyValue = Convert.ToString(
                                                coreAttribContainer[NamingConstants.IColumnNameColumnName].PropertyValue,
                                                CommonConstants.FormatProviderCultureInfo);
                                        }
                                    }

                                    if (coreAttribContainer[NamingConstants.IDataTypeDataType] != null)
                                    {
                                        if (viewControl.DatatypeAdapter != null)
                                        {
                                            viewControl.DatatypeAdapter.PropertyValue = Convert.ToString(
                                                coreAttribContainer[NamingConstants.IDataTypeDataType].PropertyValue,
                                                CommonConstants.FormatProviderCultureInfo);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
