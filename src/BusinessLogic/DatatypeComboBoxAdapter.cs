/*
 * Mirrors a data-type selection. The setter stores the value as a string, writes it through to the
 * wrapped adapter when one was supplied, and raises PropertyChanged. The getter returns the stored
 * string, which starts empty.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.WinCCUA.BusinessLogic
{
	internal class DatatypeComboBoxAdapter : Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common.DefaultAdapter
	{
		private string m_PropertyValue;

		private Siemens.Automation.Basics.DataBinding.IPropertyAdapter m_DatatypeAdapter;

		public DatatypeComboBoxAdapter(Siemens.Automation.Basics.DataBinding.IPropertyAdapter datatypeAdapter)
		{
			m_DatatypeAdapter = datatypeAdapter;
			m_PropertyValue = string.Empty;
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
				m_PropertyValue = (string)value;
				if (m_DatatypeAdapter != null)
				{
					m_DatatypeAdapter.PropertyValue = value;
				}
				if (PropertyChanged != null)
				{
					// Raised even when no wrapped adapter exists, so listeners hear of every
					// assignment.
					PropertyChanged(this, new Siemens.Automation.Basics.DataBinding.PropertyAdapterUpdateEventArgs(true, false));
				}
			}
		}
	}
}
