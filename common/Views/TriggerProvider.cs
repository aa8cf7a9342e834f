using System.Xml;
using System.Xml.XPath;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// Writes and reads the trigger of the provider settings: the OPC server and the item whose change
    /// triggers the transfer.
    /// </summary>
    public static class TriggerProvider
    {
        #region Constants

        private const string GeneralProviderConditionElement = "GeneralProviderCondition";
        private const string OPCServerElement = "OPCServer";
        private const string TriggerConditionElement = "TriggerCondition";
        private const string TriggerItemElement = "TriggerItem";

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the OPC server of the trigger.
        /// </summary>
        /// <param name="settingsCoreObject">The settings</param>
        /// <returns>The node, or null where the settings have no OPC server data</returns>
        public static IXPathNavigable WriteProviderNode(ICoreObject settingsCoreObject)
        {
            IOPCServerData server = settingsCoreObject.GetAttributeSet(typeof(IOPCServerData), false) as IOPCServerData;
            return server == null ? null : CreateNode(GeneralProviderConditionElement, OPCServerElement, server.OPCServerName);
        }

        /// <summary>
        /// Writes the item that triggers the transfer, for the trigger group.
        /// </summary>
        /// <param name="settingsCoreObject">The settings</param>
        /// <returns>The node, or null where the settings have no trigger data</returns>
        public static IXPathNavigable WriteTriggerGroupNode(ICoreObject settingsCoreObject)
        {
            ITriggerSettingsData trigger = settingsCoreObject.GetAttributeSet(typeof(ITriggerSettingsData), false) as ITriggerSettingsData;
            return trigger == null ? null : CreateNode(TriggerConditionElement, TriggerItemElement, trigger.TriggerItem);
        }

        /// <summary>
        /// Reads the OPC server and the trigger item from the "TriggerProvider" node into the settings.
        /// </summary>
        /// <param name="settingsCoreObject">The settings</param>
        /// <param name="triggerProviderNode">The node</param>
        public static void ReadTriggerProviderNode(ICoreObject settingsCoreObject, XmlNode triggerProviderNode)
        {
            IOPCServerData server = settingsCoreObject.GetAttributeSet(typeof(IOPCServerData), false) as IOPCServerData;
            XmlNode serverNode = triggerProviderNode.SelectSingleNode(GeneralProviderConditionElement + "/" + OPCServerElement);
            if (server != null && serverNode != null)
            {
                server.OPCServerName = serverNode.InnerText;
            }
            ITriggerSettingsData trigger = settingsCoreObject.GetAttributeSet(typeof(ITriggerSettingsData), false) as ITriggerSettingsData;
            XmlNode triggerNode = triggerProviderNode.SelectSingleNode("Group/" + TriggerConditionElement + "/" + TriggerItemElement);
            if (trigger != null && triggerNode != null)
            {
                trigger.TriggerItem = triggerNode.InnerText;
            }
        }

        #endregion

        #region Private Methods

        private static XmlElement CreateNode(string name, string childName, string value)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement(name);
            node.AppendChild(doc.CreateElement(childName)).InnerText = value ?? string.Empty;
            doc.AppendChild(node);
            return node;
        }

        #endregion
    }
}
