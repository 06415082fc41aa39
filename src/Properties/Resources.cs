/*
 * Exposes the assembly's embedded resources through a ResourceManager that is created on first
 * use, looking entries up under the Culture property when one is set. Kiddie and AllChannels each
 * fetch their named entry on every call.
 */
namespace ZenvaTia.Properties {
	
	
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				global::System.Resources.ResourceManager temp;
				
				// Created only on the first access; later calls reuse the stored manager.
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the embedded resource name, or each lookup fails.
					temp = new global::System.Resources.ResourceManager("ZenvaTia.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		internal static global::System.Drawing.Bitmap Kiddie {
			get {
				// A null resourceCulture means the current UI culture is used.
				object obj = ResourceManager.GetObject("Kiddie", resourceCulture);
				// A missing entry gives null, which the cast passes through; an entry of another
				// type makes it throw.
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static string AllChannels {
			get {
				return ResourceManager.GetString("AllChannels", resourceCulture);
			}
		}
	}
}
