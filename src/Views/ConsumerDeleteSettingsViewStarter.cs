//************************************************************** 
// File Name:		ConsumerDeleteSettingsViewStarter.cs
//												  
// Description:		Implementation of a Consumer Delete Condition View. 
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


namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Views
{
    /// <summary>
    /// Implementation of the ViewStarter for WinccuaConsumerConnectionDelete Control.
    /// </summary>
    public class ConsumerDeleteSettingsViewStarter : ViewStarterBase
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
            // Close removes both event subscriptions before calling the base, so neither handler
            // runs again for this starter. A new delegate over the same method and instance
            // matches the one that was added, so the removal works. The field stays null when
            // SetPayload found no CONNECTION_IN_EDIT adapter, and then there is nothing to remove.
            if (m_ConnectionInEdit != null)
                m_ConnectionInEdit.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(ConnectionInEditAdap_PropertyChanged);

            if (BaseViewFrame != null)
            {
                // The ViewFrame setter registered this handler on whatever frame was current at
                // the time. Only the frame held now is unsubscribed here.
                BaseViewFrame.VisibleChanged -= new EventHandler(ViewFrame_VisibleChanged);
            }

            // The base Close runs last, after this starter's own subscriptions have been released.
            base.Close();
        }

        #region ViewStarterBase Members

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Creates the WinccuaConsumerConnectionDelete Control and returns it.
        /// </summary>
        public override System.Windows.Forms.Control Control
        {
            get
            {
                // The control is created once, on first access, and the same instance is returned
                // afterwards. It receives whatever WorkingContext and BaseCoreObject hold at that
                // moment.
                if (ViewUserControl == null)
                {
                    ViewUserControl = new WinccuaConsumerConnectionDelete(WorkingContext, BaseCoreObject);
                }
                return ViewUserControl;
            }
        }

        /// <summary>
        /// Overridden from ViewStarterBase.
        /// Gets the ViewFrame.
        /// </summary>
        public override IViewFrame ViewFrame
        {
            get { return BaseViewFrame; }
            set
            {
                // The frame is stored first because the activation check and the subscription
                // below both work on BaseViewFrame.
                BaseViewFrame = value;

                //if View is activated with  ActiveConsumer bit is set to True, then activate the Frame
                IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                // ActiveConsumer is read from the container of BaseCoreObject itself, not from its
                // parent. This check casts the stored value directly, while
                // ConnectionInEditAdap_PropertyChanged parses its string form.
                if (propertyContainer != null && propertyContainer[ActiveConsumerProperty] != null && (ActiveConsumerView)(propertyContainer[ActiveConsumerProperty].PropertyValue) == ActiveConsumerView.Delete)
                {
                    // Activation is requested only when the frame reports CanActivate. The
                    // VisibleChanged subscription below happens whether or not the frame was
                    // activated.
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
            // The base call runs first, so BaseCoreObject is read only after the base has taken
            // the payload.
            base.SetPayload(payload);

            if (BaseCoreObject != null)
            {
                // CONNECTION_IN_EDIT lives on the parent's property container, so changes to the
                // parent's connection in edit reach this view through
                // ConnectionInEditAdap_PropertyChanged. The adapter is kept in m_ConnectionInEdit
                // so Close can unsubscribe it.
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
            // A request for ICoreObject is answered with the parent of BaseCoreObject, not with
            // the object itself. When BaseCoreObject is null, the request falls through to the
            // base implementation.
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
            // The handler reacts only when the parent's ISettingsData carries a non-empty
            // ConnectionInEdit and this object's ActiveConsumer resolves to Delete. It then
            // activates the frame and copies the stored column name and datatype into the control.
            if (BaseCoreObject != null)
            {
                ICoreObject parent = BaseCoreObject.GetParent();
                // An empty or null ConnectionInEdit makes the handler do nothing, as does a parent
                // without ISettingsData.
                if (parent != null && parent.GetAttributeSet(typeof(ISettingsData), false) != null && !String.IsNullOrEmpty((parent.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData).ConnectionInEdit))
                {
                    // The value is turned into a string and parsed, so both a stored enum value
                    // and its name are accepted. For example, a boxed Delete becomes "Delete" and
                    // parses back to Delete.
                    IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                    //when activated from settings configtable, then make the view control visible and activated
                    if (propertyContainer != null && propertyContainer[ActiveConsumerProperty] != null &&
                        propertyContainer[ActiveConsumerProperty].PropertyValue != null &&
                        (ActiveConsumerView)Enum.Parse(typeof(ActiveConsumerView),
                        Convert.ToString(propertyContainer[ActiveConsumerProperty].PropertyValue, CommonConstants.FormatProviderCultureInfo)) == ActiveConsumerView.Delete)
                    {
                        // The frame is activated before the control's adapters are filled.
                        BaseViewFrame.Activate(true);
                        if (ViewUserControl is WinccuaConsumerConnectionDelete)
                        {
                            WinccuaConsumerConnectionDelete ctrl = (WinccuaConsumerConnectionDelete)ViewUserControl;
                            // Each adapter is written only when both the container entry and the
                            // control adapter exist. Convert.ToString turns a null PropertyValue
                            // into an empty string.
                            if (propertyContainer[IColumnName.COLUMN_NAME] != null && ctrl.ColumnNameAdapter != null)
                            {
                                //set the Column name view   
                                ctrl.ColumnNameAdapter.PropertyValue =
                                   Convert.ToString(propertyContainer[IColumnName.COLUMN_NAME].PropertyValue, CommonConstants.FormatProviderCultureInfo);
                            }

                            // set the datatype view
                            if (propertyContainer[IDataType.DATATYPE] != null && ctrl.DatatypeAdapter != null)
                            {
                                ctrl.DatatypeAdapter.PropertyValue =
                                   Convert.ToString(propertyContainer[IDataType.DATATYPE].PropertyValue, CommonConstants.FormatProviderCultureInfo);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Handles the VisibleChanged event of FrameWindow
        /// </summary>
        /// <param name="sender">object - sender</param>
        /// <param name="e">EventArgs - e</param>
        private void ViewFrame_VisibleChanged(object sender, EventArgs e)
        {
            // Only the transition to visible does any work. The handler first fills the control
            // from the delete connection, if one exists, and then writes the control's values back
            // into this object's property container.
            if (BaseViewFrame != null && BaseViewFrame.Visible && ViewUserControl is WinccuaConsumerConnectionDelete)
            {
                bool bIsConnectionAvail = false;
                ICoreObject consumerSettingsCoreObj = BaseCoreObject != null ? BaseCoreObject.GetParent() : null;
                // A null parent is passed on when BaseCoreObject is null.
                ICoreObjectCollection connectionList = CommonHelper.SingletonInstance.ConnectionsFromSettings(consumerSettingsCoreObj);

                ICoreObject dataPointcoreObj = null;
                if (connectionList != null)
                {
                    //check whether delete connection is available in configtable
                    ICoreObject deleteConnection = WinccuaConstants.CheckDeleteinConnectionList(connectionList, ref bIsConnectionAvail);
                    // CheckDeleteinConnectionList reports through bIsConnectionAvail whether a
                    // delete connection exists. The data point object is then taken from that
                    // connection's IConnectionData.ConsumerConnectionType.
                    if (bIsConnectionAvail && deleteConnection != null && deleteConnection.GetAttributeSet(typeof(IConnectionData), false) != null)
                    {
                        dataPointcoreObj = (deleteConnection.GetAttributeSet(typeof(IConnectionData), false) as IConnectionData).ConsumerConnectionType;
                    }
                }
                WinccuaConsumerConnectionDelete ctrl = (WinccuaConsumerConnectionDelete)ViewUserControl;
                IPropertyContainer propertyContainerbase = CommonHelper.SingletonInstance.RetrievePropertyContainer(BaseCoreObject);
                IPropertyContainer consumerConfigContainer = null;
                if (BaseCoreObject != null)
                {
                    // The consumer configuration container is later used to look up
                    // DELETE_POSSIBLE for naming this object.
                    consumerConfigContainer =
                        CommonHelper.SingletonInstance.RetrievePropertyContainer(
                            CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(BaseCoreObject));
                }
                //update the column name and datatype combo by taking the agent datapoint coreobject		
                if (bIsConnectionAvail && dataPointcoreObj != null && dataPointcoreObj.GetAttributeSet(typeof(IColumnName), false) != null && ctrl.ColumnNameAdapter != null && ctrl.DatatypeAdapter != null)
                {
                    // When a delete connection with a data point exists, the control takes that
                    // data point's column name. Its datatype is set to
                    // WinccuaConstants.BstrString, which replaces whatever the user had chosen
                    // before the copy-back below.
                    ctrl.ColumnNameAdapter.PropertyValue = (dataPointcoreObj.GetAttributeSet(typeof(IColumnName), false) as IColumnName).ColumnName;
                    ctrl.DatatypeAdapter.PropertyValue = WinccuaConstants.BstrString;
                }
                // ctrl is never null here, because the outer condition already checked the type of
                // ViewUserControl.
                if (ctrl != null && propertyContainerbase != null)
                {

                    // The control's current values are copied back into the container, so they
                    // include any values just taken from the data point.
                    if (ctrl.ColumnNameAdapter != null && propertyContainerbase[IColumnName.COLUMN_NAME] != null)
                        propertyContainerbase[IColumnName.COLUMN_NAME].PropertyValue =
                            Convert.ToString(ctrl.ColumnNameAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo);

                    if (ctrl.DatatypeAdapter != null && propertyContainerbase[IDataType.DATATYPE] != null)
                        propertyContainerbase[IDataType.DATATYPE].PropertyValue =
                            Convert.ToString(ctrl.DatatypeAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo);

                    // Marking ActiveConsumer as Delete lets a later ViewFrame assignment or
                    // ConnectionInEdit change activate this view again.
                    if (propertyContainerbase[ActiveConsumerProperty] != null)
                        propertyContainerbase[ActiveConsumerProperty].PropertyValue = ActiveConsumerView.Delete;

                    // Name becomes the column name plus WinccuaConstants.DeleteCondition only when
                    // DELETE_POSSIBLE converts to true and the column name is non-empty. For
                    // example, column "Level" gives "Level" followed by that suffix.
                    if (ctrl.ColumnNameAdapter != null && propertyContainerbase[ICoreAttributes.NAME] != null && consumerConfigContainer != null && consumerConfigContainer[IDeleteStatement.DELETE_POSSIBLE] != null
                        && Convert.ToBoolean(consumerConfigContainer[IDeleteStatement.DELETE_POSSIBLE].PropertyValue, CommonConstants.FormatProviderCultureInfo)
                        && !String.IsNullOrEmpty(Convert.ToString(ctrl.ColumnNameAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo)))
                        propertyContainerbase[ICoreAttributes.NAME].PropertyValue = Convert.ToString(ctrl.ColumnNameAdapter.PropertyValue, CommonConstants.FormatProviderCultureInfo) + WinccuaConstants.DeleteCondition;
                    else if (propertyContainerbase[ICoreAttributes.NAME] != null)
                        propertyContainerbase[ICoreAttributes.NAME].PropertyValue = string.Empty;
                }
            }
        }
    }
}
