using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Siemens.Automation.CommonServices;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities
{
    /// <summary>
    /// Helpers for commands.
    /// </summary>
    public static class CommandHelper
    {
        /// <summary>
        /// Returns the command's one object as T, or null where the command has none, several or another kind.
        /// </summary>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <param name="command">The command</param>
        /// <returns>The command object, or null</returns>
        public static T GetSingleCommandObject<T>(ICommand command) where T : class
        {
            return command.CommandObjects.Count == 1 ? command.CommandObjects[0] as T : null;
        }
    }

    /// <summary>
    /// Property keys used by several views.
    /// </summary>
    public static class NamingConstants
    {
        /// <summary>Key of IOPCConnection.IsOPCConnection.</summary>
        public const string IOPCConnectionIsOPCConnection = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IOPCConnection.IsOPCConnection";

        /// <summary>Key of ISettingsData.ConnectionInEdit.</summary>
        public const string ISettingsDataConnectionInEdit = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit";

        /// <summary>Key of IDataType.DataType.</summary>
        public const string IDataTypeDataType = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IDataType.DataType";

        /// <summary>Key of IColumnName.ColumnName.</summary>
        public const string IColumnNameColumnName = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IColumnName.ColumnName";

        /// <summary>Key of ITableName.Table.</summary>
        public const string ITableNameTable = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ITableName.Table";
    }

    /// <summary>
    /// Connection strings, table columns and the VARIANT data types of the SQL Server databases.
    /// </summary>
    public class ServerConnectionManager
    {
        #region Constants

        /// <summary>
        /// Seconds to wait for a server before a column look-up fails.
        /// </summary>
        private const int ConnectTimeoutSeconds = 3;

        /// <summary>
        /// VARIANT type code of a string, taken for a name that is not in the list.
        /// </summary>
        private const int BstrTypeCode = 8;

        /// <summary>
        /// Prefix of the tables of WinCC user archives.
        /// </summary>
        private const string UserArchivePrefix = "UA#";

        #endregion

        #region Fields

        private static readonly ServerConnectionManager m_SingletonInstance = new ServerConnectionManager();

        /// <summary>
        /// VARIANT type codes and their names.
        /// </summary>
        private static readonly Dictionary<int, string> m_DataTypes = new Dictionary<int, string>
        {
            { 2, "2-byte signed integer (VT_I2)" },
            { 3, "4-byte signed integer (VT_I4)" },
            { 4, "4-byte real (VT_R4)" },
            { 5, "8-byte real (VT_R8)" },
            { 6, "Currency (VT_CY)" },
            { 7, "Date (VT_DATE)" },
            { 8, "OLE/Binary Automation string (VT_BSTR)" },
            { 11, "Boolean (VT_BOOL)" },
            { 16, "1-byte signed integer (VT_I1)" },
            { 17, "1-byte unsigned integer (VT_UI1)" },
            { 18, "2-byte unsigned integer (VT_UI2)" },
            { 19, "4-byte unsigned integer (VT_UI4)" },
            { 20, "8-byte signed integer (VT_I8)" },
            { 21, "8-byte unsigned integer (VT_UI8)" }
        };

        #endregion

        #region Constructor

        /// <summary>
        /// Private constructor: use SingletonInstance.
        /// </summary>
        private ServerConnectionManager()
        {
        }

        #endregion

        #region Public Members

        /// <summary>
        /// The one instance.
        /// </summary>
        public static ServerConnectionManager SingletonInstance
        {
            get { return m_SingletonInstance; }
        }

        /// <summary>
        /// Returns the connection string to use: the given one where it is there, else a SQL Server
        /// connection string with Windows authentication for a chosen database.
        /// </summary>
        /// <param name="database">The database</param>
        /// <param name="connectionString">The current connection string</param>
        /// <returns>The connection string</returns>
        public string SetConnectionString(DatabaseOptions database, string connectionString)
        {
            if (!string.IsNullOrEmpty(connectionString) || database == DatabaseOptions.None)
            {
                return connectionString ?? string.Empty;
            }
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.IntegratedSecurity = true;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Parses a connection string into its fields.
        /// </summary>
        /// <param name="connectionString">The connection string</param>
        /// <returns>Its fields, or null where it is not a valid connection string</returns>
        public SqlConnectionStringBuilder SetFieldsOfConnectionString(string connectionString)
        {
            try
            {
                return new SqlConnectionStringBuilder(connectionString ?? string.Empty);
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the columns of a table from the database.
        /// </summary>
        /// <param name="database">The database</param>
        /// <param name="connectionString">The connection string</param>
        /// <param name="tableName">The table</param>
        /// <param name="isUserArchive">Whether the table is a WinCC user archive, named with the UA# prefix</param>
        /// <returns>An empty table with the table's columns</returns>
        /// <exception cref="IdbcsException">On every failure</exception>
        public DataTable ColumnsList(DatabaseOptions database, string connectionString, string tableName, bool isUserArchive)
        {
            try
            {
                if (database == DatabaseOptions.None || string.IsNullOrEmpty(tableName))
                {
                    throw new IdbcsException("No database or no table is chosen.");
                }
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
                builder.ConnectTimeout = ConnectTimeoutSeconds;
                string table = isUserArchive && !tableName.StartsWith(UserArchivePrefix, StringComparison.OrdinalIgnoreCase)
                    ? UserArchivePrefix + tableName : tableName;
                using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM [" + table.Replace("]", "]]") + "]", connection))
                {
                    DataTable columns = new DataTable();
                    columns.Locale = CommonConstants.FormatProviderCultureInfo;
                    adapter.FillSchema(columns, SchemaType.Source);
                    return columns;
                }
            }
            catch (IdbcsException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new IdbcsException("The columns of table '" + tableName + "' cannot be read.", e);
            }
        }

        /// <summary>
        /// Returns the VARIANT type code of a data type name; a name that is not in the list counts as a string.
        /// </summary>
        /// <param name="dataTypeName">The name</param>
        /// <returns>The type code</returns>
        public int DataTypeInteger(string dataTypeName)
        {
            return m_DataTypes.Where(dataType => dataType.Value == dataTypeName).Select(dataType => dataType.Key).DefaultIfEmpty(BstrTypeCode).First();
        }

        /// <summary>
        /// Returns the VARIANT type codes with their names.
        /// </summary>
        /// <returns>Names by type code</returns>
        public IDictionary<int, string> DataTypeList()
        {
            return m_DataTypes;
        }

        #endregion
    }
}
