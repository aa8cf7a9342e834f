/*
 * Adapts a boolean delete flag held by another property adapter, and can delete a connection
 * object when the flag is set. Reading converts the wrapped value to bool. Writing first asks
 * WinccuaConstants.CheckDeleteinConnectionList for a connection while the current flag is true; if
 * one comes back, the user must confirm before the new value is written and a delete command runs.
 * Changes from the wrapped adapter are re-raised through this adapter's own PropertyChanged, which
 * is hooked and unhooked along with subscriptions.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic
{
	internal class DeleteCheckBoxAdapter : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.DefaultAdapter
	{
		/// <summary>
		/// Backing store for the custom PropertyChanged accessors; both the setter and
		/// DeleteOptionChanged invoke it.
		/// </summary>
		private event System.EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> m_PropertyChanged;

		private Siemens.Automation.Basics.IWorkingContext m_WorkingContext;

		private Siemens.Automation.Basics.DataBinding.IPropertyAdapter m_DeleteCheckBoxAdapter;

		private Siemens.Automation.ObjectFrame.ICoreObjectCollection m_ConnectionList;

		public DeleteCheckBoxAdapter(Siemens.Automation.Basics.DataBinding.IPropertyAdapter deleteCheckBoxAdapter, Siemens.Automation.ObjectFrame.ICoreObjectCollection connectionList, Siemens.Automation.Basics.IWorkingContext workingContext)
		{
			m_DeleteCheckBoxAdapter = deleteCheckBoxAdapter;
			m_ConnectionList = connectionList;
			m_WorkingContext = workingContext;
		}

		public override event System.EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> PropertyChanged
		{
			add
			{
				if (m_DeleteCheckBoxAdapter != null)
				{
					m_DeleteCheckBoxAdapter.PropertyChanged += DeleteOptionChanged;
				}
				// Adds a handler only if the same delegate is not already in the invocation list,
				// so one subscriber is not called twice.
				if (m_PropertyChanged == null || m_PropertyChanged.GetInvocationList() == null || !System.Linq.Enumerable.Contains<System.Delegate>(m_PropertyChanged.GetInvocationList(), value))
				{
					m_PropertyChanged += value;
				}
			}
			remove
			{
				if (m_PropertyChanged != null)
				{
					m_PropertyChanged -= value;
				}
				if (m_DeleteCheckBoxAdapter != null)
				{
					m_DeleteCheckBoxAdapter.PropertyChanged -= DeleteOptionChanged;
				}
			}
		}

		public override System.Type PropertyType
		{
			get
			{
				return typeof(bool);
			}
		}

		public override object PropertyValue
		{
			get
			{
				if (m_DeleteCheckBoxAdapter != null)
				{
					// Uses the en-US culture so strings such as "True" or "False" parse the same
					// on every machine; a null wrapped value converts to false.
					return System.Convert.ToBoolean(m_DeleteCheckBoxAdapter.PropertyValue, System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
				}
				return null;
			}
			set
			{
				bool isDeleteFound = false;
				Siemens.Automation.ObjectFrame.ICoreObject connectionObject = null;
				Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs eventArgs;
				if (m_DeleteCheckBoxAdapter != null)
				{
					// The test reads the wrapped adapter's current value before the new one is
					// written, so the connection lookup runs only when the flag is already true at
					// the time of the assignment.
					if (System.Convert.ToBoolean(m_DeleteCheckBoxAdapter.PropertyValue, System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) && m_ConnectionList != null)
					{
						connectionObject = WinccuaConstants.CheckDeleteinConnectionList(m_ConnectionList, ref isDeleteFound);
					}
					if (isDeleteFound && connectionObject != null)
					{
						Siemens.Automation.UI.Controls.MessageResult result = Siemens.Automation.UI.Controls.MessageBox.Show(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.WinCCUA_DeleteConnectionWarningResX, string.Empty, Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.COM_DeleteLabelResX, Siemens.Automation.UI.Controls.MessageBoxButtons.YesNo, Siemens.Automation.UI.Controls.MessageBoxIcon.Warning);
						// Answering No leaves the wrapped value unchanged and deletes nothing, yet
						// the event below still fires.
						if (result.MessageBoxDialogResult == Siemens.Automation.UI.Controls.MessageBoxDialogResult.Yes)
						{
							m_DeleteCheckBoxAdapter.PropertyValue = value;
							DeleteCoreObject(connectionObject);
						}
					}
					else
					{
						m_DeleteCheckBoxAdapter.PropertyValue = value;
					}
				}
				// Raised on every assignment, whichever branch ran, with the reason set to
				// ValueChanged.
				eventArgs = new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false);
				eventArgs.PropertyChangedReason = Siemens.Automation.Basics.DataBinding.PropertyChangedReason.ValueChanged;
				if (m_PropertyChanged != null)
				{
					m_PropertyChanged(this, eventArgs);
				}
			}
		}

		public void DeleteOptionChanged(object sender, Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs e)
		{
			// Forwards the wrapped adapter's change with the original sender but fresh arguments
			// instead of the incoming ones.
			Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs eventArgs = new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false);
			if (m_PropertyChanged != null)
			{
				m_PropertyChanged(sender, eventArgs);
			}
		}

		private void DeleteCoreObject(Siemens.Automation.ObjectFrame.ICoreObject coreObj)
		{
			if (m_WorkingContext != null && coreObj != null)
			{
				// The command processor is loaded by name through the working context's
				// DlcManager, and the single object goes to CreateCommand in a one-item list.
				Siemens.Automation.CommonServices.ICommandProcessor commandProcessor = m_WorkingContext.DlcManager.Load("Siemens.Automation.CommonServices.CommandProcessor") as Siemens.Automation.CommonServices.ICommandProcessor;
				System.Collections.Generic.List<Siemens.Automation.ObjectFrame.ICoreObject> objectsToDelete = new System.Collections.Generic.List<Siemens.Automation.ObjectFrame.ICoreObject>();
				objectsToDelete.Add(coreObj);
				Siemens.Automation.CommonServices.ICommand deleteCommand = commandProcessor.CreateCommand(WinccuaConstants.CommonDelete, objectsToDelete);
				commandProcessor.Execute(deleteCommand);
			}
		}
	}
}
