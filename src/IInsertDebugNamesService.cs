using System;
using System.Runtime.InteropServices;

namespace SyvoRix.VS10X.InsertDebugNames
{
	/// <summary>
	/// COM-visible identity of the service contract; changing the GUID breaks any lookup that uses
	/// it.
	/// </summary>
	[Guid("B9E85168-F6AD-459F-91A5-33BBF870F8E1")]
	public interface IInsertDebugNamesService
	{
		void ShowOptions();
	}

	/// <summary>
	/// Identity type under which the package registers the service (ProvideService, AddService).
	/// </summary>
	[Guid("DF717F0B-2FA1-4410-AA13-A01069BC94F6")]
	public interface SID_InsertDebugNamesService
	{
	}
}
