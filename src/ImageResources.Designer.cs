/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {
	
	private static global::System.Resources.ResourceManager resourceMan;
	
	private static global::System.Globalization.CultureInfo resourceCulture;
	
	internal ImageResources() {
	}
	
	/// <summary>
	///   Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager GetResourceManager() {
		if (object.ReferenceEquals(resourceMan, null)) {
			global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DRAVONIX_Export_Invoice_NORVALIX.p", typeof(ImageResources).Assembly);
			resourceMan = temp;
		}
		return resourceMan;
	}
	
	/// <summary>
	///   Returns the culture used for resource lookups.
	/// </summary>
	internal static global::System.Globalization.CultureInfo GetResourceCulture() {
		return resourceCulture;
	}
	
	/// <summary>
	///   Overrides the culture used for resource lookups.
	/// </summary>
	internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
		resourceCulture = value;
	}
	
	/// <summary>
	///   Looks up a localized resource of type System.Drawing.Bitmap.
	/// </summary>
	internal static System.Drawing.Bitmap GetFileIcon() {
		object obj = GetResourceManager().GetObject("btnFile", resourceCulture);
		return ((System.Drawing.Bitmap)(obj));
	}
	
	/// <summary>
	///   Looks up a localized resource of type System.Drawing.Bitmap.
	/// </summary>
	internal static System.Drawing.Bitmap GetFolderIcon() {
		object obj = GetResourceManager().GetObject("btnFolder", resourceCulture);
		return ((System.Drawing.Bitmap)(obj));
	}
}
