/*
 * Constant asset paths for the Data folder, arranged as nested static classes, one per subfolder.
 * Each level's GetList returns a new list holding only the paths declared at that same level.
 */
using System.Collections.Generic;

namespace AddPath
{
	public static class _Data 
	{
		public const string DirPath = "";

		public static List<string> GetList()
		{
			return new List<string>
			{
			};
		}

		public static class Audio
		{
			public const string DirPath = "Audio/";
			public const string _BgmLoopScrObj = "Audio/BgmLoopScrObj";
			
			public static List<string> GetList()
			{
				var result = new List<string>
				{
				};
				result.Add(_BgmLoopScrObj);
				return result;
			}
		}

	}
}
