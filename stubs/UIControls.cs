// Stands in for the host framework: the UI controls of the engineering system (Siemens.Automation.UI.*),
// thin subclasses of the Windows Forms controls with the properties that the designer code sets,
// multi-language texts, the message box and the facades that bind a control to a property adapter.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Common;

namespace Siemens.Automation.UI.Controls
{
    #region Enumerations

    /// <summary>Styles of a group box.</summary>
    public enum GroupBoxStyles
    {
        /// <summary>A plain frame.</summary>
        NoDecorationStyle,
        /// <summary>A frame with a heading.</summary>
        Style2
    }

    /// <summary>Lines drawn beside a label.</summary>
    public enum LabelLine
    {
        /// <summary>No line.</summary>
        NoLines,
        /// <summary>A line below.</summary>
        DownLine,
        /// <summary>A heading line.</summary>
        LabelLine2
    }

    /// <summary>Colour schemas.</summary>
    public enum SchemaType
    {
        /// <summary>No schema.</summary>
        None,
        /// <summary>The default schema.</summary>
        Default
    }

    /// <summary>Label styles.</summary>
    public enum LabelStyle
    {
        /// <summary>The default style.</summary>
        Default,
        /// <summary>The standard text style.</summary>
        Standard
    }

    /// <summary>Buttons of a message box.</summary>
    public enum MessageBoxButtons
    {
        /// <summary>Yes and No.</summary>
        YesNo
    }

    /// <summary>Icons of a message box.</summary>
    public enum MessageBoxIcon
    {
        /// <summary>A warning.</summary>
        Warning
    }

    /// <summary>Answers of a message box.</summary>
    public enum MessageBoxDialogResult
    {
        /// <summary>Yes.</summary>
        Yes,
        /// <summary>No.</summary>
        No
    }

    #endregion

    #region Texts and message box

    /// <summary>
    /// A text read from a resource of an assembly, in the current UI language.
    /// </summary>
    public class MultiLanguageString
    {
        /// <summary>Reads the text of the key from the resources baseName of the named assembly.</summary>
        public MultiLanguageString(string key, string assemblyName, string baseName)
        {
            Text = new ResourceManager(baseName, Assembly.Load(assemblyName)).GetString(key, CultureInfo.CurrentUICulture);
        }

        /// <summary>The text.</summary>
        public string Text { get; private set; }
    }

    /// <summary>The answer of a message box.</summary>
    public class MessageResult
    {
        internal MessageResult(MessageBoxDialogResult result)
        {
            MessageBoxDialogResult = result;
        }

        /// <summary>The button that was pressed.</summary>
        public MessageBoxDialogResult MessageBoxDialogResult { get; private set; }
    }

    /// <summary>
    /// Shows a Windows Forms message box; a test may set the answer beforehand.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>The answer that the next Show gives without showing the box, when set.</summary>
        public static MessageBoxDialogResult? PresetAnswer { get; set; }

        /// <summary>The text of the last message.</summary>
        public static string LastText { get; private set; }

        /// <summary>Shows the message and returns the answer.</summary>
        public static MessageResult Show(string text, string details, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            LastText = text;
            if (PresetAnswer.HasValue)
            {
                MessageBoxDialogResult answer = PresetAnswer.Value;
                PresetAnswer = null;
                return new MessageResult(answer);
            }
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(text, caption,
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);
            return new MessageResult(result == System.Windows.Forms.DialogResult.Yes ? MessageBoxDialogResult.Yes : MessageBoxDialogResult.No);
        }
    }

    #endregion

    #region Controls

    /// <summary>A user control of the engineering system.</summary>
    public class UserControl : System.Windows.Forms.UserControl
    {
    }

    /// <summary>A label of the engineering system.</summary>
    public class Label : System.Windows.Forms.Label
    {
        /// <summary>Lines drawn beside the label.</summary>
        public LabelLine LabelLines { get; set; }

        /// <summary>The colour schema.</summary>
        public SchemaType SchemaType { get; set; }

        /// <summary>The label style.</summary>
        public LabelStyle Style { get; set; }

        /// <summary>Sets the text from a resource.</summary>
        public MultiLanguageString MultiLanguageText
        {
            set { Text = value.Text; }
        }
    }

    /// <summary>A group box of the engineering system.</summary>
    public class GroupBox : System.Windows.Forms.GroupBox
    {
        /// <summary>The frame style.</summary>
        public GroupBoxStyles GroupBoxStyle { get; set; }

        /// <summary>Sets the heading from a resource.</summary>
        public MultiLanguageString MultiLanguageText
        {
            set { Text = value.Text; }
        }
    }

    /// <summary>A text box of the engineering system.</summary>
    public class TextBox : System.Windows.Forms.TextBox, ISupportInitialize
    {
        /// <summary>When set, a typed value is taken on validation (leaving the box or Enter), else at once.</summary>
        public bool ShouldValidateValue { get; set; }

        /// <summary>Begins the designer's initialisation.</summary>
        public void BeginInit()
        {
        }

        /// <summary>Ends the designer's initialisation.</summary>
        public void EndInit()
        {
        }
    }

    /// <summary>A check box of the engineering system.</summary>
    public class CheckBox : System.Windows.Forms.CheckBox
    {
        /// <summary>The area that reacts to the mouse.</summary>
        public Rectangle AreaRectangle { get; set; }

        /// <summary>Lines drawn beside the check box.</summary>
        public LabelLine LabelLines { get; set; }

        /// <summary>Whether a click leaves the check as it is.</summary>
        public bool ReadOnly
        {
            get { return !AutoCheck; }
            set { AutoCheck = !value; }
        }

        /// <summary>Sets the text from a resource.</summary>
        public MultiLanguageString MultiLanguageText
        {
            set { Text = value.Text; }
        }
    }

    #endregion

    #region Facades

    /// <summary>
    /// Binds a text box to a property adapter both ways and follows the adapter's Enable.
    /// </summary>
    public class TextBoxFacade : FacadeBase
    {
        private readonly TextBox m_TextBox;

        /// <summary>Creates the facade of a text box.</summary>
        public TextBoxFacade(TextBox textBox)
        {
            m_TextBox = textBox;
            m_TextBox.TextChanged += (sender, e) => { if (!m_TextBox.ShouldValidateValue) Commit(); };
            m_TextBox.Validated += (sender, e) => Commit();
            m_TextBox.KeyDown += (sender, e) => { if (e.KeyCode == System.Windows.Forms.Keys.Enter) Commit(); };
        }

        private void Commit()
        {
            if (Adapter != null && !Updating && m_TextBox.Text != Convert.ToString(Adapter.PropertyValue, CultureInfo.InvariantCulture))
            {
                Adapter.PropertyValue = m_TextBox.Text;
            }
        }

        /// <summary>Shows the adapter's value and enable state.</summary>
        protected override void UpdateControl()
        {
            m_TextBox.Text = Convert.ToString(Adapter.PropertyValue, CultureInfo.InvariantCulture);
            m_TextBox.Enabled = Adapter.Enable;
        }
    }

    /// <summary>
    /// Binds a check box to a property adapter both ways and follows the adapter's Enable.
    /// </summary>
    public class CheckBoxFacade : FacadeBase
    {
        private readonly CheckBox m_CheckBox;

        /// <summary>Creates the facade of a check box.</summary>
        public CheckBoxFacade(CheckBox checkBox)
        {
            m_CheckBox = checkBox;
            m_CheckBox.CheckedChanged += (sender, e) =>
            {
                if (Adapter != null && !Updating && m_CheckBox.Checked != Convert.ToBoolean(Adapter.PropertyValue, CultureInfo.InvariantCulture))
                {
                    Adapter.PropertyValue = m_CheckBox.Checked;
                }
            };
        }

        /// <summary>Shows the adapter's value and enable state.</summary>
        protected override void UpdateControl()
        {
            m_CheckBox.Checked = Convert.ToBoolean(Adapter.PropertyValue, CultureInfo.InvariantCulture);
            m_CheckBox.Enabled = Adapter.Enable;
        }
    }

    #endregion
}

namespace Siemens.Automation.UI.Common
{
    /// <summary>
    /// Base of the facades: follows the adapter's PropertyChanged until disposed.
    /// </summary>
    public abstract class FacadeBase : IDisposable
    {
        private IPropertyAdapter m_Adapter;

        /// <summary>True while the control is being updated from the adapter.</summary>
        protected bool Updating { get; private set; }

        /// <summary>The adapter the control is bound to.</summary>
        public IPropertyAdapter Adapter
        {
            get
            {
                return m_Adapter;
            }
            set
            {
                Dispose();
                m_Adapter = value;
                if (m_Adapter != null)
                {
                    m_Adapter.PropertyChanged += Adapter_PropertyChanged;
                    Adapter_PropertyChanged(m_Adapter, null);
                }
            }
        }

        /// <summary>Stops following the adapter.</summary>
        public void Dispose()
        {
            if (m_Adapter != null)
            {
                m_Adapter.PropertyChanged -= Adapter_PropertyChanged;
            }
        }

        /// <summary>Shows the adapter's value and enable state.</summary>
        protected abstract void UpdateControl();

        private void Adapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            Updating = true;
            try
            {
                UpdateControl();
            }
            finally
            {
                Updating = false;
            }
        }
    }
}

namespace Siemens.Automation.UI.Controls.Inplace
{
    /// <summary>
    /// The in-place editing controls of the engineering system, which the connector names but does not call.
    /// </summary>
    public static class InplaceEditing
    {
    }
}
