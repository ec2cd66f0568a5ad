using Doozy.Engine.UI.Animation;
using UnityEngine;

namespace Doozy.Engine.UI
{
    /// <summary> TargetView's TargetLabel types </summary>
    public enum TargetLabel
    {
        //The TargetView will ignore the TargetView's Name field
        None,
        //The TargetView will automatically detect and use the UGUI's Text component
        Text,
        //The TargetView will automatically detect and use the TextMeshPro UGUI component
        TextMeshPro
    }
}
