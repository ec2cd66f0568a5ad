/*
 * Creates a new instance of the object's runtime type, even through a non-public constructor, and
 * copies every instance field declared at each level of its class hierarchy. Fields are assigned
 * as-is, so reference-typed fields point to the same objects as the source.
 */
using System;
using System.Reflection;

namespace Dranonor.Extensions
{
	public static class DeepCopyClass
	{
		public static T DeepCopy<T>(this T self) where T : class
		{
			var copy = Activator.CreateInstance(self.GetType(), true) as T;
			for (var type = self.GetType(); type != null; type = type.BaseType)
			{
				var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

				foreach (var f in fields)
				{
					f.SetValue(copy, f.GetValue(self));
				}
			}
			return copy;
		}
	}
}
