/*
 * Copies settings held in XML fragments of a WinCC UA provider or consumer configuration onto the
 * attribute sets of matching core objects. Each public override parses the given node's OuterXml
 * into its own XmlDocument, reads the first element with each expected tag name anywhere in that
 * fragment, and writes its text, converted as needed, into attribute sets fetched from the core
 * object. The provider and consumer overrides share SetAttribute for the connection string. Data
 * type numbers become values by indexing ServerConnectionManager's DataTypeList. Failures during
 * parsing are rethrown wrapped in IdbcsException, and missing attribute sets yield false.
 */
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Common
{
    /// <summary>
    /// Implements the Xml transformations from an xml string to the matching core objects for WinCC Unified Architecture backend/OPC UA server.
    /// </summary>
    /// <seealso cref="Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.BaseSetXmls" />
    public class WinccuaSetXmls : BaseSetXmls
    {
        /// <summary>
        /// User archive type = 1
        /// </summary>
        private const int m_UserArchiveType = 1;
        /// <summary>
        /// array data type value
        /// </summary>
        private const int m_ArrayDataTypeValue = 8192;

        #region Private Methods

        /// <summary>
        /// Sets the attribute.
        /// </summary>
        /// <param name="provconsCoreObject">The obj configuration core object.</param>
        /// <param name="provconsXmlNode">The obj configuration XML node.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        private bool SetAttribute(ICoreObject provconsCoreObject, IXPathNavigable provconsXmlNode, string nodeName)
        {
            // A null core object or node, or an empty tag name, gives false without touching
            // anything, which is the same result as when the element is absent.
            if (provconsXmlNode == null || provconsCoreObject == null || string.IsNullOrEmpty(nodeName))
            { 
                return false; 
            }
            // The cast of the node to XmlNode, the XML parse and everything after them sit in this
            // try, so any failure there surfaces as IdbcsException.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // The node is parsed again from its OuterXml so the lookups below only see this
                // fragment; the cast requires the IXPathNavigable to be an XmlNode.
                xmlDoc.LoadXml(((XmlNode)provconsXmlNode).OuterXml);
                // GetElementsByTagName searches the fragment at every depth, root included; only
                // the first match in document order is used, so a duplicate element later in the
                // fragment is ignored.
                if (xmlDoc.GetElementsByTagName(nodeName).Count > 0)
                {

                    //make sure, that encrypted connection string is used for server logins/verification as well
                    string connstr = xmlDoc.GetElementsByTagName(nodeName)[0].InnerText;
                    // Whether to decrypt is decided by the version stored on the grandparent core
                    // object. Parent, grandparent, its ICoreAttributes set and its Version must
                    // all be present, and the trimmed Version must pass
                    // CommonHelper.CheckEncryptedVersion; if any link is missing, the text is used
                    // exactly as read.
                    if (provconsCoreObject.GetParent() != null && provconsCoreObject.GetParent().GetParent() != null &&
                        provconsCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) != null &&
                        (provconsCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Version != null &&
                        CommonHelper.CheckEncryptedVersion((provconsCoreObject.GetParent().GetParent().GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Version.Trim()))
                    {
                        // From here on connstr holds the decrypted text, which is both what the
                        // builder parses and what is stored on the attribute set.
                        connstr = CommonHelper.SingletonInstance.DecryptString(connstr);
                    }

                    // Windows authentication defaults to off and only becomes true when the string
                    // parses and has integrated security set.
                    bool winAuth = false;
                    // ServerConnectionManager parses the string into a SqlConnectionStringBuilder;
                    // a null result leaves winAuth false instead of failing.
                    System.Data.SqlClient.SqlConnectionStringBuilder sbuilder = ServerConnectionManager.SingletonInstance.SetFieldsOfConnectionString(connstr);
                    if (sbuilder != null)
                    {
                        winAuth = sbuilder.IntegratedSecurity;
                    }

                    // If the core object has no IDatabaseProviderConsumerData set, nothing is
                    // written, yet the method still returns true because the element was found.
                    IDatabaseProviderConsumerData provcons = provconsCoreObject.GetAttributeSet(typeof(IDatabaseProviderConsumerData), false) as IDatabaseProviderConsumerData;
                    if (provcons != null)
                    {
                        // The database kind is always set to the WinCC UA connection option,
                        // whatever the connection string contains.
                        provcons.DatabaseEnum = DatabaseOptions.WinCCUAConn;
                        provcons.ConnectionStr = connstr;
                        provcons.WindowsAuthentication = winAuth;
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                // The caught exception becomes the inner exception, so callers only see
                // IdbcsException from this stage.
                throw new IdbcsException("WinCC-UA Xml", exc);
            }

            // Reached only when the tag name occurs nowhere in the fragment.
            return false;
        }
        #endregion

        #region ICreateCO
        /// <summary>
        /// Sets the provider core object.
        /// </summary>
        /// <param name="providerCoreObject">The provider core object.</param>
        /// <param name="providerXmlNode">The provider XML node.</param>
        /// <returns>
        /// true, if the XML was transformed successfully
        /// </returns>
        public override bool SetProviderCoreObject(ICoreObject providerCoreObject, IXPathNavigable providerXmlNode)
        {
            // Provider and consumer differ only in which element carries the connection string;
            // both go through the same decryption and authentication handling.
            return SetAttribute(providerCoreObject, providerXmlNode, "ProviderSQLString");
        }

        /// <summary>
        /// Sets the consumer core object.
        /// </summary>
        /// <param name="consumerCoreObject">The consumer core object.</param>
        /// <param name="consumerXmlNode">The consumer XML node.</param>
        /// <returns>
        /// true, if the XML was transformed successfully
        /// </returns>
        public override bool SetConsumerCoreObject(ICoreObject consumerCoreObject, IXPathNavigable consumerXmlNode)
        {
            // Same path as the provider, reading ConsumerDBString instead.
            return SetAttribute(consumerCoreObject, consumerXmlNode, "ConsumerDBString");
        }

        /// <summary>
        /// Settings the provider core object from the given XML node.
        /// </summary>
        /// <param name="settingsCoreObject">The provider settings' core object.</param>
        /// <param name="settingsXmlNode">The provider settings' XML node.</param>
        /// <returns>
        ///   <c>true</c> if the transformation was successful; otherwise <c>false</c>.
        /// </returns>
        public override bool SetProviderSettingsCoreObject(ICoreObject settingsCoreObject, IXPathNavigable settingsXmlNode)
        {
            // Null arguments throw ArgumentNullException before the try, so they reach the caller
            // unwrapped.
            if (settingsCoreObject == null) { throw new ArgumentNullException("settingsCoreObject"); }
            if (settingsXmlNode == null) { throw new ArgumentNullException("settingsXmlNode"); }
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(((XmlNode)settingsXmlNode).OuterXml);

                // Attribute sets are looked up with false as the second argument, and any set the
                // core object does not supply ends up null after the as cast.
                ISchemaName iSchema = settingsCoreObject.GetAttributeSet(typeof(ISchemaName), false) as ISchemaName;
                ITableName iTable = settingsCoreObject.GetAttributeSet(typeof(ITableName), false) as ITableName;
                IMultiRowHandling iMultiRowsHandling = settingsCoreObject.GetAttributeSet(typeof(IMultiRowHandling), false) as IMultiRowHandling;

                // Schema and table sets are required: without either, the XML is never examined
                // and false is returned. The multi-row set is optional, and its absence only skips
                // its own element.
                if (iSchema != null && iTable != null)
                {
                    // An absent element leaves the existing attribute value unchanged rather than
                    // clearing it.
                    if (xmlDoc.GetElementsByTagName("Schema").Count > 0)
                    {
                        iSchema.Schema = xmlDoc.GetElementsByTagName("Schema")[0].InnerText;
                    }

                    if (xmlDoc.GetElementsByTagName("TableName").Count > 0)
                    {
                        string tableName = xmlDoc.GetElementsByTagName("TableName")[0].InnerText;
                        // A table name that starts with the user archive prefix, compared ignoring
                        // case, is stored without it, so the prefix followed by Orders is stored
                        // as Orders. Other names, including empty ones, are stored as read.
                        if (!String.IsNullOrEmpty(tableName) &&
                            tableName.StartsWith(WinccuaConstants.WinCCUAUserArchivePrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            iTable.Table = tableName.Remove(0, WinccuaConstants.WinCCUAUserArchivePrefix.Length);
                        }
                        else
                        {
                            iTable.Table = tableName;
                        }
                    }
                    if (iMultiRowsHandling != null)
                    {
                        if (xmlDoc.GetElementsByTagName("MultiRowsHandling").Count > 0)
                        {
                            // The text is parsed as a 16-bit integer under en-US rules and cast
                            // straight to ResultOptions; non-numeric text throws and is wrapped,
                            // while a number with no named enum member is still stored.
                            iMultiRowsHandling.ResultOption = (ResultOptions)Convert.ToInt16(xmlDoc.GetElementsByTagName("MultiRowsHandling")[0].InnerText, CultureInfo.CreateSpecificCulture("en-US"));
                        }
                    }

                    if (xmlDoc.GetElementsByTagName("TriggerProvider").Count > 0)
                    {
                        // Trigger and WHERE settings are handed to the TriggerProvider and
                        // WhereStatement helpers, which get the first matching element and write
                        // onto the same settings core object.
                        TriggerProvider.ReadTriggerProviderNode(settingsCoreObject, xmlDoc.GetElementsByTagName("TriggerProvider")[0]);
                    }

                    if (xmlDoc.GetElementsByTagName("SQLGroup").Count > 0)
                    {
                        WhereStatement.SetWhereStatementCoreObject(settingsCoreObject, xmlDoc.GetElementsByTagName("SQLGroup")[0]);
                    }
                    // True only means the schema and table sets existed, even if none of the
                    // elements were present.
                    return true;
                }
            }
            catch (Exception exc)
            {
                throw new IdbcsException("WinCC-UA Xml", exc);
            }
            return false;
        }

        /// <summary>
        /// Settings the provider core object from the given XML node.
        /// </summary>
        /// <param name="providerConnectionCoreObject">The provider settings' core object.</param>
        /// <param name="providerConnectionXmlNode">The provider settings' XML node.</param>
        /// <returns>
        ///   <c>true</c> if the transformation was successful; otherwise <c>false</c>.
        /// </returns>
        public override bool SetProviderConnectionCoreObject(ICoreObject providerConnectionCoreObject, IXPathNavigable providerConnectionXmlNode)
        {
            if (providerConnectionCoreObject == null) { throw new ArgumentNullException("providerConnectionCoreObject"); }
            if (providerConnectionXmlNode == null) { throw new ArgumentNullException("providerConnectionXmlNode"); }
            // Here the attribute sets are fetched before the try, so a failure while fetching them
            // is not wrapped in IdbcsException.
            IColumnName iColumnName = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) != null)
            {
                iColumnName = providerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) as IColumnName;
            }
            IDataType iDataType = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) != null)
            {
                iDataType = providerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) as IDataType;
            }
            IOPCConnection iOPCConnection = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IOPCConnection), false) != null)
            {
                iOPCConnection = providerConnectionCoreObject.GetAttributeSet(typeof(IOPCConnection), false) as IOPCConnection;
            }

            IArrayType iArrayType = null;
            if (providerConnectionCoreObject.GetAttributeSet(typeof(IArrayType), false) != null)
            {
                iArrayType = providerConnectionCoreObject.GetAttributeSet(typeof(IArrayType), false) as IArrayType;
            }
  
            try
            {
                // All four attribute sets must exist; otherwise the node is not parsed and false
                // is returned.
                if (iColumnName != null && iDataType != null && iArrayType != null && iOPCConnection != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(((XmlNode)providerConnectionXmlNode).OuterXml);

                    // The fragment is classified by the descriptor element it contains. The SQL
                    // descriptor is checked first, so a fragment with both is treated as SQL. With
                    // neither, nothing is written but true is still returned.
                    if (xmlDoc.GetElementsByTagName("DataDescProviderSQL").Count > 0)
                    {
                        if (xmlDoc.GetElementsByTagName("DataColumn").Count > 0)
                        {
                            iColumnName.ColumnName = xmlDoc.GetElementsByTagName("DataColumn")[0].InnerText;
                        }
                        if (xmlDoc.GetElementsByTagName("DataType").Count > 0)
                        {
                            // The DataType text, parsed with
                            // CommonConstants.FormatProviderCultureInfo, is used directly as the
                            // index into DataTypeList.
                            iDataType.DataType = ServerConnectionManager.SingletonInstance.DataTypeList()[Convert.ToInt16(xmlDoc.GetElementsByTagName("DataType")[0].InnerText, CommonConstants.FormatProviderCultureInfo)];
                        }
                        // SQL entries mark the connection as non-OPC; the array flag is not
                        // touched on this path.
                        iOPCConnection.IsOPCConnection = false;
                    }
                    else if (xmlDoc.GetElementsByTagName("DataDescProviderDA").Count > 0)
                    {
                        // Without a DataType element, index 8 is used.
                        int dataType = 8;
                        if (xmlDoc.GetElementsByTagName("ItemID").Count > 0)
                        {
                            // For OPC entries the ItemID text, not a data column, is stored as the
                            // column name.
                            iColumnName.ColumnName = xmlDoc.GetElementsByTagName("ItemID")[0].InnerText;
                        }
                        if (xmlDoc.GetElementsByTagName("DataType").Count > 0)
                        {
                            dataType = Convert.ToInt16(xmlDoc.GetElementsByTagName("DataType")[0].InnerText, CultureInfo.CreateSpecificCulture("en-US"));
                        }

                        iOPCConnection.IsOPCConnection = true;

                        // A value above 8192 is taken as an array of the base type, so 8200
                        // becomes index 8 with ArrayType set to true. The test is strict, so
                        // exactly 8192 is looked up unchanged. ArrayType is never reset to false
                        // here.
                        if (dataType > m_ArrayDataTypeValue)
                        {
                            dataType -= m_ArrayDataTypeValue;
                            iArrayType.ArrayType = true;
                        }

                        // The adjusted number is the DataTypeList index.
                        iDataType.DataType = ServerConnectionManager.SingletonInstance.DataTypeList()[dataType];
                    }
                    return true;
                }
            }
            catch (Exception exc)
            {
                throw new IdbcsException("WinCC-UA Xml", exc); 
            }

            return false;
        }

        /// <summary>
        /// Settings the provider core object from the given XML node.
        /// </summary>
        /// <param name="consumerConnectionCoreObject">The provider settings' core object.</param>
        /// <param name="consumerConnectionXmlNode">The provider settings' XML node.</param>
        /// <returns>
        ///   <c>true</c> if the transformation was successful; otherwise <c>false</c>.
        /// </returns>
        public override bool SetConsumerConnectionCoreObject(ICoreObject consumerConnectionCoreObject, IXPathNavigable consumerConnectionXmlNode)
        {
            if (consumerConnectionCoreObject == null) { throw new ArgumentNullException("consumerConnectionCoreObject"); }
            if (consumerConnectionXmlNode == null) { throw new ArgumentNullException("consumerConnectionXmlNode"); }

            try
            {
                XmlDocument xmlDoc = null;
                // Unlike the provider connection override, the attribute lookups here run inside
                // the try, so failures while fetching them are wrapped as well.
                IColumnName iColumnName = null;
                if (consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) != null)
                {
                    iColumnName = consumerConnectionCoreObject.GetAttributeSet(typeof(IColumnName), false) as IColumnName;
                }
                IDataType iDataType = null;
                if (consumerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) != null)
                {
                    iDataType = consumerConnectionCoreObject.GetAttributeSet(typeof(IDataType), false) as IDataType;
                }
                IActiveConsumer iActiveConsumer = null;
                if (consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) != null)
                {
                    iActiveConsumer = consumerConnectionCoreObject.GetAttributeSet(typeof(IActiveConsumer), false) as IActiveConsumer;
                }
                IDeleteStatement iDeleteStatement = null;
                //get delete statement (in UI this object hosts the deletion related attribute)
                ICoreObject coParentConsumerConfig = CommonHelper.SingletonInstance.ConsumerConfigFromConsumerConnection(consumerConnectionCoreObject.GetParent());
                // The delete attribute is read from the consumer configuration resolved from this
                // connection's parent, not from the connection itself; if that lookup gives
                // nothing, the method returns false.
                if (coParentConsumerConfig != null && coParentConsumerConfig.GetAttributeSet(typeof(IDeleteStatement), false) != null)
                {
                    iDeleteStatement = coParentConsumerConfig.GetAttributeSet(typeof(IDeleteStatement), false) as IDeleteStatement;
                }

                // All four sets, including the delete set on the configuration, must exist before
                // the XML is parsed.
                if (iColumnName != null && iDataType != null && iActiveConsumer != null && iDeleteStatement != null)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(((XmlNode)consumerConnectionXmlNode).OuterXml);

                    // Column name and data type are stored first because the descriptor checks
                    // below compare against the column name and may trim it.
                    if (xmlDoc.GetElementsByTagName("DataColumn").Count > 0)
                    {
                        iColumnName.ColumnName = xmlDoc.GetElementsByTagName("DataColumn")[0].InnerText;
                    }
                    if (xmlDoc.GetElementsByTagName("DataType").Count > 0)
                    {
                        // This index is parsed with an en-US culture, unlike the provider SQL
                        // path, which uses CommonConstants.FormatProviderCultureInfo.
                        iDataType.DataType = ServerConnectionManager.SingletonInstance.DataTypeList()[Convert.ToInt16(xmlDoc.GetElementsByTagName("DataType")[0].InnerText, CultureInfo.CreateSpecificCulture("en-US"))];
                    }

                    if (xmlDoc.GetElementsByTagName("DataDescConsumerSQL").Count > 0)
                    {
                        XmlNode xmlNodeTmp = xmlDoc.GetElementsByTagName("DataDescConsumerSQL")[0];
                        // A WhereStatement attribute of exactly "-1" selects WHERE mode. It is
                        // tested before DeleteStatement, so it wins when both attributes are
                        // present.
                        if (xmlNodeTmp.Attributes["WhereStatement"] != null && xmlNodeTmp.Attributes["WhereStatement"].Value == Convert.ToString(-1, CultureInfo.CreateSpecificCulture("en-US")))
                        {
                            // In WHERE mode a trailing WhereCondition suffix is cut from the
                            // stored column name, so Level followed by that suffix becomes Level.
                            if (!String.IsNullOrEmpty(iColumnName.ColumnName) && iColumnName.ColumnName.EndsWith(WinccuaConstants.WhereCondition))
                            {
                                iColumnName.ColumnName = iColumnName.ColumnName.Remove(iColumnName.ColumnName.Length - WinccuaConstants.WhereCondition.Length, WinccuaConstants.WhereCondition.Length);
                            }
                            iActiveConsumer.ActiveConsumer = ActiveConsumerView.WhereStatementMode;
                            // Each call overwrites DeletePossible on that configuration object
                            // instead of combining it with earlier calls.
                            iDeleteStatement.DeletePossible = false;
                        }
                        else if (xmlNodeTmp.Attributes["DeleteStatement"] != null && xmlNodeTmp.Attributes["DeleteStatement"].Value == iColumnName.ColumnName)
                        {
                            // Delete mode applies when the DeleteStatement attribute equals the
                            // column name exactly, with case counted.
                            iActiveConsumer.ActiveConsumer = ActiveConsumerView.DeleteMode;
                            iDeleteStatement.DeletePossible = true;
                        }
                        else
                        {
                            // Any other descriptor, including one with neither attribute, clears
                            // the active view and disables deletion.
                            iActiveConsumer.ActiveConsumer = ActiveConsumerView.None;
                            iDeleteStatement.DeletePossible = false;
                        }
                    }
                    // Without a DataDescConsumerSQL element, the mode and deletion flag keep their
                    // previous values, but true is still returned.
                    return true;
                }
            }
            catch (Exception exc)
            { 
                throw new IdbcsException("WinCC-UA Xml", exc); 
            }

            return false;
        }

        /// <summary>
        /// Setting Core object of consumer config based on the passed xml node.
        /// </summary>
        /// <param name="consumerConfigCoreObject">configuration core object instance</param>
        /// <param name="consumerSettingsXmlNode">consumer settings xml node instance</param>
        /// <returns>
        ///   <c> true </c> if setting core object is set successfully; otherwise <c> false </c>.
        /// </returns>
        public override bool SetConsumerSettingsCoreObject(ICoreObject consumerConfigCoreObject, IXPathNavigable consumerSettingsXmlNode)
        {
            if (consumerConfigCoreObject == null) { throw new ArgumentNullException("consumerConfigCoreObject"); }
            if (consumerSettingsXmlNode == null) { throw new ArgumentNullException("consumerSettingsXmlNode"); }

            try
            {
                // The timestamp set is optional; only the other four sets decide whether parsing
                // happens at all.
                IColumnTimeStamp iColumnTimeStamp = null;
                if (consumerConfigCoreObject.GetAttributeSet(typeof(IColumnTimeStamp), false) != null)
                {
                    iColumnTimeStamp = consumerConfigCoreObject.GetAttributeSet(typeof(IColumnTimeStamp), false) as IColumnTimeStamp;
                }
                IErrorMessage iErrorMessage = null;
                if (consumerConfigCoreObject.GetAttributeSet(typeof(IErrorMessage), false) != null)
                {
                    iErrorMessage = consumerConfigCoreObject.GetAttributeSet(typeof(IErrorMessage), false) as IErrorMessage;
                }
                IDoInsert iDoInsert = null;
                if (consumerConfigCoreObject.GetAttributeSet(typeof(IDoInsert), false) != null)
                {
                    iDoInsert = consumerConfigCoreObject.GetAttributeSet(typeof(IDoInsert), false) as IDoInsert;
                }
                ISchemaName iSchemaName = null;
                if (consumerConfigCoreObject.GetAttributeSet(typeof(ISchemaName), false) != null)
                {
                    iSchemaName = consumerConfigCoreObject.GetAttributeSet(typeof(ISchemaName), false) as ISchemaName;
                }
                ITableName iTableName = null;
                if (consumerConfigCoreObject.GetAttributeSet(typeof(ITableName), false) != null)
                {
                    iTableName = consumerConfigCoreObject.GetAttributeSet(typeof(ITableName), false) as ITableName;
                }

                // Without the table, schema, error-message or insert set, false is returned from
                // inside the try.
                if (iTableName != null && iSchemaName != null && iErrorMessage != null && iDoInsert != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(((XmlNode)consumerSettingsXmlNode).OuterXml);

                    // The timestamp column is applied only when TimeStampActive reads exactly "1"
                    // and a TimeStampColumn element exists; otherwise the timestamp attributes
                    // keep their values, and Active is never set to false here.
                    if (xmlDoc.GetElementsByTagName("TimeStampActive").Count > 0 &&
                       xmlDoc.GetElementsByTagName("TimeStampActive")[0].InnerText ==
                       Convert.ToString(m_UserArchiveType, CultureInfo.CreateSpecificCulture("en-US")) &&
                       xmlDoc.GetElementsByTagName("TimeStampColumn").Count > 0)
                    {
                        if (iColumnTimeStamp != null)
                        {
                            iColumnTimeStamp.ColumnForTimeStamp = xmlDoc.GetElementsByTagName("TimeStampColumn")[0].InnerText;
                            iColumnTimeStamp.Active = true;
                        }
                    }


                    if (xmlDoc.GetElementsByTagName("MultiRowsHandling").Count > 0)
                    {
                        // Only the text "0" selects first-error-only handling; any other text,
                        // including an empty element, sends error messages to the table.
                        if (xmlDoc.GetElementsByTagName("MultiRowsHandling")[0].InnerText == Convert.ToString(0, CultureInfo.CreateSpecificCulture("en-US")))
                        {
                            iErrorMessage.ErrorMessageHandling = ErrorMessageOptions.FirstErrorOnly;
                        }
                        else
                        {
                            iErrorMessage.ErrorMessageHandling = ErrorMessageOptions.ErrorMessagesToTable;
                        }
                    }

                    if (xmlDoc.GetElementsByTagName("DoInserts").Count > 0)
                    {
                        // Only "1" enables inserts; every other value, such as "true" or an empty
                        // element, disables them.
                        if (xmlDoc.GetElementsByTagName("DoInserts")[0].InnerText == Convert.ToString(1, CultureInfo.CreateSpecificCulture("en-US")))
                        {
                            iDoInsert.DoInsert = true;
                        }
                        else
                        {
                            iDoInsert.DoInsert = false;
                        }
                    }

                    if (xmlDoc.GetElementsByTagName("Schema").Count > 0)
                    {
                        iSchemaName.Schema = xmlDoc.GetElementsByTagName("Schema")[0].InnerText;
                    }

                    // Table names get the same prefix stripping, ignoring case, as in the provider
                    // settings.
                    if (xmlDoc.GetElementsByTagName("TableName").Count > 0)
                    {
                        string tableName = xmlDoc.GetElementsByTagName("TableName")[0].InnerText;
                        if (!String.IsNullOrEmpty(tableName) &&
                            tableName.StartsWith(WinccuaConstants.WinCCUAUserArchivePrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            iTableName.Table = tableName.Remove(0, WinccuaConstants.WinCCUAUserArchivePrefix.Length);
                        }
                        else
                        {
                            iTableName.Table = tableName;
                        }
                    }


                    return true;
                }
                return false;
            }
            catch (Exception exc)
            {
                // Conversion and parse errors come back wrapped in IdbcsException, while the plain
                // false return above passes through unchanged.
                throw new IdbcsException("WinCC-UA Xml", exc);
            }
        }

        #endregion
    }
}
