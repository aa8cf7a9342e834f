using Siemens.Automation.ObjectFrame;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData
{
    #region Enumerations

    /// <summary>
    /// The database a provider or consumer configuration works on.
    /// </summary>
    public enum DatabaseOptions
    {
        /// <summary>No database chosen yet.</summary>
        None = 0,
        /// <summary>Microsoft SQL Server.</summary>
        MSSQL = 1,
        /// <summary>Microsoft SQL Server, as the consumer names it.</summary>
        SqlServer = MSSQL,
        /// <summary>A WinCC user archive.</summary>
        WinCCUserArchive = 2,
        /// <summary>A WinCC user archive connection, as the import names it.</summary>
        WinCCUAConn = WinCCUserArchive
    }

    /// <summary>
    /// The view of a consumer connection that is in use.
    /// </summary>
    public enum ActiveConsumerView
    {
        /// <summary>No view in use.</summary>
        None = 0,
        /// <summary>Column mapping of the WinCC UA consumer.</summary>
        WinCCUAConsumer = 1,
        /// <summary>Column mapping (database selection).</summary>
        Dbsel = WinCCUAConsumer,
        /// <summary>WHERE column (data point).</summary>
        DataPoint = 2,
        /// <summary>WHERE column.</summary>
        Where = DataPoint,
        /// <summary>WHERE column, as the import names it.</summary>
        WhereStatementMode = DataPoint,
        /// <summary>Delete settings.</summary>
        Delete = 3,
        /// <summary>Delete settings, as the import names it.</summary>
        DeleteMode = Delete,
        /// <summary>Delete settings (data selection).</summary>
        Datasel = Delete,
        /// <summary>Delete settings (the "Delete possible" check).</summary>
        CheckBox = Delete
    }

    /// <summary>
    /// How the consumer reports errors.
    /// </summary>
    public enum ErrorMessageOptions
    {
        /// <summary>Only the first error.</summary>
        FirstErrorOnly = 0,
        /// <summary>Every error message into the table.</summary>
        ErrorMessagesToTable = 1,
        /// <summary>The exported value 1.</summary>
        FixedTo1 = ErrorMessagesToTable
    }

    /// <summary>
    /// How the provider handles a query that returns several rows.
    /// </summary>
    public enum ResultOptions
    {
        /// <summary>Only the first row is transferred.</summary>
        FirstRowOnly = 0,
        /// <summary>Every row is transferred.</summary>
        AllRows = 1
    }

    #endregion

    #region Attribute sets

    /// <summary>Database and connection string of a provider or consumer configuration.</summary>
    public interface IDatabaseProviderConsumerData
    {
        /// <summary>The database.</summary>
        DatabaseOptions DatabaseEnum { get; set; }

        /// <summary>The connection string.</summary>
        string ConnectionStr { get; set; }

        /// <summary>Whether Windows authentication is used.</summary>
        bool WindowsAuthentication { get; set; }
    }

    /// <summary>Settings of a group of connections.</summary>
    public interface ISettingsData
    {
        /// <summary>Property key of the connection in edit.</summary>
        const string CONNECTION_IN_EDIT = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit";

        /// <summary>The connection picked in the connection table.</summary>
        string ConnectionInEdit { get; set; }
    }

    /// <summary>A table name.</summary>
    public interface ITableName
    {
        /// <summary>The table.</summary>
        string Table { get; set; }
    }

    /// <summary>A schema name.</summary>
    public interface ISchemaName
    {
        /// <summary>The schema.</summary>
        string Schema { get; set; }
    }

    /// <summary>Multi-row handling of the provider.</summary>
    public interface IMultiRowHandling
    {
        /// <summary>How several rows are handled.</summary>
        ResultOptions ResultOption { get; set; }
    }

    /// <summary>The OPC server of the trigger.</summary>
    public interface IOPCServerData
    {
        /// <summary>The OPC server's name.</summary>
        string OPCServerName { get; set; }
    }

    /// <summary>The trigger of the transfer.</summary>
    public interface ITriggerSettingsData
    {
        /// <summary>The item whose change triggers the transfer.</summary>
        string TriggerItem { get; set; }
    }

    /// <summary>The WHERE statement of the provider's query.</summary>
    public interface IWhereStatement
    {
        /// <summary>The statement.</summary>
        string Statement { get; set; }
    }

    /// <summary>A column name.</summary>
    public interface IColumnName
    {
        /// <summary>Property key of the column name.</summary>
        const string COLUMN_NAME = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName";

        /// <summary>The column name, or the item ID of an OPC connection.</summary>
        string ColumnName { get; set; }
    }

    /// <summary>A data type.</summary>
    public interface IDataType
    {
        /// <summary>Property key of the data type.</summary>
        const string DATATYPE = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType";

        /// <summary>The name of the data type.</summary>
        string DataType { get; set; }
    }

    /// <summary>Whether a provider connection reads an OPC item.</summary>
    public interface IOPCConnection
    {
        /// <summary>True for an OPC item, false for a column.</summary>
        bool IsOPCConnection { get; set; }
    }

    /// <summary>Whether an OPC item is an array.</summary>
    public interface IArrayType
    {
        /// <summary>True for an array.</summary>
        bool ArrayType { get; set; }
    }

    /// <summary>The view of a consumer connection that is in use.</summary>
    public interface IActiveConsumer
    {
        /// <summary>The view in use.</summary>
        ActiveConsumerView ActiveConsumer { get; set; }
    }

    /// <summary>A connection of the connection list.</summary>
    public interface IConnectionData
    {
        /// <summary>The consumer connection it joins.</summary>
        ICoreObject ConsumerConnectionType { get; set; }
    }

    /// <summary>Delete settings of the consumer.</summary>
    public interface IDeleteStatement
    {
        /// <summary>Property key of the delete option.</summary>
        const string DELETE_POSSIBLE = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDeleteStatement.DeletePossible";

        /// <summary>Whether records may be deleted.</summary>
        bool DeletePossible { get; set; }
    }

    /// <summary>Error-message handling of the consumer.</summary>
    public interface IErrorMessage
    {
        /// <summary>How errors are reported.</summary>
        ErrorMessageOptions ErrorMessageHandling { get; set; }
    }

    /// <summary>Whether the consumer inserts rows.</summary>
    public interface IDoInsert
    {
        /// <summary>True to insert.</summary>
        bool DoInsert { get; set; }
    }

    /// <summary>The time-stamp column of the consumer.</summary>
    public interface IColumnTimeStamp
    {
        /// <summary>The column for the time stamp.</summary>
        string ColumnForTimeStamp { get; set; }

        /// <summary>Whether the time stamp is written.</summary>
        bool Active { get; set; }
    }

    #endregion
}

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls
{
    /// <summary>Server credentials of a configuration.</summary>
    public interface IServerCredentialsExt
    {
        /// <summary>The server name.</summary>
        string ServerName { get; set; }
    }

    /// <summary>Database attributes of a configuration.</summary>
    public interface IDatabaseAttributesExt
    {
        /// <summary>The connection string as shown, with the password hidden.</summary>
        string HiddenPwdConnectionString { get; set; }
    }
}
