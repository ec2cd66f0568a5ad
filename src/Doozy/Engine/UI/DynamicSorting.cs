using Doozy.Engine.UI.Animation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Doozy.Engine.UI
{
    /// <summary> What is the dynamic sorting of the UIViews </summary>
    public enum DynamicSorting
    {
        //No dynamic sorting
        Disabled,
        //Move newly added UIViews to the bottom of the container (will appear on top of the previous views)
        InFront,
        //Move newly added UIViews to the top of the container (will appear behind of the previous views)
        Behind,
        //Allows the user to choose the position the UIView will appear on
        Custom
    }


}
