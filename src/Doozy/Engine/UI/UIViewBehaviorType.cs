using Doozy.Engine.Nody;
using UnityEngine;
using UnityEngine.Events;

namespace Doozy.Engine.UI
{
    /// <summary> Available UIView Behavior Types </summary>
    public enum UIViewBehaviorType
    {
        Unknown,
        //Show Behavior
        Show,
        //Hide Behavior
        Hide,
        //Loop Behavior
        Loop
    }
}
