/*
 * Reads and sets an Animator layer's current playback: the first clip's name, whether the current
 * state matches a name, and the state's normalized time. SetNowAnimeTime changes that time by
 * replaying the same state from a given point.
 */
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
  public static class AnimatorExtensions
  {
    /// <summary>
    /// 現在アニメーション名の取得
    /// </summary>
    public static string NowAnimeName( this Animator animator, int layerIndex = 0 )
    {
      AnimatorClipInfo[] animatorClipInfos = animator.GetCurrentAnimatorClipInfo(layerIndex);
      // When no clip is playing on the layer, an empty name is returned rather than indexing an
      // empty array.
      if ( animatorClipInfos.Length == 0 ) return "";
      return animatorClipInfos[ 0 ].clip.name;
    }

    /// <summary>
    /// 現在ステートが指定ステートかどうか
    /// </summary>
    public static bool CheckStateName( this Animator animator, string stateName, int layerIndex = 0 )
    {
      AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
      return animatorStateInfo.IsName(stateName);
    }

    /// <summary>
    /// 現在アニメーション時刻
    /// </summary>
    public static float NowAnimeTime( this Animator animator, int layerIndex = 0 )
    {
      AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
      // The integer part counts completed loops, so 2.25 means a quarter of the way into the third
      // pass.
      return animatorStateInfo.normalizedTime;
    }

    /// <summary>
    /// 現在アニメーション時刻をセット
    /// </summary>
    /// <param name="setTime">0～1 1は1周して0に戻る</param>
    public static void SetNowAnimeTime( this Animator animator, float setTime, int layerIndex = 0 )
    {
      AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(layerIndex);
      // Playing the current state's full-path hash restarts it at setTime. Layer -1 lets the
      // Animator pick the layer holding that state, not necessarily layerIndex.
      animator.Play(animatorStateInfo.fullPathHash, -1, setTime);
    }
  }
}
