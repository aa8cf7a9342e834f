/*
 * Backs a text box whose value is written through to a column-name adapter and whose enabled state
 * follows a delete check box adapter. The setter stores the string, forwards it and raises
 * PropertyChanged. Changes of the check box adapter are re-raised through the same event, since
 * they can change Enable.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic
{
	internal class DeleteValueTextBoxAdapter : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.DefaultAdapter
	{
		private string m_PropertyValue;

		private event System.EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> m_PropertyChanged;

		private Siemens.Automation.Basics.DataBinding.IPropertyAdapter m_DeleteCheckBoxAdapter;

		private Siemens.Automation.Basics.DataBinding.IPropertyAdapter m_ColumnNameAdapter;

		public DeleteValueTextBoxAdapter(Siemens.Automation.Basics.DataBinding.IPropertyAdapter colNameAdapter, Siemens.Automation.Basics.DataBinding.IPropertyAdapter deleteCheckBoxAdapter)
		{
			m_PropertyValue = string.Empty;
			m_DeleteCheckBoxAdapter = deleteCheckBoxAdapter;
			m_ColumnNameAdapter = colNameAdapter;
		}

		public void DeleteOptionChanged(object sender, Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs e)
		{
			// Re-raises with the check box adapter's sender and new arguments, without setting
			// PropertyChangedReason, unlike the setter.
			Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs eventArgs = new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false);
			if (m_PropertyChanged != null)
			{
				m_PropertyChanged(sender, eventArgs);
			}
		}

		public override event System.EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> PropertyChanged
		{
			add
			{
				if (m_DeleteCheckBoxAdapter != null)
				{
					m_DeleteCheckBoxAdapter.PropertyChanged += DeleteOptionChanged;
				}
				// Skips a delegate already in the invocation list; the check box hook above is
				// made on every add and undone on every remove.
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

		public override object PropertyValue
		{
			get
			{
				return m_PropertyValue;
			}
			set
			{
				// Non-string values throw InvalidCastException here, before the column-name
				// adapter is touched.
				m_PropertyValue = (string)value;
				if (m_ColumnNameAdapter != null)
				{
					m_ColumnNameAdapter.PropertyValue = value;
				}
				Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs eventArgs = new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false);
				eventArgs.PropertyChangedReason = Siemens.Automation.Basics.DataBinding.PropertyChangedReason.ValueChanged;
				if (m_PropertyChanged != null)
				{
					m_PropertyChanged(this, eventArgs);
				}
			}
		}

		public override bool Enable
		{
			get
			{
				bool isEnabled;
				if (m_DeleteCheckBoxAdapter != null)
				{
					try
					{
						// Parses with the shared culture from CommonConstants. For example, a
						// value of "yes" throws FormatException and a non-convertible object
						// throws InvalidCastException; both leave the text box disabled.
						isEnabled = System.Convert.ToBoolean(m_DeleteCheckBoxAdapter.PropertyValue, Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.CommonConstants.FormatProviderCultureInfo);
					}
					catch (System.FormatException)
					{
						isEnabled = false;
					}
					catch (System.InvalidCastException)
					{
						isEnabled = false;
					}
				}
				else
				{
					// Without a check box adapter the text box is never enabled.
					return false;
				}
				return isEnabled;
			}
		}
	}
}
