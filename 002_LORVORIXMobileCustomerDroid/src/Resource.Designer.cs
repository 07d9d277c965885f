#pragma warning disable 1591

namespace LORVORIX.MobileCustomer.Droid
{
	public partial class Resource
	{		

		public partial class Layout
		{

			// aapt resource value: 0x7f0c0000
			public const int Tabbar = 2131492864;

			// aapt resource value: 0x7f0c0001
			public const int Toolbar = 2131492865;

			static Layout ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Layout ()
			{
			}
		}

		public partial class String
		{

			// aapt resource value: 0x7f110000
			public const int calories = 2131820544;

			// aapt resource value: 0x7f110001
			public const int completed = 2131820545;

			// aapt resource value: 0x7f110002
			public const int kilometers = 2131820546;

			// aapt resource value: 0x7f110003
			public const int miles = 2131820547;

			// aapt resource value: 0x7f110004
			public const int percentt = 2131820548;

			static String ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private String ()
			{
			}
		}

		public partial class Style
		{
			
			static Style ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Style ()
			{
			}
		}
	}
}
#pragma warning restore 1591
