/*
 * Shows an FInfo form as a modal dialog and disposes it once the dialog closes.
 */
namespace SyvoRix.VS10X.InsertDebugNames
{
	public class InsertDebugNamesService : IInsertDebugNamesService
	{
		public void ShowOptions()
		{
			using(var f = new FInfo())
				f.ShowDialog();
		}
	}
}
