using System.Drawing;

namespace ClientMainUIImpl
{
	/// <summary>
	/// Images of the top panel. The original art is not among the shipped parts: each image is a
	/// blank placeholder of the size its button or picture box has.
	/// </summary>
	internal static class MyResource
	{
		public static Image CorpLogo { get { return new Bitmap(121, 18); } }
		public static Image ControlNavMenu { get { return new Bitmap(44, 39); } }
		public static Image ChangeSkin { get { return new Bitmap(22, 18); } }
		public static Image SysMenu { get { return new Bitmap(22, 18); } }
		public static Image WindowMin { get { return new Bitmap(22, 18); } }
		public static Image WindowMax { get { return new Bitmap(22, 18); } }
		public static Image WindowClose { get { return new Bitmap(22, 18); } }
	}
}
