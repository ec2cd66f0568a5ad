/*
 * Holds Inspector-assigned references, names and sizes for the main scene view; the class has no
 * methods, so nothing in it reads these fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Script.Main.View
{
	public class EditorSettingView : MonoBehaviour
	{
		[SerializeField]
		private MainSceneBase mainSceneBase;

		[SerializeField]
		private string projectName;

		[SerializeField]
		private string illustLink;
		
		[SerializeField]
		private Vector2 gameSize;

		[SerializeField]
		private Vector2 videoSize;

		[SerializeField]
		private List<RectTransform> videPlayerRects;

		[SerializeField]
		private RenderTexture movieRenderTexture;

		[SerializeField]
		private Dranonor.CameraAspectFix cameraAspectFix;

		[SerializeField]
		private List<UnityEngine.UI.CanvasScaler> canvasScalers;

		[SerializeField] 
		List<string> sボタン名 = new List<string>();
	}
}
