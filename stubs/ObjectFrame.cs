// Stands in for the host framework: the object frame of the engineering system (Siemens.Automation.ObjectFrame).
// Core objects live in memory with their parent, children, named links and attribute sets.
using System;
using System.Collections.Generic;
using Siemens.Automation.ObjectFrame.Events;

namespace Siemens.Automation.ObjectFrame
{
    /// <summary>
    /// Flags for looking up linked objects.
    /// </summary>
    [Flags]
    public enum GetLinkedObjectsFlags
    {
    }

    /// <summary>
    /// An object of the object frame.
    /// </summary>
    public interface ICoreObject
    {
        /// <summary>Returns the attribute set of the given interface, or null where the object lacks it.</summary>
        object GetAttributeSet(Type attributeSetType, bool create);

        /// <summary>Returns the parent object, or null for the root.</summary>
        ICoreObject GetParent();

        /// <summary>Returns the first object of the named link, or null.</summary>
        ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags);
    }

    /// <summary>
    /// A collection of core objects.
    /// </summary>
    public interface ICoreObjectCollection : IEnumerable<ICoreObject>
    {
    }

    /// <summary>
    /// The attributes that every core object carries.
    /// </summary>
    public interface ICoreAttributes
    {
        /// <summary>Property key of the name.</summary>
        const string NAME = "Siemens.Automation.ObjectFrame.ICoreAttributes.Name";

        /// <summary>Name of the object.</summary>
        string Name { get; set; }

        /// <summary>Version of the object, set on projects.</summary>
        string Version { get; set; }
    }
}

namespace Siemens.Automation.ObjectFrame.Events
{
    /// <summary>
    /// Events of a core object.
    /// </summary>
    public interface ICoreObjectEvents
    {
        /// <summary>Raised when an object that this object holds is deleted.</summary>
        event EventHandler<CoreObjectEventArgs> LinkDeletedEvent;
    }

    /// <summary>
    /// Names the object that an event is about.
    /// </summary>
    public class CoreObjectEventArgs : EventArgs
    {
        /// <summary>Creates the arguments for one object.</summary>
        public CoreObjectEventArgs(ICoreObject coreObject)
        {
            CoreObject = coreObject;
        }

        /// <summary>The object the event is about.</summary>
        public ICoreObject CoreObject { get; private set; }
    }
}
