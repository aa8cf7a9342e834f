// Stands in for the host framework: the in-memory object store behind Siemens.Automation.ObjectFrame,
// with one generic attribute-set implementation per interface and the data binding on its attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Events;

namespace Siemens.Automation.ObjectFrameServices
{
    /// <summary>
    /// A core object in memory: parent, children, named links and the attribute sets it is made with.
    /// Each attribute is stored under the key "Namespace.Interface.Property".
    /// </summary>
    public class CoreObject : ICoreObject, ICoreObjectCollection, ICoreObjectEvents, IPropertyContainer
    {
        #region Fields

        private CoreObject m_Parent;
        private readonly List<ICoreObject> m_Children = new List<ICoreObject>();
        private readonly Dictionary<string, List<ICoreObject>> m_Links = new Dictionary<string, List<ICoreObject>>();
        private readonly Dictionary<string, PropertyInfo> m_Properties = new Dictionary<string, PropertyInfo>();
        private readonly Dictionary<Type, object> m_AttributeSets = new Dictionary<Type, object>();
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly Dictionary<string, EventHandler<PropertyAdapterUpdateEventArgs>> m_Listeners = new Dictionary<string, EventHandler<PropertyAdapterUpdateEventArgs>>();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an object under the given parent with the given attribute-set interfaces and ICoreAttributes.
        /// </summary>
        public CoreObject(CoreObject parent, string name, params Type[] attributeSets)
        {
            foreach (Type type in attributeSets.Concat(new[] { typeof(ICoreAttributes) }).Distinct())
            {
                m_AttributeSets[type] = new AttributeSetProxy(this, type).GetTransparentProxy();
                foreach (PropertyInfo property in type.GetProperties())
                {
                    m_Properties[type.FullName + "." + property.Name] = property;
                }
            }
            m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(this);
            }
            ((ICoreAttributes)m_AttributeSets[typeof(ICoreAttributes)]).Name = name;
        }

        #endregion

        #region ICoreObject, ICoreObjectCollection, ICoreObjectEvents

        /// <summary>Raised when an object that this object holds is deleted.</summary>
        public event EventHandler<CoreObjectEventArgs> LinkDeletedEvent;

        /// <summary>Returns the attribute set of the given interface, or null where the object lacks it.</summary>
        public object GetAttributeSet(Type attributeSetType, bool create)
        {
            object attributeSet;
            return m_AttributeSets.TryGetValue(attributeSetType, out attributeSet) ? attributeSet : null;
        }

        /// <summary>Returns the parent object.</summary>
        public ICoreObject GetParent()
        {
            return m_Parent;
        }

        /// <summary>Returns the first object of the named link.</summary>
        public ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags)
        {
            List<ICoreObject> targets;
            return m_Links.TryGetValue(linkName, out targets) ? targets.FirstOrDefault() : null;
        }

        /// <summary>Adds an object to the named link of this object.</summary>
        public void AddLink(string linkName, ICoreObject target)
        {
            if (!m_Links.ContainsKey(linkName))
            {
                m_Links[linkName] = new List<ICoreObject>();
            }
            m_Links[linkName].Add(target);
        }

        /// <summary>Enumerates the children of this object.</summary>
        public IEnumerator<ICoreObject> GetEnumerator()
        {
            return m_Children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Removes this object from its parent and from every link of the tree that holds it,
        /// raising LinkDeletedEvent on each holder.
        /// </summary>
        public void Delete()
        {
            CoreObject root = this;
            while (root.m_Parent != null)
            {
                root = root.m_Parent;
            }
            List<CoreObject> holders = new List<CoreObject>();
            root.CollectHolders(this, holders);
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
                holders.Insert(0, m_Parent);
                m_Parent = null;
            }
            foreach (CoreObject holder in holders)
            {
                holder.LinkDeletedEvent?.Invoke(holder, new CoreObjectEventArgs(this));
            }
        }

        private void CollectHolders(CoreObject deleted, List<CoreObject> holders)
        {
            foreach (List<ICoreObject> targets in m_Links.Values)
            {
                if (targets.Remove(deleted) && !holders.Contains(this))
                {
                    holders.Add(this);
                }
            }
            foreach (CoreObject child in m_Children)
            {
                child.CollectHolders(deleted, holders);
            }
        }

        #endregion

        #region IPropertyContainer and attribute storage

        /// <summary>The adapter of one attribute, or null where the object lacks it.</summary>
        public IPropertyAdapter this[string key]
        {
            get
            {
                return m_Properties.ContainsKey(key) ? new AttributeAdapter(this, key) : null;
            }
        }

        internal Type PropertyTypeOf(string key)
        {
            return m_Properties[key].PropertyType;
        }

        internal object GetValue(string key)
        {
            object value;
            Type type = PropertyTypeOf(key);
            if (m_Values.TryGetValue(key, out value))
            {
                return value;
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        internal void SetValue(string key, object value)
        {
            Type type = PropertyTypeOf(key);
            if (value != null && !type.IsInstanceOfType(value))
            {
                value = type.IsEnum ? (value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value))
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            if (Equals(GetValue(key), value))
            {
                return;
            }
            m_Values[key] = value;
            EventHandler<PropertyAdapterUpdateEventArgs> listeners;
            if (m_Listeners.TryGetValue(key, out listeners) && listeners != null)
            {
                listeners(new AttributeAdapter(this, key), new PropertyAdapterUpdateEventArgs(true, false));
            }
        }

        internal void AddListener(string key, EventHandler<PropertyAdapterUpdateEventArgs> handler)
        {
            EventHandler<PropertyAdapterUpdateEventArgs> listeners;
            m_Listeners.TryGetValue(key, out listeners);
            m_Listeners[key] = listeners + handler;
        }

        internal void RemoveListener(string key, EventHandler<PropertyAdapterUpdateEventArgs> handler)
        {
            EventHandler<PropertyAdapterUpdateEventArgs> listeners;
            if (m_Listeners.TryGetValue(key, out listeners))
            {
                m_Listeners[key] = listeners - handler;
            }
        }

        #endregion
    }

    /// <summary>
    /// The adapter of one attribute of a core object.
    /// </summary>
    internal class AttributeAdapter : IPropertyAdapter
    {
        private readonly CoreObject m_Owner;
        private readonly string m_Key;

        public AttributeAdapter(CoreObject owner, string key)
        {
            m_Owner = owner;
            m_Key = key;
        }

        public event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add { m_Owner.AddListener(m_Key, value); }
            remove { m_Owner.RemoveListener(m_Key, value); }
        }

        public object PropertyValue
        {
            get { return m_Owner.GetValue(m_Key); }
            set { m_Owner.SetValue(m_Key, value); }
        }

        public bool Enable
        {
            get { return true; }
        }
    }

    /// <summary>
    /// The generic implementation of one attribute-set interface: reads and writes go to the owner's store.
    /// </summary>
    internal class AttributeSetProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly CoreObject m_Owner;
        private readonly Type m_Type;

        public AttributeSetProxy(CoreObject owner, Type type) : base(type)
        {
            m_Owner = owner;
            m_Type = type;
        }

        public string TypeName
        {
            get { return m_Type.FullName; }
            set { }
        }

        public bool CanCastTo(Type fromType, object o)
        {
            return fromType.IsAssignableFrom(m_Type);
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            string key = m_Type.FullName + "." + call.MethodName.Substring(4);
            if (call.MethodName.StartsWith("set_", StringComparison.Ordinal))
            {
                m_Owner.SetValue(key, call.InArgs[0]);
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
            object result = call.MethodName.StartsWith("get_", StringComparison.Ordinal) ? m_Owner.GetValue(key) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
