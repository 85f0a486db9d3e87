using Belnevan.CommonService;

namespace ClientMainUIImpl
{
	/// <summary>
	/// One entry of the navigation tree, as listed in navmenu.xml beside the program: an entry
	/// with no DllFile is a folder; the others open the form RunObj of DllFile.
	/// </summary>
	public class NavMenuItem : ISysNavMenuObject
	{
		public string MenuId { get; set; }
		public string MenuName { get; set; }
		public string ParentId { get; set; }
		public string DllFile { get; set; }
		public string RunObj { get; set; }
		public string Params { get; set; }
	}
}
