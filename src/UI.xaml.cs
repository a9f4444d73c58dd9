/*
 * The popup's list control raises ItemDoubleClick when a list entry is double-clicked while an
 * item is selected. The sink treats that the same way as pressing Enter.
 */
using System;
using System.Windows.Controls;

namespace SyvoRix.VS10X.InsertDebugNames
{
	public partial class UI : UserControl
	{
		public UI()
		{
			InitializeComponent();
		}

		public event EventHandler ItemDoubleClick;

		protected void OnItemDoubleClick()
		{
			var dc = ItemDoubleClick;
			if (dc != null) dc(this, EventArgs.Empty);
		}


		private void listbox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (listbox.SelectedItem != null)
			{
				OnItemDoubleClick();
			}
		}
	}
}
