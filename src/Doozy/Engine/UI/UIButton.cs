using System.Linq;
using Doozy.Engine.Nody.Models;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using UnityEngine.Events;


namespace Doozy.Engine.UI
{
    /// <summary> How a UIButton reacts to a single click </summary>
    public enum SingleClickMode
    {
        //The click is registered immediately
        Instant,
        //The click is registered after a delay
        Delayed
    }
}

namespace Doozy.Engine.UI.Animation
{
    /// <summary> The type of animation a UIButton can play </summary>
    public enum ButtonAnimationType
    {
        //The UIButton will play a special 'punch' effect using DOTween
        Punch,
        //The UIButton will play an animation by switching the Animator's game state
        State,
        //The UIButton will play an animation from one of the build-in animation clips using the Animator
        Animator
    }

    /// <summary> The type of loop animation a UIButton can play </summary>
    public enum ButtonLoopAnimationType
    {
        // Button will play a 'Normal' (or Off) loop animation
        Normal,
        // Button will play a 'Selected' (or On) loop animation
        Selected
    }
}
