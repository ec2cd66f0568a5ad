/*
 * Relays each Animator state callback to a public delegate field so other code can subscribe. It
 * also adds OnStateEndEvent for states that do not loop.
 */
namespace Dranonor
{
	using UnityEngine;


	/// <summary>
	/// イベント通知用StateMachineBehaviour
	/// 
	/// ※IK使用にはベース側でIKの配置を行う必要がある
	/// </summary>
	public class NStateMachineBehaviour : StateMachineBehaviour {

		public delegate void OnAnimatorEvent(Animator animator,AnimatorStateInfo stateInfo, int layer);

		public OnAnimatorEvent OnStateEnterEvent;
		public OnAnimatorEvent OnStateExitEvent;
		public OnAnimatorEvent OnStateUpdateEvent;
		public OnAnimatorEvent OnStateMoveEvent;
		public OnAnimatorEvent OnStateIKEvent;
		public OnAnimatorEvent OnStateEndEvent;
		/// <summary>
		/// Records whether the previous update of a non-looping state had normalizedTime at or past
		/// 1, so the end event fires only on the crossing.
		/// </summary>
		private bool _befEnd;

		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateEnterEvent?.Invoke(animator, stateInfo, layerIndex);
		}

		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateExitEvent?.Invoke(animator, stateInfo, layerIndex);
		}

		public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateUpdateEvent?.Invoke(animator, stateInfo, layerIndex);
			// With normalizedTime going 0.95 then 1.02, OnStateEndEvent fires once, and a later
			// update at 1.05 does not. Re-entering the state restarts time below 1, which clears
			// _befEnd. Looping states never touch it.
			if (!stateInfo.loop)
			{
				//	ループステートでは無いのに一連が終わった場合OnStateEndを実行する
				if (stateInfo.normalizedTime >= 1 && !_befEnd)
				{
					// The end event is also skipped when the layer's current clip info is empty.
					if (animator.GetCurrentAnimatorClipInfo(layerIndex).Length > 0)
					{
						OnStateEndEvent?.Invoke(animator, stateInfo, layerIndex);
					}
				}
				_befEnd = stateInfo.normalizedTime >= 1;
			}
		}

		public override void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateMoveEvent?.Invoke(animator, stateInfo, layerIndex);
		}

		public override void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			OnStateIKEvent?.Invoke(animator, stateInfo, layerIndex);
		}
	}
}
