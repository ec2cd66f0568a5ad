/*
 * Constant asset paths for the Main folder, arranged as nested static classes per subfolder, each
 * with a DirPath prefix relative to that folder. Every GetList builds and returns a new list
 * holding only the paths declared directly in its own class, so entries from nested classes are
 * never merged upward. Only Audio.BGM declares a path, so its GetList is the only one that returns
 * anything.
 */
using System.Collections.Generic;

namespace AddPath
{
	public static class _Main 
	{
		public const string DirPath = "";

		/// <summary>
		/// Returns an empty list even though Audio, Image and Prefab sit beneath it, so a full
		/// listing has to call each nested GetList in turn.
		/// </summary>
		public static List<string> GetList()
		{
			return new List<string>
			{
			};
		}

		public static class Audio
		{
			public const string DirPath = "Audio/";

			public static List<string> GetList()
			{
				return new List<string>
				{
				};
			}

			public static class BGM
			{
				public const string DirPath = "Audio/BGM/";
				public const string _BGM = "Audio/BGM/BGM";
				
				public static List<string> GetList()
				{
					// A fresh list is built on each call, so callers may add to it or clear it
					// without changing what later calls return.
					var result = new List<string>
					{
					};
					result.Add(_BGM);
					return result;
				}
			}

			public static class BGS
			{
				public const string DirPath = "Audio/BGS/";

				public static List<string> GetList()
				{
					return new List<string>
					{
					};
				}

			}

			public static class ME
			{
				public const string DirPath = "Audio/ME/";

				public static List<string> GetList()
				{
					return new List<string>
					{
					};
				}

			}

			public static class SE
			{
				public const string DirPath = "Audio/SE/";

				public static List<string> GetList()
				{
					return new List<string>
					{
					};
				}

			}

			public static class Voice
			{
				public const string DirPath = "Audio/Voice/";

				public static List<string> GetList()
				{
					return new List<string>
					{
					};
				}

			}

		}

		public static class Image
		{
			public const string DirPath = "Image/";

			public static List<string> GetList()
			{
				return new List<string>
				{
				};
			}

		}

		public static class Prefab
		{
			public const string DirPath = "Prefab/";

			public static List<string> GetList()
			{
				return new List<string>
				{
				};
			}

		}

	}
}
