/*
 * Builds small standalone XML fragments that describe a WinCC-UA SQL data connection, reading
 * their values from attribute sets attached to ICoreObject instances. Each public override fetches
 * the sets it needs with GetAttributeSet, creates a fresh XmlDocument, appends elements in a fixed
 * order and returns the document element. Nothing is shared between calls except two constants and
 * the CommonHelper and ServerConnectionManager singletons. Provider and consumer nodes carry fixed
 * ProgID and Name attributes plus the connection string, settings nodes carry table, schema and
 * update options, and connection nodes describe one column with its numeric data type. Errors
 * raised inside the building blocks are rethrown as IdbcsException.
 */
using System;
using System.Xml.XPath;
using System.Globalization;

using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using System.Xml;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Common
{
    /// <summary>
    /// This class is responsible for returning XMLNode
    /// objects
    /// </summary>
    public class WinccuaGetXmls : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.BaseGetXmls
    {
        /// <summary>
        /// Written as the UserArchive text of every provider and consumer node; formatted with
        /// en-US it always yields "1".
        /// </summary>
        const int m_UserArchiveType = 1;
        /// <summary>
        /// Added to the numeric data type only for OPC connections flagged as arrays, so a mapped
        /// type of 5 becomes 0x2000 + 5 = 8197.
        /// </summary>
        const int m_ArrayDataTypeValue = 0x2000;

        /// <summary>
        /// This function deos the actual XMLNode construction
        /// depending upon the value in the boolean parameter
        /// isProvider
        /// </summary>
        private XmlNode GetXmlNode(ICoreObject provconsCoreObject, bool isProvider)
        {
            // Returns null, rather than throwing, when there is no object or the object has no
            // IDatabaseProviderConsumerData set, so callers must handle a null node.
            if (provconsCoreObject == null || (provconsCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) == null))
                return null;

            try
            {
                // The check above already saw a non-null set, so provcons is null only if the
                // returned set does not implement the interface, and then the string element below
                // is left empty.
                IDatabaseProviderConsumerData provcons = provconsCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;

                XmlDocument doc = new XmlDocument();

                // isProvider chooses between two fixed sets of element and attribute names; the
                // tree has the same shape as the public provider and consumer nodes.
                XmlElement provider = doc.CreateElement(isProvider ? "Provider" : "Consumer");
                provider.SetAttribute("ProgID", isProvider ? "SITBPSQL.IDBProvider" : "SITBCSQL.IDBConsumer");
                provider.SetAttribute("Name", isProvider ? "ConfigSQLUAP" : "ConfigSQLUAC");

                XmlElement config = doc.CreateElement(isProvider ? "ConfigProviderSQLUA" : "ConfigConsumerSQLUA");
                XmlElement str = doc.CreateElement(isProvider ? "ProviderSQLString" : "ConsumerDBString");

                // ConnectionStr is copied as stored here, whereas GetProviderXmlNode and
                // GetConsumerXmlNode pass it through EncryptString first.
                if (provcons != null)
                    str.InnerText = provcons.ConnectionStr;
                else
                    str.InnerText = String.Empty;
                XmlElement settings = doc.CreateElement("AdditionalConfigData");
                XmlElement archive = doc.CreateElement("UserArchive");

                // Integer formatting with en-US gives plain digits, so the text is "1".
                archive.InnerText = System.Convert.ToString(m_UserArchiveType, CultureInfo.CreateSpecificCulture("en-US"));

                config.AppendChild(str);
                settings.AppendChild(archive);

                provider.AppendChild(config);
                provider.AppendChild(settings);

                // The returned element still belongs to this new XmlDocument; a caller inserting
                // it into another document has to import it first, as GetProviderSettingsXmlNode
                // does with helper nodes.
                doc.AppendChild(provider);

                return doc.DocumentElement;
            }
            catch (Exception e)
            {
                // Any failure while building is rethrown as IdbcsException with the context text
                // "WinCC-UA Xml", passing the original exception along.
                throw new IdbcsException("WinCC-UA Xml", e);
            }
        }

        /// <summary>
        /// This function returns the XMLNode for the provider
        /// </summary>
        public override IXPathNavigable GetProviderXmlNode(ICoreObject providerCoreObject)
        {
            // A null object is a caller error here and throws, unlike the settings and connection
            // methods, which return null.
            if (providerCoreObject == null)
                throw new ArgumentNullException("providerCoreObject");

            // An object that exists but has no IDatabaseProviderConsumerData set yields null
            // instead of an exception.
            if (providerCoreObject == null || (providerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) == null))
                return null;

            try
            {
                IDatabaseProviderConsumerData provcons = providerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;

                XmlDocument doc = new XmlDocument();

                XmlElement provider = doc.CreateElement("Provider");
                provider.SetAttribute("ProgID", "SITBPSQL.IDBProvider");
                provider.SetAttribute("Name", "ConfigSQLUAP");

                XmlElement config = doc.CreateElement("ConfigProviderSQLUA");
                XmlElement str = doc.CreateElement("ProviderSQLString");

                // If the set does not implement the interface the string stays empty; otherwise
                // the connection string is passed through EncryptString before it is written.
                if (provcons != null)
                    str.InnerText = CommonHelper.SingletonInstance.EncryptString(provcons.ConnectionStr);
                else
                    str.InnerText = String.Empty;

                XmlElement settings = doc.CreateElement("AdditionalConfigData");
                XmlElement archive = doc.CreateElement("UserArchive");

                archive.InnerText = System.Convert.ToString(m_UserArchiveType, CultureInfo.CreateSpecificCulture("en-US"));

                // Resulting tree: Provider(ProgID, Name) containing ConfigProviderSQLUA with
                // ProviderSQLString, followed by AdditionalConfigData with UserArchive set to "1".
                config.AppendChild(str);
                settings.AppendChild(archive);

                provider.AppendChild(config);
                provider.AppendChild(settings);

                doc.AppendChild(provider);

                return doc.DocumentElement;
            }
            catch (Exception e)
            {
                // Failures, including any from EncryptString, surface as IdbcsException with the
                // original exception passed along.
                throw new IdbcsException("WinCC-UA Xml", e);
            }
        }

        /// <summary>
        /// This function returns the XMLNode for the consumer
        /// </summary>
        public override IXPathNavigable GetConsumerXmlNode(ICoreObject consumerCoreObject)
        {
            // Same contract as the provider method: null throws ArgumentNullException, while a
            // missing attribute set returns null.
            if (consumerCoreObject == null)
                throw new ArgumentNullException("consumerCoreObject");

            if (consumerCoreObject == null || (consumerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) == null))
                return null;

            try
            {
                IDatabaseProviderConsumerData provcons = consumerCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;

                XmlDocument doc = new XmlDocument();

                XmlElement consumer = doc.CreateElement("Consumer");
                consumer.SetAttribute("ProgID", "SITBCSQL.IDBConsumer");
                consumer.SetAttribute("Name", "ConfigSQLUAC");

                XmlElement config = doc.CreateElement("ConfigConsumerSQLUA");
                XmlElement str = doc.CreateElement("ConsumerDBString");

                // The consumer connection string is encrypted the same way before it is stored in
                // ConsumerDBString.
                if (provcons != null)
                    str.InnerText = CommonHelper.SingletonInstance.EncryptString(provcons.ConnectionStr);
                else
                    str.InnerText = String.Empty;
                XmlElement settings = doc.CreateElement("AdditionalConfigData");
                XmlElement archive = doc.CreateElement("UserArchive");

                archive.InnerText = System.Convert.ToString(m_UserArchiveType, CultureInfo.CreateSpecificCulture("en-US"));

                // Resulting tree: Consumer(ProgID, Name) containing ConfigConsumerSQLUA with
                // ConsumerDBString, followed by AdditionalConfigData with UserArchive.
                config.AppendChild(str);
                settings.AppendChild(archive);

                consumer.AppendChild(config);
                consumer.AppendChild(settings);

                doc.AppendChild(consumer);

                return doc.DocumentElement;
            }
            catch (Exception e)
            {
                throw new IdbcsException("WinCC-UA Xml", e);
            }
        }

        /// <summary>
        /// This function returns the XMLNode for the provider
        /// settings node in case of external trigger mode
        /// </summary>
        public override IXPathNavigable GetProviderSettingsXmlNode(ICoreObject settingsCoreObject)
        {
            // A null settings object gives no node.
            if (settingsCoreObject == null)
                return null;

            try
            {
                // Every lookup uses "as", so a missing set becomes null and the element that
                // depends on it falls back to an empty or default value instead of failing.
                ITableName tableName = settingsCoreObject.GetAttributeSet(typeof(ITableName), false) as ITableName;
                ISchemaName schemaName = settingsCoreObject.GetAttributeSet(typeof(ISchemaName), false) as ISchemaName;
                IMultiRowHandling resultTable = settingsCoreObject.GetAttributeSet(typeof(IMultiRowHandling), false) as IMultiRowHandling;
                IOPCServerData iOPCServerData = settingsCoreObject.GetAttributeSet(typeof(IOPCServerData), false) as IOPCServerData;
                ITriggerSettingsData triggerSettings = settingsCoreObject.GetAttributeSet(typeof(ITriggerSettingsData), false) as ITriggerSettingsData;
                XmlDocument doc = new XmlDocument();

                XmlElement rootConfig = doc.CreateElement("GroupSQLSetting");

                XmlElement updateTime = doc.CreateElement("UpdateTime");
                // UpdateTime always comes from the shared constant and does not depend on the
                // settings object.
                updateTime.InnerText = WinccuaConstants.UpdateTimeValue;
                XmlElement tableAttr = doc.CreateElement("TableName");
                if (tableName != null)
                {
                    // The archive prefix is added unless the name already starts with it, compared
                    // case-insensitively; with a prefix P, "Orders" becomes "POrders" while
                    // "pOrders" is kept as is.
                    if (tableName.Table.StartsWith(WinccuaConstants.WinCCUAUserArchivePrefix, StringComparison.OrdinalIgnoreCase))
                        tableAttr.InnerText = tableName.Table;
                    else
                        tableAttr.InnerText = WinccuaConstants.WinCCUAUserArchivePrefix + tableName.Table;
                }
                else
                    tableAttr.InnerText = String.Empty;

                XmlElement schemaAttr = doc.CreateElement("Schema");
                if (schemaName != null)
                    schemaAttr.InnerText = schemaName.Schema;
                else
                    schemaAttr.InnerText = String.Empty;

                // TriggerProvider will hold the general provider condition first and then the
                // Group element built below.
                XmlElement triggerProvider = doc.CreateElement("TriggerProvider");
                // The helper builds its node in its own document, so it is deep-copied with
                // ImportNode before appending; appending a node from another document throws.
                XmlNode generalProviderCondition = TriggerProvider.WriteProviderNode(settingsCoreObject) as XmlNode;
                if (generalProviderCondition != null)
                {
                    generalProviderCondition = doc.ImportNode(generalProviderCondition, true);
                    triggerProvider.AppendChild(generalProviderCondition);
                }

                // The Group element receives the trigger group condition and then the where
                // statement, in that order, each only when its helper returns a node.
                XmlElement triggerGroup = doc.CreateElement("Group");
                triggerGroup.SetAttribute("Name", WinccuaConstants.GroupAttribute);

                XmlNode triggerGroupCondition = TriggerProvider.WriteTriggerGroupNode(settingsCoreObject) as XmlNode;
                if (triggerGroupCondition != null)
                {
                    triggerGroupCondition = doc.ImportNode(triggerGroupCondition, true);
                    triggerGroup.AppendChild(triggerGroupCondition);
                }

                // The where statement gets the raw table name, without the prefix added to
                // TableName above, or an empty string when there is no ITableName set.
                XmlNode whereStatement = WhereStatement.WriteWhereStatementXmlNode(settingsCoreObject, tableName != null ? tableName.Table : String.Empty) as XmlNode;
                if (whereStatement != null)
                {
                    whereStatement = doc.ImportNode(whereStatement, true);
                    triggerGroup.AppendChild(whereStatement);
                }

                triggerProvider.AppendChild(triggerGroup);

                // These three flags are fixed, so the settings always request updates by event
                // only, never by change or always.
                XmlElement updateByChange = doc.CreateElement("UpdatebyChange");
                updateByChange.InnerText = "False";
                XmlElement updateByEvent = doc.CreateElement("UpdatebyEvent");
                updateByEvent.InnerText = "True";
                XmlElement updateAlways = doc.CreateElement("UpdateAlways");
                updateAlways.InnerText = "False";
                XmlElement multiRowsHandling = doc.CreateElement("MultiRowsHandling");
                // Without an IMultiRowHandling set the element defaults to "0".
                if (resultTable != null)
                {
                    // The enum is cast to int, narrowed to Int16 and formatted, so ResultOption
                    // value 2 gives "2"; a value outside the Int16 range throws an
                    // OverflowException, which ends up as IdbcsException.
                    multiRowsHandling.InnerText = Convert.ToString(Convert.ToInt16((int)resultTable.ResultOption,
                        CultureInfo.CreateSpecificCulture("en-US")),
                        CultureInfo.CreateSpecificCulture("en-US"));
                }
                else
                {
                    multiRowsHandling.InnerText = "0";
                }

                // Final child order under GroupSQLSetting: UpdateTime, TableName, Schema,
                // TriggerProvider, UpdatebyChange, UpdatebyEvent, UpdateAlways, MultiRowsHandling.
                rootConfig.AppendChild(updateTime);
                rootConfig.AppendChild(tableAttr);
                rootConfig.AppendChild(schemaAttr);
                rootConfig.AppendChild(triggerProvider);
                rootConfig.AppendChild(updateByChange);
                rootConfig.AppendChild(updateByEvent);
                rootConfig.AppendChild(updateAlways);
                rootConfig.AppendChild(multiRowsHandling);
                doc.AppendChild(rootConfig);
                return doc.DocumentElement;
            }
            catch (Exception e)
            {
                // Exceptions from the helper writers and the conversions are wrapped the same way
                // as in the other methods.
                throw new IdbcsException("WinCC-UA Xml", e);
            }
        }

        /// <summary>
        /// This function returns the XMLNode for the provider
        /// connection node in case of external trigger mode
        /// </summary>
        public override IXPathNavigable GetProviderConnectionXmlNode(ICoreObject providerConnectionCoreObject)
        {
            // A null connection object gives no node.
            if (providerConnectionCoreObject == null)
                return null;

            // These lookups run before the try block, so an exception thrown here reaches the
            // caller unwrapped rather than as IdbcsException.
            IColumnName columnName = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) != null)
                columnName = providerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) as IColumnName;

            IDataType dataType = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) != null)
                dataType = providerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) as IDataType;

            IOPCConnection opcConnection = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IOPCConnection), false) != null)
                opcConnection = providerConnectionCoreObject.GetAttributeSet(typeof(IOPCConnection), false) as IOPCConnection;

            IArrayType arrayType = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IArrayType), false) != null)
                arrayType = providerConnectionCoreObject.GetAttributeSet(typeof(IArrayType), false) as IArrayType;

            try
            {
                // All four sets are required; if any is missing, execution skips to the final
                // return null.
                if (columnName != null && dataType != null && arrayType != null && opcConnection != null)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlElement dataDesc = null;
                    XmlElement dataColumn = null;

                    XmlElement dataTypeAttr = doc.CreateElement("DataType");
                    // DataTypeInteger maps the configured data type to a number, formatted with
                    // en-US as plain digits.
                    dataTypeAttr.InnerText = ServerConnectionManager.SingletonInstance.DataTypeInteger(dataType.DataType).ToString(CultureInfo.CreateSpecificCulture("en-US"));

                    // The OPC flag selects the element names: ItemID inside DataDescProviderDA for
                    // OPC items, DataColumn inside DataDescProviderSQL otherwise.
                    if (Convert.ToBoolean(opcConnection.IsOPCConnection, CultureInfo.CreateSpecificCulture("en-US")))
                    {
                        dataColumn = doc.CreateElement("ItemID");
                        dataDesc = doc.CreateElement("DataDescProviderDA");
                        // The array flag is honoured only in the OPC branch; for SQL columns the
                        // type number is written unchanged.
                        if (Convert.ToBoolean(arrayType.ArrayType, CultureInfo.CreateSpecificCulture("en-US")))
                        {
                            // The type text is parsed back as Int16 and 0x2000 is added, so 3
                            // becomes 8195; a mapped value above 32767 overflows during parsing
                            // and is wrapped below.
                            dataTypeAttr.InnerText = (m_ArrayDataTypeValue + Convert.ToInt16(dataTypeAttr.InnerText, CultureInfo.CreateSpecificCulture("en-US"))).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }
                    else
                    {
                        dataColumn = doc.CreateElement("DataColumn");
                        dataDesc = doc.CreateElement("DataDescProviderSQL");
                    }

                    // The column name fills whichever element the branch created, and is placed
                    // before DataType.
                    dataColumn.InnerText = columnName.ColumnName;
                    dataDesc.AppendChild(dataColumn);
                    dataDesc.AppendChild(dataTypeAttr);
                    doc.AppendChild(dataDesc);
                    return doc.DocumentElement;
                }
            }
            catch (Exception e)
            {
                throw new IdbcsException("WinCC-UA Xml", e);
            }
            // Reached only when one of the four attribute sets was missing.
            return null;
        }

        /// <summary>
        /// This function returns the XMLNode for the consumer
        /// connection node in case of external trigger mode
        /// </summary>
        public override IXPathNavigable GetConsumerConnectionXmlNode(ICoreObject consumerConnectionCoreObject)
        {
            // A null connection object gives no node.
            if (consumerConnectionCoreObject == null)
                return null;

            // As in the provider method, these lookups are outside the try block, so their
            // exceptions are not wrapped.
            IColumnName columnName = null;
            if (consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) != null)
                columnName = consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) as IColumnName;

            IDataType dataType = null;
            if (consumerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) != null)
                dataType = consumerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) as IDataType;

            IActiveConsumer activeConsumer = null;
            if (consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) != null)
                activeConsumer = consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) as IActiveConsumer;

            IDeleteStatement deleteStatement = null;
            if (consumerConnectionCoreObject.GetAttributeSet(typeof(IDeleteStatement), false) != null)
                deleteStatement = consumerConnectionCoreObject.GetAttributeSet(typeof(IDeleteStatement), false) as IDeleteStatement;

            try
            {
                // Column name, data type and active-consumer sets are required; without them the
                // method returns null.
                if (columnName != null && dataType != null && activeConsumer != null)
                {
                    XmlDocument doc = new XmlDocument();

                    XmlElement dataDesc = doc.CreateElement("DataDescConsumerSQL");

                    XmlElement dataColumn = doc.CreateElement("DataColumn");
                    dataColumn.InnerText = columnName.ColumnName;
                    XmlElement dataTypeAttr = doc.CreateElement("DataType");
                    // Same data type mapping as the provider connection, with no array adjustment.
                    dataTypeAttr.InnerText = ServerConnectionManager.SingletonInstance.DataTypeInteger(dataType.DataType).ToString(CultureInfo.CreateSpecificCulture("en-US"));
                    
                    // For the Where mode the element is marked with WhereStatement="-1", and the
                    // constant WhereCondition suffix replaces the plain column text set above.
                    if (activeConsumer.ActiveConsumer == ActiveConsumerView.Where)
                    {
                        dataDesc.SetAttribute("WhereStatement", Convert.ToString(-1, CultureInfo.CreateSpecificCulture("en-US")));
                        dataColumn.InnerText = columnName.ColumnName + WinccuaConstants.WhereCondition;
                    }
                    // For the Delete mode the DeleteStatement attribute carries the column name;
                    // ActiveConsumer holds one value, so at most one of these two branches
                    // applies, and for any other mode neither attribute is written.
                    if (activeConsumer.ActiveConsumer == ActiveConsumerView.Delete)
                    {
                        dataDesc.SetAttribute("DeleteStatement", columnName.ColumnName);
                    }
                    // DataColumn comes before DataType inside DataDescConsumerSQL.
                    dataDesc.AppendChild(dataColumn);
                    dataDesc.AppendChild(dataTypeAttr);
                    doc.AppendChild(dataDesc);
                    return doc.DocumentElement;
                }
            }
            catch (Exception e)
            {
                throw new IdbcsException("WinCC-UA Xml", e);
            }
            // Reached only when a required attribute set was missing.
            return null;
        }

        /// <summary>
        /// This function returns the XMLNode for the consumer
        /// settings node in case of external trigger mode
        /// </summary>
        public override IXPathNavigable GetConsumerSettingsXmlNode(ICoreObject consumerConfig)
        {
            // A null configuration object gives no node.
            if (consumerConfig == null)
                return null;

            try
            {
                // Unlike the connection methods, these lookups run inside the try block, so their
                // exceptions are wrapped as IdbcsException.
                IColumnTimeStamp columnTimeStamp = null;
                if (consumerConfig.GetAttributeSet(typeof(IColumnTimeStamp), false) != null)
                    columnTimeStamp = consumerConfig.GetAttributeSet(typeof(IColumnTimeStamp), false) as IColumnTimeStamp;

                IErrorMessage errorMessage = null;
                if (consumerConfig.GetAttributeSet(typeof(IErrorMessage), false) != null)
                    errorMessage = consumerConfig.GetAttributeSet(typeof(IErrorMessage), false) as IErrorMessage;

                IDoInsert doInsert = null;
                if (consumerConfig.GetAttributeSet(typeof(IDoInsert), false) != null)
                    doInsert = consumerConfig.GetAttributeSet(typeof(IDoInsert), false) as IDoInsert;

                ISchemaName schemaName = null;
                if (consumerConfig.GetAttributeSet(typeof(ISchemaName), false) != null)
                    schemaName = consumerConfig.GetAttributeSet(typeof(ISchemaName), false) as ISchemaName;

                ITableName tableName = null;
                if (consumerConfig.GetAttributeSet(typeof(ITableName), false) != null)
                    tableName = consumerConfig.GetAttributeSet(typeof(ITableName), false) as ITableName;

                // Table, schema, error-message and insert sets are required; the time-stamp set is
                // optional and gets defaults below.
                if (tableName != null && schemaName != null && errorMessage != null && doInsert != null)
                {
                    XmlDocument doc = new XmlDocument();

                    XmlElement rootConfig = doc.CreateElement("GroupSQLConsumerSetting");

                    XmlElement tableAttr = doc.CreateElement("TableName");
                    // Same prefix rule as the provider settings: added unless already present,
                    // ignoring case.
                    if (tableName.Table.StartsWith(WinccuaConstants.WinCCUAUserArchivePrefix, StringComparison.OrdinalIgnoreCase))
                        tableAttr.InnerText = tableName.Table;
                    else
                        tableAttr.InnerText = WinccuaConstants.WinCCUAUserArchivePrefix + tableName.Table;

                    XmlElement schemaAttr = doc.CreateElement("Schema");
                    schemaAttr.InnerText = schemaName.Schema;

                    XmlElement resultTableAttr = doc.CreateElement("MultiRowsHandling");
                    // Only the FixedTo1 option produces "1"; every other ErrorMessageHandling
                    // value produces "0".
                    resultTableAttr.InnerText = errorMessage.ErrorMessageHandling == ErrorMessageOptions.FixedTo1 ? Convert.ToString(1, CultureInfo.CreateSpecificCulture("en-US")) :
                        Convert.ToString(0, CultureInfo.CreateSpecificCulture("en-US"));

                    XmlElement doInsertsAttr = doc.CreateElement("DoInserts");
                    // The boolean is written as "1" or "0" rather than "True" or "False".
                    doInsertsAttr.InnerText = doInsert.DoInsert ? Convert.ToString(1, CultureInfo.CreateSpecificCulture("en-US")) : Convert.ToString(0, CultureInfo.CreateSpecificCulture("en-US"));

                    XmlElement timeStampActive = doc.CreateElement("TimeStampActive");
                    XmlElement timeStampColumn = doc.CreateElement("TimeStampColumn");
                    // Without a time-stamp set, the column is empty and TimeStampActive is "0".
                    if (columnTimeStamp != null)
                    {
                        timeStampColumn.InnerText = columnTimeStamp.ColumnForTimeStamp;
                        timeStampActive.InnerText = columnTimeStamp.Active ? Convert.ToString(1, CultureInfo.CreateSpecificCulture("en-US")) : Convert.ToString(0, CultureInfo.CreateSpecificCulture("en-US"));
                    }
                    else
                    {
                        timeStampColumn.InnerText = String.Empty;
                        timeStampActive.InnerText = Convert.ToString(0, CultureInfo.CreateSpecificCulture("en-US"));
                    }

                    // Final child order under GroupSQLConsumerSetting: TableName, Schema,
                    // MultiRowsHandling, DoInserts, TimeStampActive, TimeStampColumn.
                    rootConfig.AppendChild(tableAttr);
                    rootConfig.AppendChild(schemaAttr);
                    rootConfig.AppendChild(resultTableAttr);
                    rootConfig.AppendChild(doInsertsAttr);
                    rootConfig.AppendChild(timeStampActive);
                    rootConfig.AppendChild(timeStampColumn);
                    doc.AppendChild(rootConfig);
                    return doc.DocumentElement;
                }
            }
            catch (Exception e)
            {
                throw new IdbcsException("WinCC-UA Xml", e);
            }
            // Reached only when one of the four required attribute sets was missing.
            return null;
        }
    }
}
