using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ViewLogic;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Edits the WHERE statement of the provider's query beside the fields of the provider table,
    /// and writes and reads it as the "SQLGroup" node of the IDB XML.
    /// </summary>
    public class WhereStatement : Siemens.Automation.UI.Controls.UserControl
    {
        #region Constants

        private const string StatementKey = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IWhereStatement.Statement";
        private const string SqlGroupElement = "SQLGroup";
        private const string StatementElement = "WhereStatement";

        #endregion

        #region Fields

        private readonly ViewAdapter m_ViewAdapter = new ViewAdapter();
        private DataGridView FieldsGridView;
        private Siemens.Automation.UI.Controls.TextBox StatementTextBox;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <param name="workingContext">The working context</param>
        /// <param name="settingsCoreObject">The settings that hold the statement</param>
        /// <param name="fields">The fields of the provider table (Fieldname, DB-Datatype)</param>
        public WhereStatement(IWorkingContext workingContext, ICoreObject settingsCoreObject, DataTable fields)
        {
            InitializeComponent();
            FieldsGridView.DataSource = fields;
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(settingsCoreObject);
            if (container != null)
            {
                m_ViewAdapter.CreateFacades(this, container);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the WHERE statement of the settings as the "SQLGroup" node.
        /// </summary>
        /// <param name="settingsCoreObject">The settings</param>
        /// <param name="tableName">The provider table the statement applies to</param>
        /// <returns>The node, or null where the settings hold no statement</returns>
        public static IXPathNavigable WriteWhereStatementXmlNode(ICoreObject settingsCoreObject, string tableName)
        {
            IWhereStatement where = settingsCoreObject == null ? null : settingsCoreObject.GetAttributeSet(typeof(IWhereStatement), false) as IWhereStatement;
            if (where == null)
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            XmlElement group = doc.CreateElement(SqlGroupElement);
            group.SetAttribute("TableName", tableName);
            XmlElement statement = doc.CreateElement(StatementElement);
            statement.InnerText = where.Statement ?? string.Empty;
            group.AppendChild(statement);
            doc.AppendChild(group);
            return doc.DocumentElement;
        }

        /// <summary>
        /// Reads the WHERE statement from the "SQLGroup" node into the settings.
        /// </summary>
        /// <param name="settingsCoreObject">The settings</param>
        /// <param name="sqlGroupNode">The node</param>
        /// <returns>true where the statement was read</returns>
        public static bool SetWhereStatementCoreObject(ICoreObject settingsCoreObject, XmlNode sqlGroupNode)
        {
            IWhereStatement where = settingsCoreObject == null ? null : settingsCoreObject.GetAttributeSet(typeof(IWhereStatement), false) as IWhereStatement;
            if (where == null || sqlGroupNode == null)
            {
                return false;
            }
            XmlNode statement = sqlGroupNode.SelectSingleNode(StatementElement);
            where.Statement = statement == null ? string.Empty : statement.InnerText;
            return true;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Unbinds the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ViewAdapter.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.FieldsGridView = new DataGridView();
            this.StatementTextBox = new Siemens.Automation.UI.Controls.TextBox();
            this.SuspendLayout();
            this.FieldsGridView.ReadOnly = true;
            this.FieldsGridView.AllowUserToAddRows = false;
            this.FieldsGridView.Location = new System.Drawing.Point(12, 12);
            this.FieldsGridView.Size = new System.Drawing.Size(547, 120);
            this.StatementTextBox.Tag = StatementKey;
            this.StatementTextBox.Multiline = true;
            this.StatementTextBox.Height = 60;
            this.Controls.Add(this.FieldsGridView);
            ViewLayout.AddRow(this, "WHERE", this.StatementTextBox, 5);
            this.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.Name = "WhereStatement";
            this.Size = new System.Drawing.Size(574, 240);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
