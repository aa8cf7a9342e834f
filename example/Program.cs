/*
 * Runs in one of three modes chosen by the command-line arguments: write the sample project's
 * exported text to standard output, read a file, import it and write its re-export, or open a
 * window over the sample project. The exit code shows the outcome: 0 for success, 1 when an import
 * fails and 2 for unknown arguments. The window shows the project's object tree and passes
 * double-clicked objects to the host, and each tree node follows its object's name and its
 * children's deletion through event handlers.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Events;

namespace WinCCUA.Example
{
    /// <summary>
    /// Starts the example: the window with the sample project, or "export", or "import FILE".
    /// </summary>
    public static class Program
    {
        /// <summary>The entry point.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "export")
            {
                Console.Write(IdbXml.Export(new SampleProject(true)));
                return 0;
            }
            // The arguments must match exactly, so a lone "import" with no file name fails this
            // test and falls through to the usage message.
            if (args.Length == 2 && args[0] == "import")
            {
                try
                {
                    // Importing and then exporting again writes the file back in exported form, so
                    // the output shows what the import understood rather than the raw input text.
                    Console.Write(IdbXml.Export(IdbXml.Import(File.ReadAllText(args[1]))));
                    return 0;
                }
                catch (Exception exception)
                {
                    // Reading the file, the import and the export all throw into this handler, and
                    // an inner exception's message is appended: an outer "X" with an inner "Y"
                    // prints "error: X: Y".
                    Console.Error.WriteLine("error: " + exception.Message
                        + (exception.InnerException != null ? ": " + exception.InnerException.Message : string.Empty));
                    return 1;
                }
            }
            // Any other argument combination, for example "export extra", prints the usage line
            // and returns 2 without opening the window.
            if (args.Length > 0)
            {
                Console.Error.WriteLine("usage: WinCCUA.Example.exe [export | import FILE]");
                return 2;
            }
            Application.EnableVisualStyles();
            // The window runs over a filled sample project and blocks until it is closed, so 0 is
            // returned only after that.
            Application.Run(new MainForm(new Host(new SampleProject(true))));
            return 0;
        }
    }

    /// <summary>
    /// The window: the tree of the sample project beside the editor tabs.
    /// </summary>
    public class MainForm : Form
    {
        private readonly Host m_Host;

        /// <summary>Creates the window for a host.</summary>
        public MainForm(Host host)
        {
            m_Host = host;
            Text = "WinCC UA connector - sample project";
            Size = new System.Drawing.Size(1280, 720);
            TreeView tree = new TreeView();
            tree.Dock = DockStyle.Left;
            tree.Width = 300;
            tree.Nodes.Add(CreateNode(host.Project.Project));
            tree.ExpandAll();
            // The cast holds because CreateNode builds every node in this tree and stores its core
            // object in Tag.
            tree.NodeMouseDoubleClick += (sender, e) => m_Host.Edit((ICoreObject)e.Node.Tag);
            Controls.Add(host.Tabs);
            Controls.Add(tree);
        }

        /// <summary>Closes the open views with the window.</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The open views are closed before the base handler runs, so they go down with the
            // window.
            m_Host.EditorFrameGroup.CloseAll();
            base.OnFormClosed(e);
        }

        private static TreeNode CreateNode(ICoreObject coreObject)
        {
            IPropertyAdapter name = ((IPropertyContainer)coreObject)[ICoreAttributes.NAME];
            TreeNode node = new TreeNode(Convert.ToString(name.PropertyValue));
            node.Tag = coreObject;
            // The node's text follows later renames of the object, not only the name it had when
            // the tree was built.
            name.PropertyChanged += (sender, e) => node.Text = Convert.ToString(name.PropertyValue);
            ((ICoreObjectEvents)coreObject).LinkDeletedEvent += (sender, e) =>
            {
                // Only the first child whose Tag is the deleted object is removed, and the break
                // is required because changing Nodes and then continuing the foreach would make
                // the enumeration fail.
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Tag == e.CoreObject)
                    {
                        node.Nodes.Remove(child);
                        break;
                    }
                }
            };
            // The whole subtree is built at once by recursion, and each child registers its own
            // rename and deletion handlers.
            foreach (ICoreObject child in (ICoreObjectCollection)coreObject)
            {
                node.Nodes.Add(CreateNode(child));
            }
            return node;
        }
    }
}
