/*
 * Drives a view that shows a connection mapping control for one core object and keeps that control
 * and the object's stored properties in step. SetPayload looks up two property adapters and
 * subscribes to their change events: the connection being edited, which lives on the parent
 * object, and the data type, which lives on the object itself. Setting ViewFrame subscribes to the
 * frame's visibility change. When the edited connection changes and this view's consumer is
 * active, the frame is activated and column name and data type are copied into the control. When
 * the frame becomes visible, the control's values are written back to the object, and Close
 * removes all three subscriptions.
 */
using System;
using Siemens.Automation.Basics;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Automation.UI.Controls;


using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;


namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Class used for WinCC UA database connection attribute mapping
    /// </summary>
    public class ConsumerMappingTableViewStarter : ViewStarterBase
    {
        /// <summary>
        /// ConnectionInEdit Property Adapter used to follow the connection being edited.
        /// </summary>
        IPropertyAdapter m_ConnectionInEdit = null;
        /// <summary>
        /// Datatype Property Adapter used for changing attributes.
        /// </summary>
        IPropertyAdapter m_DataTypeAdap = null;

        /// <summary>
        /// Used to close the form.
        /// </summary>
        public override void Close()
        {
            // Each adapter is unsubscribed only if SetPayload found it, so the handlers are not
            // invoked after the view has closed.
            if (null != m_ConnectionInEdit)
            {
                m_ConnectionInEdit.PropertyChanged -= new EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
            }

            if (null != m_DataTypeAdap)
            {
                m_DataTypeAdap.PropertyChanged -= new EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(DataTypeAdap_PropertyChanged);
            }


            // This handler was attached in the ViewFrame setter and is detached here before the
            // base class closes.
            if (null != BaseViewFrame)
            {
                BaseViewFrame.VisibleChanged -= ViewFrame_VisibleChanged;
            }

            base.Close();
        }

        /// <summary>
        /// Gets the Control to display in the View.
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get
            {
                // The control is created lazily on first access and reused afterwards. It takes
                // BaseCoreObject and WorkingContext as they are at that moment, so reading Control
                // before SetPayload builds it from whatever the base holds then.
                if (null == ViewUserControl)
                {
                    ViewUserControl = new WinccuaConsumerConnectionMapping(BaseCoreObject, WorkingContext);
                }
                return ViewUserControl;
            }
        }

        public override Siemens.Automation.FrameApplication.IViewFrame ViewFrame 
        {
            get
            {
                return base.ViewFrame;
            }
            set
            {
                base.ViewFrame = value;
                // The handler is attached to what the base exposes after the assignment, so a null
                // frame subscribes nothing. Each assignment adds one subscription, and Close
                // removes one.
                if (null != BaseViewFrame)
                {
                    BaseViewFrame.VisibleChanged += ViewFrame_VisibleChanged;
                }
            }
        }

        /// <summary>
        /// Set the payload
        /// </summary>
        /// <param name="payload">Payload object</param>
        public override void SetPayload(object payload)
        {
            // The base call comes first so that BaseCoreObject reflects the new payload before the
            // adapters are looked up from it.
            base.SetPayload(payload);

            if (null != BaseCoreObject)
            {
                // The edited-connection property belongs to the parent's container, not this
                // object's. The indexer result is null-checked, so a container without that key
                // simply leaves m_ConnectionInEdit null.
                IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject.GetParent());
                if ((null != container) && (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"]))
                {
                    m_ConnectionInEdit = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"];
                    m_ConnectionInEdit.PropertyChanged += new EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
                }

                // The variable is reused for this object's own container, where the data type
                // adapter lives.
                container = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                if ((null != container) && (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]))
                {
                    m_DataTypeAdap = container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"];
                    m_DataTypeAdap.PropertyChanged += new EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs>(DataTypeAdap_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Returns a client service object.
        /// </summary>
        /// <param name="serviceType">The service type.</param>
        /// <returns>The service object or null.</returns>
        public override object GetService(Type serviceType)
        {
            // A request for ICoreObject returns the parent rather than this view's own object. Any
            // other type, or a missing object, falls through to the base implementation.
            if (typeof(ICoreObject) == serviceType && null != BaseCoreObject)
            {
                return BaseCoreObject.GetParent();
            }
            return base.GetService(serviceType);
        }

        /// <summary>
        /// Raised after ConnectionInEdit property adapter retrieves new value.
        /// Used to change active view.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">PropertyAdapterUpdateEventArgs</param>
        private void ConnectionInEditAdap_PropertyChanged(object sender, Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs e)
        {
            // A chain of guards stops silently on a missing object, a missing parent, missing
            // settings or an empty ConnectionInEdit string. Only then is the active consumer
            // checked.
            if (null != BaseCoreObject)
            {
                ICoreObject parent = BaseCoreObject.GetParent();
                if (null != parent)
                {
                    ISettingsData settingsData = parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                    if ((null != settingsData) && (!String.IsNullOrEmpty(settingsData.ConnectionInEdit)))
                    {
                        IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                        if ((null != container) && (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"]))
                        {
                            // The stored value is converted to text and parsed back to the enum by
                            // name. For example, a stored WinCCUAConsumer gives "WinCCUAConsumer",
                            // which parses and matches. Text that names no member makes Enum.Parse
                            // throw, and a null value skips the block.
                            if ((null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue)
                                    && ((ActiveConsumerView)Enum.Parse(typeof(ActiveConsumerView), Convert.ToString(container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue, CommonConstants.FormatProviderCultureInfo))
                                        == ActiveConsumerView.WinCCUAConsumer))
                            {
                                // The frame is activated before the values are copied, so the
                                // control shows this connection's column name and data type once
                                // it is in front.
                                BaseViewFrame.Activate(true);
                                if (ViewUserControl is WinccuaConsumerConnectionMapping)
                                {
                                    WinccuaConsumerConnectionMapping winCCUAConsumerConnectionMapping = (WinccuaConsumerConnectionMapping)ViewUserControl;
                                    if ((null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"]) && (null != winCCUAConsumerConnectionMapping.ColumnNameAdap))
                                    {
                                        // Both values are pushed into the control as strings,
                                        // formatted with the shared culture provider. A missing
                                        // key or a missing control adapter skips only that one
                                        // value.
                                        winCCUAConsumerConnectionMapping.ColumnNameAdap.PropertyValue = Convert.ToString(container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue, CommonConstants.FormatProviderCultureInfo);
                                    }
                                    if ((null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]) && (null != winCCUAConsumerConnectionMapping.DataTypeAdap))
                                    {
                                        winCCUAConsumerConnectionMapping.DataTypeAdap.PropertyValue = Convert.ToString(container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue, CommonConstants.FormatProviderCultureInfo);
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Raised after DataType property adapter is retrieved new value.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">PropertyAdapterUpdateEventArgs</param>
        private void DataTypeAdap_PropertyChanged(object sender, Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs e)
        {
            // The guards match the connection handler, but the active consumer is not checked
            // here. Data type changes are forwarded whenever the frame is visible.
            if (null != BaseCoreObject)
            {
                ICoreObject parent = BaseCoreObject.GetParent();
                if (null != parent)
                {
                    ISettingsData settingsData = parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                    if ((null != settingsData) && (!String.IsNullOrEmpty(settingsData.ConnectionInEdit)))
                    {
                        IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                        // Forwarding only while the frame is visible leaves a hidden view's
                        // control untouched. ViewFrame_VisibleChanged writes the control's value
                        // back when the frame is shown.
                        if ((null != container) && (BaseViewFrame.Visible)  && (ViewUserControl is WinccuaConsumerConnectionMapping))
                        {
                            WinccuaConsumerConnectionMapping winCCUAConsumerConnectionMapping = (WinccuaConsumerConnectionMapping)ViewUserControl;
                            if ((null != winCCUAConsumerConnectionMapping) && (null != winCCUAConsumerConnectionMapping.DataTypeAdap) && (null != m_DataTypeAdap))
                            {
                                // The value is copied as the adapter holds it, without the string
                                // conversion the other handlers apply.
                                winCCUAConsumerConnectionMapping.DataTypeAdap.PropertyValue = m_DataTypeAdap.PropertyValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles ViewFrames VisibleChanged event. Used to write the attributes.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void ViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            // Only the transition to visible does anything. Hiding the frame writes nothing back.
            if (null != BaseViewFrame && BaseViewFrame.Visible && (ViewUserControl is WinccuaConsumerConnectionMapping))
            {
                WinccuaConsumerConnectionMapping winCCUAConsumerConnectionMapping = (WinccuaConsumerConnectionMapping)ViewUserControl;
                IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                if ((null != winCCUAConsumerConnectionMapping) && (null != container))
                {
                    if ((null != winCCUAConsumerConnectionMapping.ColumnNameAdap) && (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"]))
                    {
                        // The column name typed in the control is stored on the object as a
                        // culture-formatted string.
                        container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName"].PropertyValue = Convert.ToString(winCCUAConsumerConnectionMapping.ColumnNameAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    if ((null != winCCUAConsumerConnectionMapping.DataTypeAdap) && (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"]))
                    {
                        container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType"].PropertyValue = Convert.ToString(winCCUAConsumerConnectionMapping.DataTypeAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    if (null != container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"])
                    {
                        // Marking this view's consumer as active lets a later change of the edited
                        // connection pass the enum check in ConnectionInEditAdap_PropertyChanged
                        // and bring this view back to the front.
                        container["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer"].PropertyValue = ActiveConsumerView.WinCCUAConsumer;
                    }

                    // The object's Name attribute is also set to the column name, so renaming the
                    // column in the control renames the object the next time the frame is shown.
                    if ((null != winCCUAConsumerConnectionMapping.ColumnNameAdap) && (null != container["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"]))
                    {
                        container["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"].PropertyValue = Convert.ToString(winCCUAConsumerConnectionMapping.ColumnNameAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    
                }
            }
        }
    }
}
