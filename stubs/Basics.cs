// Stands in for the host framework: the working context, the DLC manager and the data binding
// (Siemens.Automation.Basics and Siemens.Automation.Basics.DataBinding).
using System;
using System.Collections.Generic;
using System.IO;
using Siemens.Automation.CommonServices;

namespace Siemens.Automation.Basics
{
    /// <summary>
    /// The context that the host hands to each plug-in part.
    /// </summary>
    public interface IWorkingContext
    {
        /// <summary>Loads the DLCs by name.</summary>
        IDlcManager DlcManager { get; }
    }

    /// <summary>
    /// Loads DLCs (dynamically loaded components) by name.
    /// </summary>
    public interface IDlcManager
    {
        /// <summary>Returns the DLC of the given name.</summary>
        object Load(string name);
    }

    /// <summary>
    /// An error of the host framework.
    /// </summary>
    [Serializable]
    public class AutomationException : Exception
    {
        /// <summary>Creates the exception with its message.</summary>
        public AutomationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The host's working context with its DLC manager.
    /// </summary>
    public class WorkingContext : IWorkingContext
    {
        private readonly DlcManager m_DlcManager = new DlcManager();

        /// <summary>Loads the DLCs by name.</summary>
        public IDlcManager DlcManager
        {
            get { return m_DlcManager; }
        }
    }

    /// <summary>
    /// Knows the host's command processor and loads the plug-ins' DLCs by name from the registration
    /// files (*.dlc, lines "name = type, assembly") beside the program.
    /// </summary>
    public class DlcManager : IDlcManager
    {
        private readonly CommandProcessor m_CommandProcessor = new CommandProcessor();
        private Dictionary<string, string> m_Registrations;

        /// <summary>Returns the command processor, or a new instance of a registered DLC.</summary>
        public object Load(string name)
        {
            if (name == "Siemens.Automation.CommonServices.CommandProcessor")
            {
                return m_CommandProcessor;
            }
            if (m_Registrations == null)
            {
                m_Registrations = new Dictionary<string, string>();
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dlc"))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int separator = line.IndexOf('=');
                        if (!line.TrimStart().StartsWith("#", StringComparison.Ordinal) && separator > 0)
                        {
                            m_Registrations[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                        }
                    }
                }
            }
            string typeName;
            if (!m_Registrations.TryGetValue(name, out typeName))
            {
                throw new AutomationException("No DLC is registered under the name '" + name + "'.");
            }
            return Activator.CreateInstance(Type.GetType(typeName, true));
        }
    }
}

namespace Siemens.Automation.Basics.DataBinding
{
    /// <summary>
    /// Why a property changed.
    /// </summary>
    public enum PropertyChangedReason
    {
        /// <summary>The value changed.</summary>
        ValueChanged
    }

    /// <summary>
    /// Gives the adapter of each attribute of an object by its key "Namespace.Interface.Property".
    /// </summary>
    public interface IPropertyContainer
    {
        /// <summary>The adapter of one attribute, or null where the object lacks it.</summary>
        IPropertyAdapter this[string key] { get; }
    }

    /// <summary>
    /// Binds one value.
    /// </summary>
    public interface IPropertyAdapter
    {
        /// <summary>Raised when the value changes.</summary>
        event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;

        /// <summary>The value.</summary>
        object PropertyValue { get; set; }

        /// <summary>Whether the value can be edited.</summary>
        bool Enable { get; }
    }

    /// <summary>
    /// Tells what changed on an adapter.
    /// </summary>
    public class PropertyAdapterUpdateEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public PropertyAdapterUpdateEventArgs(bool valueChanged, bool enableChanged)
        {
        }

        /// <summary>Why the property changed.</summary>
        public PropertyChangedReason PropertyChangedReason { get; set; }
    }
}
