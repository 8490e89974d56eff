/*
 * Fills every public field of a type, found by metadata token in this assembly's manifest module,
 * with delegates whose target methods are also found by token.
 */
namespace DelegateBinding
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	internal class ProxyDelegateBinder
	{
		internal delegate void ObjectCallback(object o);

		internal static Module ManifestModule = typeof(ProxyDelegateBinder).Assembly.ManifestModule;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindFields(int typemdt)
		{
			Type type = ManifestModule.ResolveType(0x2000000 + typemdt);
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				// Each method token is the field's own token plus a fixed offset. The resolved
				// type is used as the delegate type, so it must derive from MulticastDelegate, and
				// SetValue with a null target requires static fields.
				MethodInfo m = (MethodInfo)ManifestModule.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				fieldInfo.SetValue(null, (MulticastDelegate)Delegate.CreateDelegate(type, m));
			}
		}
	}
}
