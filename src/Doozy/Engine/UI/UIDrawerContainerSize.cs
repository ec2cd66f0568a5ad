using System.Linq;
using DG.Tweening;
using Doozy.Engine.Nody.Models;
using Doozy.Engine.Touchy;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Doozy.Engine.UI
{
    /// <summary> UIDrawer Container Size option </summary>
    public enum UIDrawerContainerSize
    {
        //No size change (will be the same size as defined in the UI)
        FullScreen,
        //Changed using a value from 0 to 1, where 0 = 0%, and 1 = 100% of the screen size
        PercentageOfScreen,
        //Changed using a fixed value (Using the Left and Right collider width)
        FixedSize
    }
}
