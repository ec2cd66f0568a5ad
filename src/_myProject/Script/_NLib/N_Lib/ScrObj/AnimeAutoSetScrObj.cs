/*
 * ScriptableObject asset listing animation clips, each paired with a loop flag that defaults to
 * true.
 */
using System.Collections.Generic;
using UnityEngine;

namespace _myProject.Script._NLib.N_Lib.ScrObj
{
	[CreateAssetMenu(fileName = "AnimeClipループ自動設定", menuName = "ExampleStudio/ScrObj/N_Lib/AnimeClipループ自動設定")]
	public class AnimeAutoSetScrObj : ScriptableObject
	{
		public List<AnimeAutoSettingData> animeAutoSettingDatas = new List<AnimeAutoSettingData>();
		
		[System.Serializable]
		public class AnimeAutoSettingData
		{
			public AnimationClip animationClip;
			public bool loop = true;

			/// <summary>
			/// Overwrites loop with the clip's own isLooping setting.
			/// </summary>
			void SetAnimationClip()
			{
				loop = animationClip.isLooping;
			}
		}
	}
}
