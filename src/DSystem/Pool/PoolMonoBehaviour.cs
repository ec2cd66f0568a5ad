/*
 * Abstract base for pooled components: PoolObject calls Initialize and Release on loan and return,
 * and the particle-stop message is forwarded to a callback.
 */
using System;
using UnityEngine;

namespace DSystem.Pool
{
	/// <summary>
	/// プールオブジェクトの継承元
	/// </summary>
	public abstract class PoolMonoBehaviour : MonoBehaviour,IPoolObjectEventHandler
	{
		[HideInInspector]
		public int poolObjectsKey = -1;

		public Action onInitializedAction;
		public Action onReleasedAction;
		public Action onParticleSystemStoppedAction;

		public abstract void Initialize();
		public abstract void Release();

		void OnParticleSystemStopped()
		{
			onParticleSystemStoppedAction?.Invoke();
		}
	}
}
