#pragma warning disable 1591

namespace OnlineVideos.Library {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f050036
			public static int AdRotator = 2130837558;
			
			// aapt resource value: 0x7f050013
			public static int AdVisible = 2130837523;
			
			// aapt resource value: 0x7f050001
			public static int ApplicationName = 2130837505;
			
			// aapt resource value: 0x7f050031
			public static int AudioApp = 2130837553;
			
			// aapt resource value: 0x7f050024
			public static int AudioPivotTitle = 2130837540;
			
			// aapt resource value: 0x7f05000a
			public static int CastDetailPageName = 2130837514;
			
			// aapt resource value: 0x7f050010
			public static int CategoryPvt = 2130837520;
			
			// aapt resource value: 0x7f050017
			public static int CheckDetail = 2130837527;
			
			// aapt resource value: 0x7f05002d
			public static int ContextMenu = 2130837549;
			
			// aapt resource value: 0x7f050039
			public static int CricketDetail = 2130837561;
			
			// aapt resource value: 0x7f05001a
			public static int CricketDetails = 2130837530;
			
			// aapt resource value: 0x7f05000b
			public static int DetailPage = 2130837515;
			
			// aapt resource value: 0x7f050008
			public static int DetailPageName = 2130837512;
			
			// aapt resource value: 0x7f050033
			public static int DownloadPeople = 2130837555;
			
			// aapt resource value: 0x7f050034
			public static int DownloadShow = 2130837556;
			
			// aapt resource value: 0x7f05000c
			public static int FavoritePageName = 2130837516;
			
			// aapt resource value: 0x7f050000
			public static int Hello = 2130837504;
			
			// aapt resource value: 0x7f05000e
			public static int HistoryPageName = 2130837518;
			
			// aapt resource value: 0x7f050009
			public static int LiricsDetailPageName = 2130837513;
			
			// aapt resource value: 0x7f050025
			public static int LiricsPivotTitle = 2130837541;
			
			// aapt resource value: 0x7f050032
			public static int LoadAudioApp = 2130837554;
			
			// aapt resource value: 0x7f050037
			public static int PeopleInsertLimit = 2130837559;
			
			// aapt resource value: 0x7f05000d
			public static int PersonGalleryPopupPage = 2130837517;
			
			// aapt resource value: 0x7f050004
			public static int Primarypeoplefromblog = 2130837508;
			
			// aapt resource value: 0x7f050003
			public static int Primaryshowsfromblog = 2130837507;
			
			// aapt resource value: 0x7f050007
			public static int RingTonePageName = 2130837511;
			
			// aapt resource value: 0x7f050006
			public static int Secondarypeoplefromblog = 2130837510;
			
			// aapt resource value: 0x7f050005
			public static int Secondaryshowsfromblog = 2130837509;
			
			// aapt resource value: 0x7f050035
			public static int SettingsUrl = 2130837557;
			
			// aapt resource value: 0x7f050030
			public static int ShowParentalControl = 2130837552;
			
			// aapt resource value: 0x7f05002e
			public static int ShowUpgradePage = 2130837550;
			
			// aapt resource value: 0x7f050038
			public static int ShowsInsertLimit = 2130837560;
			
			// aapt resource value: 0x7f05002f
			public static int UpgradePageMessage = 2130837551;
			
			// aapt resource value: 0x7f05002c
			public static int VideoTitleName = 2130837548;
			
			// aapt resource value: 0x7f050011
			public static int castpnm = 2130837521;
			
			// aapt resource value: 0x7f050018
			public static int dtailcast = 2130837528;
			
			// aapt resource value: 0x7f050012
			public static int dtailchapter = 2130837522;
			
			// aapt resource value: 0x7f05001b
			public static int dtailcheat = 2130837531;
			
			// aapt resource value: 0x7f05000f
			public static int dtailsongs = 2130837519;
			
			// aapt resource value: 0x7f050019
			public static int filmography = 2130837529;
			
			// aapt resource value: 0x7f050002
			public static int hello = 2130837506;
			
			// aapt resource value: 0x7f050029
			public static int misappid = 2130837545;
			
			// aapt resource value: 0x7f050028
			public static int misuid = 2130837544;
			
			// aapt resource value: 0x7f05002b
			public static int mln = 2130837547;
			
			// aapt resource value: 0x7f050015
			public static int movies = 2130837525;
			
			// aapt resource value: 0x7f050026
			public static int prmh = 2130837542;
			
			// aapt resource value: 0x7f050027
			public static int productid = 2130837543;
			
			// aapt resource value: 0x7f050023
			public static int pvtFHStitlesFour = 2130837539;
			
			// aapt resource value: 0x7f050020
			public static int pvtFHStitlesOne = 2130837536;
			
			// aapt resource value: 0x7f050022
			public static int pvtFHStitlesThree = 2130837538;
			
			// aapt resource value: 0x7f050021
			public static int pvtFHStitlesTwo = 2130837537;
			
			// aapt resource value: 0x7f05001d
			public static int pvtTitleOne = 2130837533;
			
			// aapt resource value: 0x7f05001e
			public static int pvtTitleThree = 2130837534;
			
			// aapt resource value: 0x7f05001f
			public static int pvtTitleTwo = 2130837535;
			
			// aapt resource value: 0x7f05001c
			public static int pvtitmSongsTitle = 2130837532;
			
			// aapt resource value: 0x7f050016
			public static int ratingsongs = 2130837526;
			
			// aapt resource value: 0x7f05002a
			public static int readMore = 2130837546;
			
			// aapt resource value: 0x7f050014
			public static int songs = 2130837524;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}


#pragma warning restore 1591
