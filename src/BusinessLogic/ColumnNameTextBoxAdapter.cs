/*
 * Keeps a string copy of a column-name value and pushes each assignment on to a wrapped property
 * adapter, then notifies PropertyChanged subscribers. Reads return only the local copy, never the
 * wrapped adapter's value.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic
{
	internal class ColumnNameTextBoxAdapter : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.DefaultAdapter
	{
		private string m_PropertyValue;

		private Siemens.Automation.Basics.DataBinding.IPropertyAdapter m_ColumnAdapter;

		public ColumnNameTextBoxAdapter(Siemens.Automation.Basics.DataBinding.IPropertyAdapter colAdapter)
		{
			m_PropertyValue = string.Empty;
			m_ColumnAdapter = colAdapter;
		}

		public override event System.EventHandler<Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs> PropertyChanged;

		public override object PropertyValue
		{
			get
			{
				return m_PropertyValue;
			}
			set
			{
				// The cast accepts only strings or null; any other type throws
				// InvalidCastException before anything is forwarded or raised.
				m_PropertyValue = (string)value;
				if (m_ColumnAdapter != null)
				{
					m_ColumnAdapter.PropertyValue = value;
				}
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false));
				}
			}
		}
	}
}
