//************************************************************** 
// File Name:		ConsumerWhereStatementViewStarter.cs
//												  
// Description:		Implementation of a Consumer Where Condition View. 
//************************************************************** 

using System;

using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrameServices;
using Siemens.Automation.UI.Controls;

using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Implementation of the ViewStarter for ConsumerWhereStatement Control.
    /// </summary>
    public class ConsumerWhereStatementViewStarter : ViewStarterBase
    {
        /// <summary>
        /// Name of the ActiveConsumer property
        /// </summary>
        private const string ActiveConsumerProperty = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer";

        /// <summary>
        /// Stores the property adapter of ConnectionInEdit
        /// </summary>
        private IPropertyAdapter m_ConnectionInEdit;

        /// <summary>
        /// Deregisters the event handlers of the attached Views
        /// </summary>
        public override void Close()
        {
            // Both handlers are detached by matching target and method, so the adapter and the
            // frame stop calling into this starter once it is closed.
            if (m_ConnectionInEdit != null)
                m_ConnectionInEdit.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
            if (BaseViewFrame != null)
            {
                BaseViewFrame.VisibleChanged -= new EventHandler(ViewFrame_VisibleChanged);
            }
            base.Close();
        }

        #region ViewStarterBase Members

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Creates the ConsumerWhereStatement View Control and returns it.
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get
            {
                if (ViewUserControl == null)
                {
                    // The control is created once and reused; its constructor takes the core
                    // object first and the working context second.
                    ViewUserControl = new ConsumerWhereStatement(BaseCoreObject, WorkingContext);
                }
                return ViewUserControl;
            }
        }

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Gets the ViewFrame
        /// </summary>
        public override IViewFrame ViewFrame
        {
            get { return BaseViewFrame; }
            set
            {
                BaseViewFrame = value;

                //if View is activated with  ActiveConsumer bit is set to True, then activate the Frame
                IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                // At attach time the frame is activated only when the stored active consumer is
                // DataPoint, and only if the frame allows activation.
                if (propertyContainer != null && propertyContainer[ActiveConsumerProperty] != null && (ActiveConsumerView)(propertyContainer[ActiveConsumerProperty].PropertyValue) == ActiveConsumerView.DataPoint)
                {
                    if (BaseViewFrame != null && BaseViewFrame.CanActivate)
                        BaseViewFrame.Activate(true);
                }
                //Register for the Visible Changed event of ViewFrame
                if (BaseViewFrame != null)
                    BaseViewFrame.VisibleChanged += new EventHandler(ViewFrame_VisibleChanged);
            }
        }

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Retains the payload which has been associated with the view.
        /// </summary>
        /// <param name="payload">The payload which should be associated with the view.</param>
        /// <remarks>The payload is available after the method has been called.</remarks>
        public override void SetPayload(object payload)
        {
            // BaseCoreObject is read only after the base call has kept the payload, so the base
            // call must stay first.
            base.SetPayload(payload);
            if (BaseCoreObject != null)
            {
                // The change handler is attached to ConnectionInEdit on the parent settings
                // object. Without that container or property, no handler is attached.
                IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject.GetParent());
                if (propertyContainer != null && propertyContainer[ISettingsData.CONNECTION_IN_EDIT] != null)
                {
                    m_ConnectionInEdit = propertyContainer[ISettingsData.CONNECTION_IN_EDIT];
                    m_ConnectionInEdit.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Gets the service object
        /// </summary>
        /// <param name="serviceType">Type of the service object to return.</param>
        /// <returns>Service object</returns>
        public override object GetService(Type serviceType)
        {
            // A request for ICoreObject returns the parent settings object. With no
            // BaseCoreObject, the base implementation answers.
            if (serviceType == typeof(ICoreObject))
            {
                if (BaseCoreObject != null)
                    return BaseCoreObject.GetParent();
            }
            return base.GetService(serviceType);
        }

        #endregion

        /// <summary>
        /// Handles the PropertyChanged event of IPropertyAdapter
        /// </summary>
        /// <param name="sender">object - sender</param>
        /// <param name="e">PropertyAdapterUpdateEventArgs - e</param>
        private void ConnectionInEditAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            if (BaseCoreObject != null)
            {
                ICoreObject parent = BaseCoreObject.GetParent();
                // Nothing happens unless the parent settings object holds a non-empty
                // ConnectionInEdit.
                if (parent != null && parent.GetAttributeSet(typeof(ISettingsData), false) != null && !String.IsNullOrEmpty((parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ConnectionInEdit))
                {
                    // The active consumer is parsed from its text form, so a stored enum and a
                    // name string both match. An undefined name makes Enum.Parse throw.
                    IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                    //when activated from settings configtable, then make the view control visible and activated
                    if (propertyContainer != null && propertyContainer[ActiveConsumerProperty] != null &&
                        propertyContainer[ActiveConsumerProperty].PropertyValue != null && (ActiveConsumerView)Enum.Parse(typeof(ActiveConsumerView),
                        Convert.ToString(propertyContainer[ActiveConsumerProperty].PropertyValue, CommonConstants.FormatProviderCultureInfo)) == ActiveConsumerView.DataPoint)
                    {
                        BaseViewFrame.Activate(true);

                        if (ViewUserControl is ConsumerWhereStatement)
                        {
                            ConsumerWhereStatement ctrl = (ConsumerWhereStatement)ViewUserControl;
                            // Only the column name is pushed into the control here. The datatype
                            // combo is left as it is.
                            if (propertyContainer[IColumnName.COLUMN_NAME] != null && ctrl.ColumnsComboLocalAdap != null)
                            {
                                ctrl.ColumnsComboLocalAdap.PropertyValue =
                                    Convert.ToString(propertyContainer[IColumnName.COLUMN_NAME].PropertyValue, CommonConstants.FormatProviderCultureInfo);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the VisibleChanged event of Frame
        /// </summary>
        /// <param name="sender">object - sender</param>
        /// <param name="e">EventArgs - e</param>
        private void ViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            // This runs only when the frame becomes visible; hiding it writes nothing back.
            if (BaseViewFrame != null && BaseViewFrame.Visible && ViewUserControl is ConsumerWhereStatement)
            {
                ConsumerWhereStatement ctrl = (ConsumerWhereStatement)ViewUserControl;
                IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                if (ctrl != null && propertyContainer != null)
                {
                    if (ctrl.ColumnsComboLocalAdap != null && propertyContainer[IColumnName.COLUMN_NAME] != null)
                        propertyContainer[IColumnName.COLUMN_NAME].PropertyValue =
                            Convert.ToString(ctrl.ColumnsComboLocalAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);

                    // The datatype is stored as the raw adapter value, while the column name is
                    // converted to a string.
                    if (ctrl.DataTypeComboAdap != null && propertyContainer[IDataType.DATATYPE] != null)
                        propertyContainer[IDataType.DATATYPE].PropertyValue = ctrl.DataTypeComboAdap.PropertyValue;

                    // DataPoint is marked as the active consumer, which the ViewFrame setter and
                    // the change handler test before activating this view.
                    if (propertyContainer[ActiveConsumerProperty] != null)
                        propertyContainer[ActiveConsumerProperty].PropertyValue = ActiveConsumerView.DataPoint;

                    // The name is left unchanged when the column adapter or the NAME property is
                    // missing. An empty or null column clears the name.
                    if (ctrl.ColumnsComboLocalAdap != null && propertyContainer[ICoreAttributes.NAME] != null)
                    {
                        string colName = Convert.ToString(ctrl.ColumnsComboLocalAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                        // A column named Temp gives the name Temp followed by WhereCondition.
                        if (!String.IsNullOrEmpty(colName))
                            propertyContainer[ICoreAttributes.NAME].PropertyValue = colName + WinccuaConstants.WhereCondition;
                        else
                            propertyContainer[ICoreAttributes.NAME].PropertyValue = string.Empty;
                    }
                }
            }
        }
    }
}
