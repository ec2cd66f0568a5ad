/*
 * Reorders a transform among the siblings of a shared parent, and does nothing when the parents
 * differ.
 */
using UnityEngine;

namespace Dranonor.Extensions.UnityEngine
{
	public static class TransformExtensions
	{
		/// <summary>
		/// 指定されたトランスフォームの上にもってくる
		/// </summary>
		public static void MoveAbove( this Transform self, Transform reference )
		{
			if ( self.parent != reference.parent )
			{
				return;
			}
			var referenceIndex = reference.GetSiblingIndex();
			// When self is before the reference, removing self shifts the reference back one, so
			// the reference's old index puts self right after it. Otherwise index+1 is needed.
			// Example: self 1, reference 3 gives self 3, reference 2.
			self.SetSiblingIndex(referenceIndex + (self.GetSiblingIndex() < referenceIndex ? 0 : 1));
		}

		/// <summary>
		/// 指定されたトランスフォームの下にもってくる
		/// </summary>
		public static void MoveBelow( this Transform self, Transform reference )
		{
			if ( self.parent != reference.parent )
			{
				return;
			}
			var referenceIndex = reference.GetSiblingIndex();
			// Mirrors MoveAbove so self lands just before the reference; Max keeps the index from
			// going below zero.
			self.SetSiblingIndex(Mathf.Max(0, referenceIndex - (self.GetSiblingIndex() < referenceIndex ? 1 : 0)));
		}
	}
}
