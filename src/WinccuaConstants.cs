using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA
{
    #region Constants

    /// <summary>
    /// Stores all the Constants that are used in more than one class
    /// </summary>
    public class WinccuaConstants
    {
        #region Public Constants

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters
        /// Constant for ProviderView
        /// </summary>
        internal const string WinCCUAProviderView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ProviderView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters
        /// Constant for ConsumerView
        /// </summary>
        internal const string WinCCUAConsumerView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ConsumerView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters - C0023
        /// Constant for SettingsView
        /// </summary>
        internal const string WinCCUASettingsView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.SettingsView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ProviderMappingTableView
        /// </summary>
        internal const string WinCCUAProviderConnectionMappingTableView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ProviderMappingTableView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ProviderWhereStatementView
        /// </summary>
        internal const string WinCCUAProviderConnectionWhereStatementView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ProviderWhereStatementView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ProviderOPCItemsView
        /// </summary>
        internal const string WinCCUAProviderConnectionOPCItemView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ProviderOPCItemsView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ConsumerMappingTableView
        /// </summary>
        internal const string WinCCUAConsumerConnectionMappingTableView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ConsumerMappingTableView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ConsumerWhereStatementView
        /// </summary>
        internal const string WinCCUAConsumerConnectionWhereStatementView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ConsumerWhereStatementView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for ConsumerDeleteSettingsView
        /// </summary>
        internal const string WinCCUAConsumerConnectionDeleteSettingsView = "Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.ConsumerDeleteSettingsView";

        /// <summary>
        /// Currently divert from UI team coding guidelines intending to keep consistency
        /// with the connector guidelines parameters-Rule C0020
        /// Constant for the ColumnName attribute
        /// </summary>
        internal const string WinCCUAConnectionColumnName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUAArrayType = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IArrayType.ArrayType";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUAFromOPCConnection = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUAConnectionDataType = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUADeletePossible = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDeleteStatement.DeletePossible";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUADeleteValue = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDeleteStatement.ValueForDeleteVariable";

        /// <summary>
        /// Constants
        /// </summary>
        internal const string WinCCUAActiveConsumer = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IActiveConsumer.ActiveConsumer";

        /// <summary>
        /// CR576999
        /// Default schema 
        /// </summary>
        internal const string DefaultSchema = @"dbo";

        /// <summary>
        /// CR576999
        /// delete default value
        /// </summary>
        internal const string DeleteDefaultValue = "660";

        #endregion

        #region Internal Constants

        /// <summary>
        /// CR576999
        /// Constant for Where Statement
        /// </summary>
        internal const string WhereCondition = " (Where)";

        /// <summary>
        /// CR576999
        /// Constant for Delete Statement
        /// </summary>
        internal const string DeleteCondition = " (Delete)";

        /// <summary>
        /// Common Delete Constant
        /// </summary>
        internal const string CommonDelete = "Common.Delete";

        /// <summary>
        /// WinCC UA User archive string
        /// </summary>
        internal const string WinCCUAUserArchivePrefix = @"UA#";

        /// <summary>
        /// WinCC UA Consumer
        /// </summary>
        internal const string SitbcSqlIdbConsumer = "SITBCSQL.IDBConsumer";

        /// <summary>
        /// Config_SQL_UAC
        /// </summary>
        internal const string ConfigSQLUAC = "ConfigSQLUAC";

        /// <summary>
        /// Config_ConsumerSQL_UA
        /// </summary>
        //CR 603282
        public const string ConfigConsumerSQLUA = "ConfigConsumerSQLUA";

        /// <summary>
        /// ConsumerDBString
        /// </summary>
        internal const string ConsumerDBString = "ConsumerDBString";

        /// <summary>
        /// WinCC UA Provider
        /// </summary>
        internal const string SitbpSqlIdbProvider = "SITBPSQL.IDBProvider";

        /// <summary>
        /// Config_SQL_UAP
        /// </summary>
        internal const string ConfigSQLUAP = "ConfigSQLUAP";

        /// <summary>
        /// UserArchive
        /// </summary>
        internal const string UserArchive = "UserArchive";

        /// <summary>
        /// AdditionalConfigData
        /// </summary>
        public const string AdditionalConfigData = "AdditionalConfigData";

        /// <summary>
        /// Config_Provider_SQL_UA
        /// </summary>
        //CR 603282
        public const string ConfigProviderSQLUA = "ConfigProviderSQLUA";

        /// <summary>
        /// ProviderSQLString
        /// </summary>
        //CR 603282
        internal const string ProviderSQLString = "ProviderSQLString";

        /// <summary>
        /// Group Root Name
        /// </summary>
        internal const string GroupSQLConsumerSetting = "GroupSQLConsumerSetting";

        /// <summary>
        /// Config_Provider_multiRows
        /// </summary>
        //CR 603282
        internal const string MultiRowsHandling = "MultiRowsHandling";

        /// <summary>
        /// Config_Consumer_DoInserts
        /// </summary>
        //CR 603282
        internal const string DoInserts = "DoInserts";

        /// <summary>
        /// Data_Desc_ProviderSQL
        /// </summary>
        //CR 603282
        internal const string DataDescProviderSQL = "DataDescProviderSQL";

        /// <summary>
        /// ItemID
        /// </summary>
        //CR 603282
        internal const string ItemID = "ItemID";

        /// <summary>
        /// Data_Desc_ProviderDA
        /// </summary>
        //CR 603282
        public const string DataDescProviderDA = "DataDescProviderDA";

        /// <summary>
        /// Data_Desc_ConsumerSQL
        /// </summary>
        internal const string DataDescConsumerSQL = "DataDescConsumerSQL";

        /// <summary>
        /// CR576999
        /// WhereStatement
        /// </summary>
        internal const string WhereStatement = "WhereStatement";

        /// <summary>
        /// CR576999
        /// DeleteStatement
        /// </summary>
        internal const string DeleteStatement = "DeleteStatement";

        /// <summary>
        /// Config_Trigger_Provider
        /// </summary>
        internal const string TriggerProvider = "TriggerProvider";

        /// <summary>
        /// Attribute for Group
        /// </summary>
        internal const string Group = "Group";

        /// <summary>
        /// Group Attribute for the Group
        /// </summary>
        internal const string GroupAttribute = "!!123" + TriggerProvider + "123!!";

        /// <summary>
        /// Group Attribute for the Group
        /// </summary>
        internal const string GroupSQLSetting = "GroupSQLSetting";

        /// <summary>
        /// constant for False
        /// </summary>
        internal const string False = "False";

        /// <summary>
        /// Constant for True
        /// </summary>
        internal const string True = "True";

        /// <summary>
        /// constant for UpdateTime
        /// </summary>
        internal const string UpdateTimeValue = "1000";

        /// <summary>
        /// constant for SQL Group
        /// </summary>
        internal const string SqlGroup = "SQLGroup";

        /// <summary>
        /// constant for BstrString
        /// </summary>
        internal const string BstrString = "OLE/Binary Automation string (VT_BSTR)";

        #endregion Internal Constants

        #region Constructors

        /// <summary>
        /// Private constructor
        /// </summary>
        private WinccuaConstants()
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Method to check whether a connection in the Connectionlist has an active consumer that allows deleting
        /// <param name="connectionLists">ConnectionList</param>
        /// <param name="isDelete">bool</param>
        /// <returns>the first connection whose consumer allows deleting, otherwise null</returns>
        /// </summary>
        internal static ICoreObject CheckDeleteinConnectionList(ICoreObjectCollection connectionLists, ref bool isDelete)
        {
            // A null or empty list, or no matching item, returns null. In that case isDelete keeps
            // whatever value the caller passed in.
            ICoreObject deleteConnection = null;
            ICoreObject consumerConfig = null;

            // Reassigned for each item before it is read, so no value carries over from one item
            // to the next.
            bool isActiveConsumer = false;
            if (connectionLists != null)
            {
                foreach (ICoreObject item in connectionLists)
                {
                    // Null items and items without IConnectionData are skipped entirely and can
                    // never be returned.
                    if (item != null && item.GetAttributeSet(typeof(IConnectionData), false) != null)
                    {
                        ICoreObject consumerConnection = (item.GetAttributeSet(typeof(IConnectionData), false) as IConnectionData).ConsumerConnectionType;


                        if (consumerConnection != null && consumerConnection.GetAttributeSet(typeof(IActiveConsumer), false) != null)
                        {

                            // The consumer counts as active only when the value equals
                            // ActiveConsumerView.CheckBox. Any other value leaves isDelete
                            // untouched.
                            isActiveConsumer = (consumerConnection.GetAttributeSet(typeof(IActiveConsumer), false) as IActiveConsumer).ActiveConsumer == ActiveConsumerView.CheckBox;
                            if (isActiveConsumer)
                            {
                                // The consumer config is looked up from the parent of the consumer
                                // connection, not from the connection itself.
                                consumerConfig = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(consumerConnection.GetParent());
                                if (consumerConfig != null && consumerConfig.GetAttributeSet(typeof(IDeleteStatement), false) != null)
                                {
                                    // This is the only place that sets isDelete. A false
                                    // DeletePossible is written as false and does not stop the
                                    // loop.
                                    isDelete = (consumerConfig.GetAttributeSet(typeof(IDeleteStatement), false) as IDeleteStatement).DeletePossible;
                                }
                            }
                        }
                        // This check sits outside the active-consumer block. A caller passing true
                        // therefore gets back the first item that has connection data, so callers
                        // should pass false.
                        if (isDelete)
                        {
                            deleteConnection = item;
                            // The first match in enumeration order wins, and later items are not
                            // examined.
                            break;
                        }
                    }
                }
            }
            return deleteConnection;
        }

        #endregion
    }

    #endregion
}
