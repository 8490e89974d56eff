/*
 * Gives typed access to the resources embedded under the name "ixdaDex.Properties.Resources" in
 * this assembly. It creates one ResourceManager on first use and caches it in a static field. It
 * also keeps a culture value that callers can set and read back.
 */
using System.Reflection;
using System.Resources;

namespace ixdaDex.Properties
{
	/// <summary>
	///   一个强类型的资源类，用于查找本地化的字符串等。
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class Resources
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		/// <summary>
		///   返回此类使用的缓存的 ResourceManager 实例。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// There is no lock, so two threads that reach this at the same time can each build
				// a manager. The last assignment is the one that stays cached.
				if ((resourceMan == null))
				{
					// The base name must match the embedded .resources name, or lookups will fail
					// to find anything.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ixdaDex.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   使用此强类型资源类，为所有资源查找
		///   重写当前线程的 CurrentUICulture 属性。
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				// Returns null until a caller sets it.
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
	}
}
