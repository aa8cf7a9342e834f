/*
 * Builds an in-memory object tree: a root project, a configuration, and under it provider and
 * consumer configurations, settings holding five connections, and a connection list. Each node's
 * constructor call names the attribute-set types it carries, and Get<T> reaches those sets to read
 * or write values. Config, settings and connection nodes are registered with a command target
 * through Add, which CommandTargetOf later looks up. Order matters: Settings must exist before the
 * connections that are its children, and the consumer connections before the list entries that
 * refer to them. Values are filled only on request, so an empty project has the same structure.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrameServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.CommandTargets;

namespace WinCCUA.Example
{
    /// <summary>
    /// The sample project: a WinCC UA configuration with its provider and consumer configuration,
    /// settings with two provider and three consumer connections, joined in the connection list.
    /// </summary>
    public class SampleProject
    {
        /// <summary>The version of the sample project: one that stores connection strings encrypted.</summary>
        public const string ProjectVersion = "V7.5";

        /// <summary>
        /// Only nodes passed through Add have an entry, so the project, configuration, connection
        /// list and its entry nodes get null from CommandTargetOf.
        /// </summary>
        private readonly Dictionary<ICoreObject, CommandTargetBase> m_CommandTargets = new Dictionary<ICoreObject, CommandTargetBase>();

        /// <summary>
        /// Builds the project; with values, as the sample, else empty, to be filled by an import.
        /// </summary>
        public SampleProject(bool withValues)
        {
            // A null parent makes this node the root, and every later node hangs below it through
            // its parent argument.
            Project = new CoreObject(null, "WinCC UA sample project");
            ((ICoreAttributes)Project.GetAttributeSet(typeof(ICoreAttributes), false)).Version = ProjectVersion;
            Configuration = new CoreObject(Project, "WinCC UA configuration");
            // The attribute-set types listed in each constructor are the ones SetValues and
            // Configure later reach through Get on that node.
            ProviderConfig = Add(new CoreObject(Configuration, "Provider", typeof(IDatabaseProviderConsumerData), typeof(IServerCredentialsExt), typeof(IDatabaseAttributesExt)),
                new WinccuaProviderConfigCommandTarget());
            ConsumerConfig = Add(new CoreObject(Configuration, "Consumer", typeof(IDatabaseProviderConsumerData), typeof(IServerCredentialsExt), typeof(IDatabaseAttributesExt),
                typeof(ITableName), typeof(ISchemaName), typeof(IErrorMessage), typeof(IDoInsert), typeof(IColumnTimeStamp), typeof(IDeleteStatement)),
                new WinccuaConsumerConfigCommandTarget());
            Settings = Add(new CoreObject(Configuration, "Settings", typeof(ISettingsData), typeof(ITableName), typeof(ISchemaName), typeof(IMultiRowHandling),
                typeof(IOPCServerData), typeof(ITriggerSettingsData), typeof(IWhereStatement)), new WinccuaSettingsCommandTarget());
            // Two provider and three consumer connections are created here, all as children of
            // Settings.
            SqlConnection = ProviderConnection("Quantity");
            OpcConnection = ProviderConnection("Line1.Setpoints");
            MappingConnection = ConsumerConnection("Amount");
            WhereConnection = ConsumerConnection("OrderID (Where)");
            DeleteConnection = ConsumerConnection("660 (Delete)");
            // The connection list is a child of the configuration and is also linked to it under
            // the fixed link name on the next line.
            ConnectionList = new CoreObject(Configuration, "Connections");
            Configuration.AddLink("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", ConnectionList);
            // Only the three consumer connections get list entries; the two provider connections
            // have none.
            AddConnection(MappingConnection);
            AddConnection(WhereConnection);
            AddConnection(DeleteConnection);
            // Without values, every attribute keeps its default while the structure stays
            // identical.
            if (withValues)
            {
                SetValues();
            }
        }

        #region Objects

        /// <summary>The project.</summary>
        public CoreObject Project { get; private set; }

        /// <summary>The configuration.</summary>
        public CoreObject Configuration { get; private set; }

        /// <summary>The provider configuration.</summary>
        public CoreObject ProviderConfig { get; private set; }

        /// <summary>The consumer configuration.</summary>
        public CoreObject ConsumerConfig { get; private set; }

        /// <summary>The settings.</summary>
        public CoreObject Settings { get; private set; }

        /// <summary>The provider connection that reads a column.</summary>
        public CoreObject SqlConnection { get; private set; }

        /// <summary>The provider connection that reads an OPC item.</summary>
        public CoreObject OpcConnection { get; private set; }

        /// <summary>The consumer connection that maps a column.</summary>
        public CoreObject MappingConnection { get; private set; }

        /// <summary>The consumer connection of the WHERE condition.</summary>
        public CoreObject WhereConnection { get; private set; }

        /// <summary>The consumer connection of the delete value.</summary>
        public CoreObject DeleteConnection { get; private set; }

        /// <summary>The connection list.</summary>
        public CoreObject ConnectionList { get; private set; }

        #endregion

        /// <summary>
        /// Returns the command target of a node, or null where it has none.
        /// </summary>
        public CommandTargetBase CommandTargetOf(ICoreObject node)
        {
            CommandTargetBase target;
            // A node that was never registered yields null rather than an exception.
            return m_CommandTargets.TryGetValue(node, out target) ? target : null;
        }

        /// <summary>
        /// Returns the attribute set T of a node.
        /// </summary>
        public static T Get<T>(ICoreObject node) where T : class
        {
            // The as cast returns null instead of throwing when the attribute set returned is not
            // a T.
            return node.GetAttributeSet(typeof(T), false) as T;
        }

        private CoreObject Add(CoreObject node, CommandTargetBase target)
        {
            // The indexer overwrites an existing entry, so registering a node twice keeps the
            // later target.
            m_CommandTargets[node] = target;
            return node;
        }

        private CoreObject ProviderConnection(string name)
        {
            // Provider connections carry the OPC and array sets, and consumer connections carry
            // the active-consumer set instead; both carry column name and data type, which Map
            // relies on.
            return Add(new CoreObject(Settings, name, typeof(IColumnName), typeof(IDataType), typeof(IOPCConnection), typeof(IArrayType)),
                new WinccuaProviderConnnectionCommandTarget());
        }

        private CoreObject ConsumerConnection(string name)
        {
            return Add(new CoreObject(Settings, name, typeof(IColumnName), typeof(IDataType), typeof(IActiveConsumer)),
                new WinccuaConsumerConnnectionCommandTarget());
        }

        private void AddConnection(ICoreObject consumer)
        {
            // Each entry node is created under the connection list, and its connection data then
            // points to the given consumer connection.
            IConnectionData connection = Get<IConnectionData>(new CoreObject(ConnectionList, "Connection", typeof(IConnectionData)));
            connection.ConsumerConnectionType = consumer;
        }

        private void SetValues()
        {
            // The two configurations differ in authentication: the provider's string asks for
            // integrated security and the consumer's for a user and password.
            Configure(ProviderConfig, "PLANT01\\WinCC", "Data Source=PLANT01\\WinCC;Integrated Security=True");
            Configure(ConsumerConfig, "PLANT02\\WinCC", "Data Source=PLANT02\\WinCC;Integrated Security=False;User ID=idb;Password=idb-secret");
            Get<ITableName>(ConsumerConfig).Table = "Recipes";
            Get<ISchemaName>(ConsumerConfig).Schema = "dbo";
            Get<IErrorMessage>(ConsumerConfig).ErrorMessageHandling = ErrorMessageOptions.ErrorMessagesToTable;
            Get<IDoInsert>(ConsumerConfig).DoInsert = true;
            Get<IColumnTimeStamp>(ConsumerConfig).ColumnForTimeStamp = "TimeStamp";
            // The timestamp column name is set and also switched active, so both values are needed
            // for it to take part.
            Get<IColumnTimeStamp>(ConsumerConfig).Active = true;
            Get<IDeleteStatement>(ConsumerConfig).DeletePossible = true;

            Get<ITableName>(Settings).Table = "Orders";
            Get<ISchemaName>(Settings).Schema = "dbo";
            // The settings read from the Orders table, keep all result rows and name the OPC
            // server and the trigger item.
            Get<IMultiRowHandling>(Settings).ResultOption = ResultOptions.AllRows;
            Get<IOPCServerData>(Settings).OPCServerName = "OPC.SimaticHMI.HmiRTm";
            Get<ITriggerSettingsData>(Settings).TriggerItem = "TransferTrigger";
            Get<IWhereStatement>(Settings).Statement = "Quantity > 0";

            Map(SqlConnection, "Quantity", "4-byte signed integer (VT_I4)");
            Map(OpcConnection, "Line1.Setpoints", "8-byte real (VT_R8)");
            // Only the OPC connection is flagged as an OPC connection and as an array; the SQL
            // connection keeps the defaults for both.
            Get<IOPCConnection>(OpcConnection).IsOPCConnection = true;
            Get<IArrayType>(OpcConnection).ArrayType = true;
            Map(MappingConnection, "Amount", "4-byte signed integer (VT_I4)");
            // Each consumer connection gets a different role: a mapped column, a WHERE data point
            // and a delete value.
            Get<IActiveConsumer>(MappingConnection).ActiveConsumer = ActiveConsumerView.WinCCUAConsumer;
            Map(WhereConnection, "OrderID", "OLE/Binary Automation string (VT_BSTR)");
            Get<IActiveConsumer>(WhereConnection).ActiveConsumer = ActiveConsumerView.DataPoint;
            Map(DeleteConnection, "660", "OLE/Binary Automation string (VT_BSTR)");
            Get<IActiveConsumer>(DeleteConnection).ActiveConsumer = ActiveConsumerView.Delete;
        }

        private static void Configure(ICoreObject config, string serverName, string connectionString)
        {
            Get<IDatabaseProviderConsumerData>(config).DatabaseEnum = DatabaseOptions.WinCCUserArchive;
            Get<IDatabaseProviderConsumerData>(config).ConnectionStr = connectionString;
            // Windows authentication is derived from the string by a case-sensitive ordinal
            // Contains: the provider's "Integrated Security=True" gives true, and the consumer's
            // "Integrated Security=False" gives false.
            Get<IDatabaseProviderConsumerData>(config).WindowsAuthentication = connectionString.Contains("Integrated Security=True");
            // The server name is passed separately from the connection string; in both samples it
            // matches the Data Source part.
            Get<IServerCredentialsExt>(config).ServerName = serverName;
        }

        private static void Map(ICoreObject connection, string columnName, string dataType)
        {
            Get<IColumnName>(connection).ColumnName = columnName;
            Get<IDataType>(connection).DataType = dataType;
        }
    }
}
