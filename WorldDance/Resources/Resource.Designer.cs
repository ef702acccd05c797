#pragma warning disable 1591

namespace WorldDance
{
	/// <summary>
	///  The app's resource ids. A string that OnlineVideos.Library's Resource also names keeps
	///  that number, so the library reads the app's string.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable
		{
			public static int Desource_search_noback = 2130968576;
			public static int Icon = 2130968577;
			public static int Icon_new = 2130968578;
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			public static int desource_menu_search = 2131099648;
			public static int searchlist = 2131099649;
			public static int searchtext = 2131099650;
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			public static int maintablayoutph = 2130903040;
			public static int showsearch = 2130903041;
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			public static int menu = 2131361792;
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			public static int Food = 2130837562;
			public static int Nunitobold = 2130837563;
			public static int Nunitomedium = 2130837564;
			public static int Primaryshowsfromblog = 2130837507;
			public static int SelectedTab = 2130837565;
			public static int TabColor = 2130837566;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
