/*
 * Two constant root folders, one holding the Data assets and one holding the Main assets.
 */
namespace AddPath
{
	public static class FOLDER_PATH 
	{
		public const string Data = "Assets/_myProject/Addressable/_Data";
		public const string Main = "Assets/_myProject/Addressable/_Main";
	}
}
