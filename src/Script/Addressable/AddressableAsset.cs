/*
 * Wraps Unity Addressables. A one-time initialization caches every catalog key as a string so that
 * Exist can check addresses synchronously. The loader classes start a load in their constructor
 * and act as coroutine yield instructions until it completes. Callers receive results through
 * callbacks and free a successful load by invoking releaseAction.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Script.Addressable
{
	public static class AddressableAsset
	{
		public delegate void OnSpriteLoaded(IList<Sprite> result);

		public const string PrefixPath = "Assets/_myProject/Addressable";
		public const string TargetPath = "DLC";

		private static List<string> paths;

		#region 初期化

		private static bool _isInitialized = false;
		public static bool IsInitialized => _isInitialized;

		/// <summary>
		/// Holds the callback from each Initialize(Action) call made before completion; all of them
		/// run once, and then the list is replaced.
		/// </summary>
		static List<Action> _onCompActions = new List<Action>();
		/// <summary>
		/// 初期化
		/// </summary>
		public static void Initialize(Action onCompleted)
		{
			_initializeWait = true;
			_onCompActions.Add(onCompleted);
			paths = new List<string>();
			AsyncOperationHandle<UnityEngine.AddressableAssets.ResourceLocators.IResourceLocator> handle
				= Addressables.InitializeAsync();

			handle.Completed += (completed) =>
			{
				_isInitialized = true;
				// Keys are converted with ToString, so Exist matches against that text form.
				paths = completed.Result.Keys.Select(v => v.ToString()).ToList();
				foreach(var action in _onCompActions)
				{
					action();
				}
				_onCompActions = new List<Action>();
			};
		}

		static bool _initializeWait = false;
		public static IEnumerator Initialize()
		{
			if (_isInitialized)
			{
				yield break;
			}

			// Another coroutine has already started initialization, so this one waits for it
			// instead of starting a second one.
			if (_initializeWait)
			{
				yield return new WaitWhile(() => !_isInitialized);
				yield break;
			}

			Initialize(() =>
			{
				_initializeWait = false;
			});

			// The completion callback above clears the flag, which ends this wait.
			yield return new WaitWhile(() => _initializeWait);
		}

		#endregion

		/// <summary>
		/// アドレスにパスがあるか調べる
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool Exist(string path)
		{
			if (!IsInitialized)
			{
				throw new Exception("Addressable：初期化されていません！");
			}
			// Spaces are stripped before matching, e.g. "DLC/a b.png" is looked up as
			// "DLC/ab.png".
			string ckFileName = path.Replace(" ", "");
			try
			{
				return paths.Exists(v => v == ckFileName); 
			}
			catch (InvalidOperationException ioe)
			{
				Debug.Log(ioe.Message);
				Debug.Log("■■ ExAsset::" + ckFileName + "のパスは存在しませんでした ■■■■■■■■■■■■■■■■");
				return false;
			}
			catch (Exception e)
			{
				throw new Exception("Error: Exist(" + path + ")", e);
			}
		}

		/// <summary>
		/// Because this is async void, the caller cannot await it; the callback receives the loaded
		/// sprite list once the task finishes.
		/// </summary>
		public static async void LoadMultipleSprite(string path, OnSpriteLoaded onSpriteLoaded = null)
		{
			var handle = Addressables.LoadAssetAsync<IList<Sprite>>(path);
			var result = await handle.Task;
			onSpriteLoaded?.Invoke(result);
		}
	}

	public class AddressableAssetLabel<T> : ExAssetBase<T> where T  : UnityEngine.Object
	{
		public delegate void OnCompleted(List<T> result, AddressableAssetLabel<T> loadData);

		public delegate void OnError();

		/// <summary>
		/// True from construction until the completion handler runs, so yielding this object in a
		/// coroutine waits for the load.
		/// </summary>
		private bool _keepWaiting;
		public override bool keepWaiting
		{
			get { return _keepWaiting; }
		}

		private List<T> _results;
		public List<T> Results => _results;

		public Action releaseAction { get; private set; }

		public AddressableAssetLabel(string path, OnCompleted onCompleted = null, OnError onError = null)
		{
			var load = Addressables.LoadAssetsAsync<T>(path, null);
			_keepWaiting = true;
			load.Completed += (handle) =>
			{
				_keepWaiting = false;
				if (handle.Result != null)
				{
					_results = handle.Result.ToList();
					// On success the handle stays loaded, and the owner must call releaseAction to
					// free it.
					releaseAction = () =>
					{
						Addressables.Release(load);
					};
					onCompleted?.Invoke(_results, this);
				}
				else
				{
					// On a null result the handle is released at once and onError runs;
					// releaseAction stays null.
					_results = null;
					Addressables.Release(load);
					onError?.Invoke();
				}
			};
		}

		public static AddressableAssetLabel<T> LoadAsync(string path, OnCompleted onCompleted = null,
			OnError onError = null)
		{
			return new AddressableAssetLabel<T>(path, onCompleted, onError);
		}
	}

	/// <summary>
	/// Single-asset counterpart of the label loader, with the same rules for the waiting flag,
	/// release and errors.
	/// </summary>
	public class AddressableAsset<T> : ExAssetBase<T> where T : UnityEngine.Object
	{
		public delegate void OnCompleted(T result, AddressableAsset<T> loadData);

		public delegate void OnError();

		private bool _keepWaiting;

		public override bool keepWaiting
		{
			get { return _keepWaiting; }
		}

		private T _result;
		public T Result => _result;

		public Action releaseAction { get; private set; }

		public AddressableAsset(string path, OnCompleted onCompleted = null, OnError onError = null)
		{
			var load = Addressables.LoadAssetAsync<T>(path);
			_keepWaiting = true;
			load.Completed += (handle) =>
			{
				_keepWaiting = false;
				if (handle.Result != null)
				{
					_result = handle.Result;
					releaseAction = () =>
					{
						Addressables.Release(load);
					};
					onCompleted?.Invoke(_result, this);
				}
				else
				{
					_result = default(T);
					Addressables.Release(load);
					onError?.Invoke();
				}
			};
		}

		public static AddressableAsset<T> LoadAsync(string path, OnCompleted onCompleted = null,
			OnError onError = null)
		{
			return new AddressableAsset<T>(path, onCompleted, onError);
		}
	}
	
	/// <summary>
	/// Empty base that derives from CustomYieldInstruction; subclasses supply keepWaiting.
	/// </summary>
	public abstract class ExAssetBase<T> : UnityEngine.CustomYieldInstruction where T : UnityEngine.Object
	{
	}
}
