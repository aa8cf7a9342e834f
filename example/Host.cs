/*
 * Host ties a working context and a full-size tab control to an EditorFrameGroup, and edits a node
 * by sending "Application.EditObject" to that node's command target, then shows the frame group.
 * IdbXml exports the nine nodes of a SampleProject under one "WinCCUA" root, wrapping each
 * non-null node in a Node element with a Role attribute. Import loads that text, creates a new
 * SampleProject and hands each Node's content to the setter chosen by its Role. Export and Import
 * must spell each role identically; a role known to only one side is dropped on import.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.Common;

namespace WinCCUA.Example
{
    /// <summary>
    /// The host's part: runs a node's command target with "Application.EditObject" and an editor frame group
    /// whose views open as the tabs of a tab control.
    /// </summary>
    public class Host
    {
        /// <summary>Creates the host for a project.</summary>
        public Host(SampleProject project)
        {
            Project = project;
            WorkingContext = new WorkingContext();
            Tabs = new TabControl();
            Tabs.Dock = DockStyle.Fill;
            // Built last because it needs the working context and the tab control created above.
            EditorFrameGroup = new EditorFrameGroup(WorkingContext, Tabs);
        }

        /// <summary>The project.</summary>
        public SampleProject Project { get; private set; }

        /// <summary>The working context.</summary>
        public IWorkingContext WorkingContext { get; private set; }

        /// <summary>The tabs of the editor.</summary>
        public TabControl Tabs { get; private set; }

        /// <summary>The editor frame group.</summary>
        public EditorFrameGroup EditorFrameGroup { get; private set; }

        /// <summary>
        /// Closes the open views and runs the node's command target with "Application.EditObject".
        /// </summary>
        public CommandResult Edit(ICoreObject node)
        {
            // Views are closed before the target is looked up, so even a node without a target
            // leaves the editor empty.
            EditorFrameGroup.CloseAll();
            CommandTargetBase target = Project.CommandTargetOf(node);
            if (target == null)
            {
                // Returns before Display, so nothing is shown for this node.
                return new CommandResult(CommandReturnCodes.Unexecuted);
            }
            // Loads the processor by name from the working context's DLC manager; the cast throws
            // if the loaded object is not an ICommandProcessor.
            ICommandProcessor processor = (ICommandProcessor)WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor");
            ICommand command = processor.CreateCommand("Application.EditObject", new[] { node });
            // The target receives the frame group in the command's arguments under
            // "EditorFrameGroup".
            command.Arguments["EditorFrameGroup"] = EditorFrameGroup;
            // Display runs whatever result the target returns.
            CommandResult result = target.Execute(command);
            EditorFrameGroup.Display();
            return result;
        }
    }

    /// <summary>
    /// Export and import of the IDB XML of every node of the sample project.
    /// </summary>
    public static class IdbXml
    {
        /// <summary>
        /// Writes the IDB XML of every node, each in a Node element named by its role.
        /// </summary>
        public static string Export(SampleProject project)
        {
            WinccuaGetXmls getXmls = new WinccuaGetXmls();
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("WinCCUA");
            doc.AppendChild(root);
            // The array order fixes the order of the Node elements; ConsumerConfig feeds two roles
            // with different getters.
            foreach (KeyValuePair<string, IXPathNavigable> node in new[]
            {
                Pair("Provider", getXmls.GetProviderXmlNode(project.ProviderConfig)),
                Pair("Consumer", getXmls.GetConsumerXmlNode(project.ConsumerConfig)),
                Pair("ConsumerSettings", getXmls.GetConsumerSettingsXmlNode(project.ConsumerConfig)),
                Pair("Settings", getXmls.GetProviderSettingsXmlNode(project.Settings)),
                Pair("SqlConnection", getXmls.GetProviderConnectionXmlNode(project.SqlConnection)),
                Pair("OpcConnection", getXmls.GetProviderConnectionXmlNode(project.OpcConnection)),
                Pair("MappingConnection", getXmls.GetConsumerConnectionXmlNode(project.MappingConnection)),
                Pair("WhereConnection", getXmls.GetConsumerConnectionXmlNode(project.WhereConnection)),
                Pair("DeleteConnection", getXmls.GetConsumerConnectionXmlNode(project.DeleteConnection))
            })
            {
                // A getter returning null gives no Node element, so Import leaves that part of the
                // project as created.
                if (node.Value != null)
                {
                    XmlElement element = doc.CreateElement("Node");
                    element.SetAttribute("Role", node.Key);
                    // ImportNode copies the node into this document, because a node from another
                    // XmlDocument cannot be appended directly; the cast requires each getter to
                    // return an XmlNode.
                    element.AppendChild(doc.ImportNode((XmlNode)node.Value, true));
                    root.AppendChild(element);
                }
            }
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // UTF8Encoding(false) writes no byte order mark, so the returned string does not start
            // with one.
            settings.Encoding = new UTF8Encoding(false);
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    doc.Save(writer);
                }
                // The writer's using block has closed it, flushing all output into the stream
                // before ToArray reads it.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Reads IDB XML written by Export into a fresh sample project.
        /// </summary>
        public static SampleProject Import(string xml)
        {
            SampleProject project = new SampleProject(false);
            WinccuaSetXmls setXmls = new WinccuaSetXmls();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Only direct Node children of the root are read, in document order.
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("Node"))
            {
                // LoadXml drops indentation whitespace because PreserveWhitespace defaults to
                // false, so FirstChild is the node that Export wrapped.
                XmlNode node = element.FirstChild;
                // A role not listed here falls through with no action.
                switch (element.GetAttribute("Role"))
                {
                    case "Provider": setXmls.SetProviderCoreObject(project.ProviderConfig, node); break;
                    case "Consumer": setXmls.SetConsumerCoreObject(project.ConsumerConfig, node); break;
                    case "ConsumerSettings": setXmls.SetConsumerSettingsCoreObject(project.ConsumerConfig, node); break;
                    case "Settings": setXmls.SetProviderSettingsCoreObject(project.Settings, node); break;
                    case "SqlConnection": setXmls.SetProviderConnectionCoreObject(project.SqlConnection, node); break;
                    case "OpcConnection": setXmls.SetProviderConnectionCoreObject(project.OpcConnection, node); break;
                    case "MappingConnection": setXmls.SetConsumerConnectionCoreObject(project.MappingConnection, node); break;
                    case "WhereConnection": setXmls.SetConsumerConnectionCoreObject(project.WhereConnection, node); break;
                    case "DeleteConnection": setXmls.SetConsumerConnectionCoreObject(project.DeleteConnection, node); break;
                }
            }
            return project;
        }

        /// <summary>
        /// Builds one entry of the role-to-node array in Export.
        /// </summary>
        private static KeyValuePair<string, IXPathNavigable> Pair(string role, IXPathNavigable node)
        {
            return new KeyValuePair<string, IXPathNavigable>(role, node);
        }
    }
}
