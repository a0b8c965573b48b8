#pragma warning disable 1591

namespace SELDALIA.Droid {
	
	
	/// <summary>
	///  Resource to be processed by the Xamarin.MSBuild tasks
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.0.0.73")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public partial class Resource {
		
		public partial class Style {
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
