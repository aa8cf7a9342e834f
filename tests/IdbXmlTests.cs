/*
 * Checks the XML export and import of the project objects through WinccuaGetXmls, WinccuaSetXmls
 * and IdbXml. The project built with true supplies the data. Projects built with false serve as
 * fresh targets that receive nodes through the setters, so values can be compared after a round
 * trip. The tests cover encryption of connection strings, decryption on import depending on the
 * project version, the array flag of OPC connections, the user archive table prefix, and the where
 * and delete modes of consumer connections. They also cover null results, false results and
 * IdbcsException for objects and nodes that do not fit.
 */
using System.Xml;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Common;
using WinCCUA.Example;
using Xunit;

namespace WinCCUA.Tests
{
    public class IdbXmlTests
    {
        private readonly SampleProject m_Project = new SampleProject(true);
        private readonly WinccuaGetXmls m_GetXmls = new WinccuaGetXmls();
        private readonly WinccuaSetXmls m_SetXmls = new WinccuaSetXmls();

        /// <summary>
        /// Parses an XML literal and returns its root element, the form the setters take.
        /// </summary>
        private static XmlNode Node(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void TheProviderIsExportedWithItsEncryptedConnectionString()
        {
            // The getters return object, hence the casts to XmlNode.
            XmlNode provider = (XmlNode)m_GetXmls.GetProviderXmlNode(m_Project.ProviderConfig);

            Assert.Equal("SITBPSQL.IDBProvider", provider.Attributes["ProgID"].Value);
            Assert.Equal("ConfigSQLUAP", provider.Attributes["Name"].Value);
            string encrypted = provider.SelectSingleNode("ConfigProviderSQLUA/ProviderSQLString").InnerText;
            // The exported text must differ from the plain string and still decrypt back to it
            // with the shared CommonHelper instance.
            Assert.NotEqual("Data Source=PLANT01\\WinCC;Integrated Security=True", encrypted);
            Assert.Equal("Data Source=PLANT01\\WinCC;Integrated Security=True", CommonHelper.SingletonInstance.DecryptString(encrypted));
            Assert.Equal("1", provider.SelectSingleNode("AdditionalConfigData/UserArchive").InnerText);
        }

        [Fact]
        public void AnImportIntoAFreshProjectExportsTheSameXml()
        {
            // Exporting, importing and exporting again must give identical text, so the round trip
            // loses or alters nothing. The asserts below then spot-check values on the imported
            // project.
            string export = IdbXml.Export(m_Project);

            SampleProject imported = IdbXml.Import(export);

            Assert.Equal(export, IdbXml.Export(imported));
            IDatabaseProviderConsumerData consumer = SampleProject.Get<IDatabaseProviderConsumerData>(imported.ConsumerConfig);
            // The imported consumer holds the full password, not the mask, so the export carried a
            // password that decrypts back to the real one.
            Assert.Equal("Data Source=PLANT02\\WinCC;Integrated Security=False;User ID=idb;Password=idb-secret", consumer.ConnectionStr);
            Assert.Equal(DatabaseOptions.WinCCUAConn, consumer.DatabaseEnum);
            Assert.False(consumer.WindowsAuthentication);
            Assert.Equal("Orders", SampleProject.Get<ITableName>(imported.Settings).Table);
            Assert.Equal("TransferTrigger", SampleProject.Get<ITriggerSettingsData>(imported.Settings).TriggerItem);
            Assert.Equal("Quantity > 0", SampleProject.Get<IWhereStatement>(imported.Settings).Statement);
            Assert.Equal(ErrorMessageOptions.ErrorMessagesToTable, SampleProject.Get<IErrorMessage>(imported.ConsumerConfig).ErrorMessageHandling);
            Assert.True(SampleProject.Get<IColumnTimeStamp>(imported.ConsumerConfig).Active);
        }

        [Fact]
        public void AnOpcArrayIsExportedWithTheArrayBitAndReadBack()
        {
            XmlNode export = (XmlNode)m_GetXmls.GetProviderConnectionXmlNode(m_Project.OpcConnection);
            SampleProject fresh = new SampleProject(false);

            Assert.Equal("DataDescProviderDA", export.Name);
            // The expected DataType is 0x2000 + 5, which is "8197". Reading the node back sets
            // ArrayType and the data type "8-byte real (VT_R8)".
            Assert.Equal((0x2000 + 5).ToString(), export["DataType"].InnerText);
            Assert.True(m_SetXmls.SetProviderConnectionCoreObject(fresh.OpcConnection, export));
            Assert.True(SampleProject.Get<IArrayType>(fresh.OpcConnection).ArrayType);
            Assert.True(SampleProject.Get<IOPCConnection>(fresh.OpcConnection).IsOPCConnection);
            Assert.Equal("8-byte real (VT_R8)", SampleProject.Get<IDataType>(fresh.OpcConnection).DataType);
            Assert.Equal("Line1.Setpoints", SampleProject.Get<IColumnName>(fresh.OpcConnection).ColumnName);
        }

        [Fact]
        public void TheUserArchivePrefixIsWrittenOnceAndStripped()
        {
            // The table name already carries the "UA#" prefix. The export keeps it once rather
            // than adding a second one, and the import strips it to leave "Orders".
            SampleProject.Get<ITableName>(m_Project.Settings).Table = "UA#Orders";
            SampleProject fresh = new SampleProject(false);

            XmlNode export = (XmlNode)m_GetXmls.GetProviderSettingsXmlNode(m_Project.Settings);
            m_SetXmls.SetProviderSettingsCoreObject(fresh.Settings, export);

            Assert.Equal("UA#Orders", export["TableName"].InnerText);
            Assert.Equal("Orders", SampleProject.Get<ITableName>(fresh.Settings).Table);
        }

        /// <summary>
        /// At "V7.5" the node holds an encrypted string that is decrypted on import; at "V7.4" the
        /// node text is used as it is. In both cases the stored string is plain text and
        /// WindowsAuthentication comes out true.
        /// </summary>
        [Theory]
        [InlineData("V7.5", true)]
        [InlineData("V7.4", false)]
        public void TheProjectVersionDecidesWhetherTheConnectionStringIsDecrypted(string version, bool encrypted)
        {
            SampleProject fresh = new SampleProject(false);
            SampleProject.Get<ICoreAttributes>(fresh.Project).Version = version;
            string connectionString = "Data Source=PLANT05\\WinCC;Integrated Security=True";
            string stored = encrypted ? CommonHelper.SingletonInstance.EncryptString(connectionString) : connectionString;

            Assert.True(m_SetXmls.SetProviderCoreObject(fresh.ProviderConfig,
                Node("<Provider><ConfigProviderSQLUA><ProviderSQLString>" + stored + "</ProviderSQLString></ConfigProviderSQLUA></Provider>")));

            Assert.Equal(connectionString, SampleProject.Get<IDatabaseProviderConsumerData>(fresh.ProviderConfig).ConnectionStr);
            Assert.True(SampleProject.Get<IDatabaseProviderConsumerData>(fresh.ProviderConfig).WindowsAuthentication);
        }

        [Fact]
        public void TheConsumerWhereAndDeleteConnectionsComeBackWithTheirModes()
        {
            SampleProject fresh = new SampleProject(false);

            // The where connection is imported first, and on its own it leaves DeletePossible
            // false. Only importing the delete connection sets DeletePossible on the consumer
            // configuration.
            m_SetXmls.SetConsumerConnectionCoreObject(fresh.WhereConnection, (XmlNode)m_GetXmls.GetConsumerConnectionXmlNode(m_Project.WhereConnection));
            Assert.Equal("OrderID", SampleProject.Get<IColumnName>(fresh.WhereConnection).ColumnName);
            Assert.Equal(ActiveConsumerView.WhereStatementMode, SampleProject.Get<IActiveConsumer>(fresh.WhereConnection).ActiveConsumer);
            Assert.False(SampleProject.Get<IDeleteStatement>(fresh.ConsumerConfig).DeletePossible);

            m_SetXmls.SetConsumerConnectionCoreObject(fresh.DeleteConnection, (XmlNode)m_GetXmls.GetConsumerConnectionXmlNode(m_Project.DeleteConnection));
            Assert.Equal(ActiveConsumerView.DeleteMode, SampleProject.Get<IActiveConsumer>(fresh.DeleteConnection).ActiveConsumer);
            Assert.True(SampleProject.Get<IDeleteStatement>(fresh.ConsumerConfig).DeletePossible);
        }

        [Fact]
        public void ObjectsWithoutTheAttributeSetsGiveNothingAndMalformedNodesRaise()
        {
            // Each getter returns null for an object of the wrong kind, such as a mapping
            // connection passed to the provider connection getter.
            Assert.Null(m_GetXmls.GetProviderConnectionXmlNode(m_Project.MappingConnection));
            Assert.Null(m_GetXmls.GetConsumerConnectionXmlNode(m_Project.SqlConnection));
            Assert.Null(m_GetXmls.GetConsumerSettingsXmlNode(m_Project.ProviderConfig));
            Assert.Null(WhereStatement.WriteWhereStatementXmlNode(m_Project.SqlConnection, "Orders"));
            // Given a provider configuration, the provider settings getter still returns a node,
            // with an empty TableName.
            Assert.Equal(string.Empty, ((XmlNode)m_GetXmls.GetProviderSettingsXmlNode(m_Project.ProviderConfig)).SelectSingleNode("TableName").InnerText);
            // An empty settings element makes the setter return false rather than throw.
            Assert.False(m_SetXmls.SetConsumerSettingsCoreObject(m_Project.Settings, Node("<GroupSQLConsumerSetting/>")));

            // A DataType that is not a number, and a connection string that cannot be decrypted,
            // both raise IdbcsException instead of returning false.
            Assert.Throws<IdbcsException>(() => m_SetXmls.SetProviderConnectionCoreObject(m_Project.SqlConnection,
                Node("<DataDescProviderSQL><DataColumn>A</DataColumn><DataType>not a number</DataType></DataDescProviderSQL>")));
            Assert.Throws<IdbcsException>(() => m_SetXmls.SetProviderCoreObject(m_Project.ProviderConfig,
                Node("<Provider><ProviderSQLString>not encrypted</ProviderSQLString></Provider>")));
        }
    }
}
