using System;
using System.Reflection;

namespace Dranonor.Extensions
{
	public static class DeepCopyClass
	{
		/// <summary>
		/// Needs a parameterless constructor, public or not. Field values are copied as they are,
		/// so reference-typed fields are shared with the copy.
		/// </summary>
		public static T DeepCopy<T>(this T self) where T : class
		{
			var copy = Activator.CreateInstance(typeof(T), true) as T;
			var fields = self.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

			foreach (var f in fields)
			{
				f.SetValue(copy, f.GetValue(self));
			}
			return copy;
		}
	}
}
