#pragma warning disable 1591

namespace WelroNia.Client.Android
{
	/// <summary>
	///  Aggregates Resources from Core
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		/// <summary>
		/// Update all resource ids.
		/// </summary>
		public static void UpdateIdValues()
		{
			global::WelroNia.Core.Android.Resource.String.ApplicationName = global::WelroNia.Client.Android.Resource.String.ApplicationName;
			global::WelroNia.Core.Android.Resource.String.Hello = global::WelroNia.Client.Android.Resource.String.Hello;
			global::WelroNia.WebDAV.Android.Resource.String.ApplicationName = global::WelroNia.Client.Android.Resource.String.ApplicationName;
			global::WelroNia.WebDAV.Android.Resource.String.Hello = global::WelroNia.Client.Android.Resource.String.Hello;
			global::Mobile.Signaling.Android.Resource.String.ApplicationName = global::WelroNia.Client.Android.Resource.String.ApplicationName;
			global::Mobile.Signaling.Android.Resource.String.Hello = global::WelroNia.Client.Android.Resource.String.Hello;
		}
		
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int TitleText = 2130771968;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f050002
			public const int backgroundmaincolor = 2131034114;
			
			// aapt resource value: 0x7f050000
			public const int black = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int white = 2131034113;
			
			// aapt resource value: 0x7f050003
			public const int windowtitlecolor = 2131034115;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Dimension
		{
			
			// aapt resource value: 0x7f060000
			public const int width_for_largescreens = 2131099648;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int AlignmentGrid = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ApplicationIcon = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ApplicationLogo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int FileTypes_bmp = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int FileTypes_doc = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int FileTypes_docx = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int FileTypes_eps = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int FileTypes_folder = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int FileTypes_folder_always_shared = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int FileTypes_folder_shared = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int FileTypes_gif = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int FileTypes_ico = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int FileTypes_jpg = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int FileTypes_Lync = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int FileTypes_mdb = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int FileTypes_mp3 = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int FileTypes_mpp = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int FileTypes_one = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int FileTypes_onex = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int FileTypes_pdf = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int FileTypes_png = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int FileTypes_ppt = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int FileTypes_pptx = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int FileTypes_pst = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int FileTypes_pubx = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int FileTypes_sln = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int FileTypes_swf = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int FileTypes_tga = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int FileTypes_tiff = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int FileTypes_txt = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int FileTypes_unknown = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int FileTypes_vid = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int FileTypes_vsd = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int FileTypes_wav = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int FileTypes_xls = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int FileTypes_xlsx = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int FileTypes_xsn = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int FileTypes_zip = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int gradient_btn_disabled = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int gradient_btn_normal = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int gradient_btn_pressed = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int gradient_btn_selector = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int gradient_cell_bg = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int gradient_menu_bg = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int menu_add = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int menu_button = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int menu_camera = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int menu_connections = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int menu_edit = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int menu_info = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int menu_movie = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int menu_new_folder = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int menu_photos = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int menu_refresh = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int menu_settings = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int menu_storage = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int menu_upload = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int Operations_About = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int Operations_AddDomain = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int Operations_AddFile = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int Operations_AddPhoto = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int Operations_AddVideo = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int Operations_Close = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int Operations_InviteWithMail = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int Operations_InviteWitoutMail = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int Operations_LocalStorage = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int Operations_MoreMenuItems = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int Operations_NewFolder = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int Operations_Refresh = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int Operations_Save = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int Operations_Send = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int Operations_Settings = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int Operations_ShareAddItem = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int Operations_Video_CaptureVideo = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int Operations_Video_Pause = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int Operations_Video_Play = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int Operations_Video_Stop = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int PhotoSyncLogo = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int question_mark = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int round_button = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int SplashPicture = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int Tiles_FlipCycleTileLarge = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int Tiles_FlipCycleTileMedium = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int Tiles_FlipCycleTileSmall = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int Tiles_IconicTileMediumLarge = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int Tiles_IconicTileSmall = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int icon = 2130837590;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f090008
			public const int AppVersion = 2131296264;
			
			// aapt resource value: 0x7f090053
			public const int DomainLayout = 2131296339;
			
			// aapt resource value: 0x7f090019
			public const int Heading = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int List = 2131296282;
			
			// aapt resource value: 0x7f090016
			public const int RightColumn = 2131296278;
			
			// aapt resource value: 0x7f09000c
			public const int SupportUrl = 2131296268;
			
			// aapt resource value: 0x7f090017
			public const int Text1 = 2131296279;
			
			// aapt resource value: 0x7f090018
			public const int Text2 = 2131296280;

			// aapt resource value: 0x7f090003
			public const int appLogo = 2131296259;
			
			// aapt resource value: 0x7f090005
			public const int appName = 2131296261;
			
			// aapt resource value: 0x7f09003c
			public const int body = 2131296316;
			
			// aapt resource value: 0x7f09002b
			public const int btnAboutApp = 2131296299;
			
			// aapt resource value: 0x7f090029
			public const int btnAddDomain = 2131296297;
			
			// aapt resource value: 0x7f090043
			public const int btnBrowse = 2131296323;
			
			// aapt resource value: 0x7f09001e
			public const int btnCancel = 2131296286;
			
			// aapt resource value: 0x7f090030
			public const int btnOk = 2131296304;
			
			// aapt resource value: 0x7f09002a
			public const int btnPhotoSyncDomain = 2131296298;
			
			// aapt resource value: 0x7f09003b
			public const int btnPinEnter = 2131296315;
			
			// aapt resource value: 0x7f090052
			public const int btnShare = 2131296338;
			
			// aapt resource value: 0x7f090054
			public const int cbDomainUploadEnable = 2131296340;
			
			// aapt resource value: 0x7f09004f
			public const int cbNotificationCheck = 2131296335;
			
			// aapt resource value: 0x7f090046
			public const int cbSendEntryNotification = 2131296326;
			
			// aapt resource value: 0x7f09004b
			public const int cbUseWifiOnlyForSync = 2131296331;
			
			// aapt resource value: 0x7f09003a
			public const int confirm_pin = 2131296314;
			
			// aapt resource value: 0x7f090063
			public const int connections_button = 2131296355;
			
			// aapt resource value: 0x7f090047
			public const int domains_list = 2131296327;
			
			// aapt resource value: 0x7f090011
			public const int editDomainName = 2131296273;
			
			// aapt resource value: 0x7f090014
			public const int editDomainPassword = 2131296276;
			
			// aapt resource value: 0x7f090012
			public const int editDomainUrl = 2131296274;
			
			// aapt resource value: 0x7f090013
			public const int editDomainUsername = 2131296275;
			
			// aapt resource value: 0x7f090045
			public const int editMessageText = 2131296325;
			
			// aapt resource value: 0x7f090042
			public const int editTargetMail = 2131296322;

			// aapt resource value: 0x7f090055
			public const int editTextNewName = 2131296341;
			
			// aapt resource value: 0x7f09004e
			public const int editUserNameInput = 2131296334;
			
			// aapt resource value: 0x7f09002d
			public const int imgButton = 2131296301;
			
			// aapt resource value: 0x7f090022
			public const int imgFileIcon = 2131296290;
			
			// aapt resource value: 0x7f09002e
			public const int layoutInner = 2131296302;
			
			// aapt resource value: 0x7f09002c
			public const int layoutMenuItem = 2131296300;
			
			// aapt resource value: 0x7f090021
			public const int llItem = 2131296289;
			
			// aapt resource value: 0x7f090061
			public const int make_movie_button = 2131296353;
			
			// aapt resource value: 0x7f090060
			public const int make_photo_button = 2131296352;
			
			// aapt resource value: 0x7f09000d
			public const int menu_top_button = 2131296269;
			
			// aapt resource value: 0x7f09005c
			public const int menubtnAboutApp = 2131296348;
			
			// aapt resource value: 0x7f09005a
			public const int menubtnAddDomain = 2131296346;
			
			// aapt resource value: 0x7f09005b
			public const int menubtnSettings = 2131296347;
			
			// aapt resource value: 0x7f09003d
			public const int message = 2131296317;
			
			// aapt resource value: 0x7f09005d
			public const int new_folder_button = 2131296349;
			
			// aapt resource value: 0x7f090039
			public const int pin = 2131296313;
			
			// aapt resource value: 0x7f09001d
			public const int progressBarDownloading = 2131296285;
			
			// aapt resource value: 0x7f090020
			public const int progressBarUploading = 2131296288;
			
			// aapt resource value: 0x7f09005e
			public const int refresh_button = 2131296350;
			
			// aapt resource value: 0x7f090000
			public const int scroll = 2131296256;
			
			// aapt resource value: 0x7f09000f
			public const int scrollView1 = 2131296271;

			// aapt resource value: 0x7f090040
			public const int spinnerPeriods = 2131296320;
			
			// aapt resource value: 0x7f090062
			public const int storage_button = 2131296354;

			// aapt resource value: 0x7f090001
			public const int tableLayout1 = 2131296257;
			
			// aapt resource value: 0x7f090056
			public const int tableRow0 = 2131296342;
			
			// aapt resource value: 0x7f090002
			public const int tableRow1 = 2131296258;

			// aapt resource value: 0x7f090004
			public const int tableRow2 = 2131296260;
			
			// aapt resource value: 0x7f090006
			public const int tableRow3 = 2131296262;

			// aapt resource value: 0x7f090007
			public const int tableRow4 = 2131296263;
			
			// aapt resource value: 0x7f090009
			public const int tableRow5 = 2131296265;
			
			// aapt resource value: 0x7f09000b
			public const int tableRow6 = 2131296267;
			
			// aapt resource value: 0x7f09002f
			public const int task_panel = 2131296303;
			
			// aapt resource value: 0x7f090010
			public const int textView2 = 2131296272;
			
			// aapt resource value: 0x7f09000e
			public const int title = 2131296270;
			
			// aapt resource value: 0x7f090026
			public const int tvwCreationDate = 2131296294;
			
			// aapt resource value: 0x7f090033
			public const int tvwDomainName = 2131296307;
			
			// aapt resource value: 0x7f090027
			public const int tvwDomainTitle = 2131296295;
			
			// aapt resource value: 0x7f09001b
			public const int tvwDownloadProgressTitle = 2131296283;
			
			// aapt resource value: 0x7f090059
			public const int tvwEntryName = 2131296345;
			
			// aapt resource value: 0x7f090038
			public const int tvwError = 2131296312;
			
			// aapt resource value: 0x7f090015
			public const int tvwErrorText = 2131296277;
			
			// aapt resource value: 0x7f09003f
			public const int tvwFileName = 2131296319;
			
			// aapt resource value: 0x7f09001c
			public const int tvwFileNameText = 2131296284;
			
			// aapt resource value: 0x7f090024
			public const int tvwFileType = 2131296292;
			
			// aapt resource value: 0x7f090050
			public const int tvwFullName = 2131296336;
			
			// aapt resource value: 0x7f090051
			public const int tvwInvitedOn = 2131296337;
			
			// aapt resource value: 0x7f09000a
			public const int tvwMainCopyright = 2131296266;
			
			// aapt resource value: 0x7f090023
			public const int tvwName = 2131296291;
			
			// aapt resource value: 0x7f090036
			public const int tvwPhotoName = 2131296310;
			
			// aapt resource value: 0x7f090032
			public const int tvwPhotoUploadingDomain = 2131296306;
			
			// aapt resource value: 0x7f090034
			public const int tvwPhotoUploadingPhoto = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int tvwPhotoUploadingSyncUnavailable = 2131296309;
			
			// aapt resource value: 0x7f090037
			public const int tvwPinLengthInfo = 2131296311;
			
			// aapt resource value: 0x7f090028
			public const int tvwRelativePath = 2131296296;
			
			// aapt resource value: 0x7f090049
			public const int tvwSelectDomainsHint = 2131296329;
			
			// aapt resource value: 0x7f09004a
			public const int tvwSelectDomainsNoDomains = 2131296330;
			
			// aapt resource value: 0x7f090048
			public const int tvwSelectDomainsTitle = 2131296328;
			
			// aapt resource value: 0x7f090041
			public const int tvwSendEntryMail = 2131296321;
			
			// aapt resource value: 0x7f090044
			public const int tvwSendEntryMessage = 2131296324;

			// aapt resource value: 0x7f09003e
			public const int tvwSendEntryTitle = 2131296318;
			
			// aapt resource value: 0x7f09004c
			public const int tvwShareItemTitle = 2131296332;
			
			// aapt resource value: 0x7f09004d
			public const int tvwShareItemUserName = 2131296333;
			
			// aapt resource value: 0x7f090025
			public const int tvwSize = 2131296293;
			
			// aapt resource value: 0x7f090057
			public const int tvwSizeAndCreationDate = 2131296343;
			
			// aapt resource value: 0x7f09001f
			public const int tvwUploadTitle = 2131296287;
			
			// aapt resource value: 0x7f090031
			public const int tvwUploadingTitle = 2131296305;
			
			// aapt resource value: 0x7f090058
			public const int tvwVersionsTitle = 2131296344;
			
			// aapt resource value: 0x7f09005f
			public const int upload_file_button = 2131296351;
			
			// aapt resource value: 0x7f090064
			public const int action_add_file = 2131296356;
			
			// aapt resource value: 0x7f090065
			public const int action_add_folder = 2131296357;
			
			// aapt resource value: 0x7f090066
			public const int action_add_photo = 2131296358;
			
			// aapt resource value: 0x7f090067
			public const int action_add_video = 2131296359;
			
			// aapt resource value: 0x7f090068
			public const int action_connections = 2131296360;
			
			// aapt resource value: 0x7f090069
			public const int action_more = 2131296361;
			
			// aapt resource value: 0x7f09006a
			public const int action_refresh = 2131296362;
			
			// aapt resource value: 0x7f09006b
			public const int action_show_local_storage = 2131296363;
			
			// aapt resource value: 0x7f09006c
			public const int AddUserButton = 2131296364;
			
			// aapt resource value: 0x7f09006d
			public const int BrowseContactsButton = 2131296365;
			
			// aapt resource value: 0x7f09006e
			public const int btn_photo_uploading_cancel = 2131296366;
			
			// aapt resource value: 0x7f09006f
			public const int btnAdd = 2131296367;
			
			// aapt resource value: 0x7f090070
			public const int btnCancelRename = 2131296368;
			
			// aapt resource value: 0x7f090071
			public const int CancelButton = 2131296369;
			
			// aapt resource value: 0x7f090072
			public const int CbSendNotification = 2131296370;
			
			// aapt resource value: 0x7f090073
			public const int CbUseWifiOnlyToUploadPictures = 2131296371;
			
			// aapt resource value: 0x7f090074
			public const int confirmPin = 2131296372;
			
			// aapt resource value: 0x7f090075
			public const int ct_main_bar_title = 2131296373;
			
			// aapt resource value: 0x7f090076
			public const int currentPath = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int domainList = 2131296375;
			
			// aapt resource value: 0x7f090078
			public const int downloadButtonOk = 2131296376;
			
			// aapt resource value: 0x7f090079
			public const int downloadFileTitle = 2131296377;
			
			// aapt resource value: 0x7f09007a
			public const int downloadProgressBar = 2131296378;
			
			// aapt resource value: 0x7f09007b
			public const int EdtShareUser = 2131296379;
			
			// aapt resource value: 0x7f09007c
			public const int enterPin = 2131296380;
			
			// aapt resource value: 0x7f09007d
			public const int entriesListView = 2131296381;
			
			// aapt resource value: 0x7f09007e
			public const int FolderContentListItem_Date = 2131296382;
			
			// aapt resource value: 0x7f09007f
			public const int FolderContentListItem_Icon = 2131296383;
			
			// aapt resource value: 0x7f090080
			public const int FolderContentListItem_Info = 2131296384;
			
			// aapt resource value: 0x7f090081
			public const int FolderContentListItem_Name = 2131296385;
			
			// aapt resource value: 0x7f090082
			public const int FolderContentListItem_Size = 2131296386;
			
			// aapt resource value: 0x7f090083
			public const int FolderContentListItem_Type = 2131296387;
			
			// aapt resource value: 0x7f090084
			public const int folderName = 2131296388;
			
			// aapt resource value: 0x7f090085
			public const int LlUploadingDomains = 2131296389;
			
			// aapt resource value: 0x7f090086
			public const int lvFolders = 2131296390;
			
			// aapt resource value: 0x7f090087
			public const int menu_item_about = 2131296391;
			
			// aapt resource value: 0x7f090088
			public const int menu_item_add = 2131296392;
			
			// aapt resource value: 0x7f090089
			public const int menu_item_settings = 2131296393;
			
			// aapt resource value: 0x7f09008a
			public const int photo_uploading_progress_bar = 2131296394;
			
			// aapt resource value: 0x7f09008b
			public const int SaveButton = 2131296395;
			
			// aapt resource value: 0x7f09008c
			public const int SendButton = 2131296396;
			
			// aapt resource value: 0x7f09008d
			public const int SendPeriodsSpinner = 2131296397;
			
			// aapt resource value: 0x7f09008e
			public const int SharingInfosList = 2131296398;
			
			// aapt resource value: 0x7f09008f
			public const int SI_Date = 2131296399;
			
			// aapt resource value: 0x7f090090
			public const int SI_Name = 2131296400;
			
			// aapt resource value: 0x7f090091
			public const int tvAboutAppVersion = 2131296401;
			
			// aapt resource value: 0x7f090092
			public const int tvDomainName = 2131296402;
			
			// aapt resource value: 0x7f090093
			public const int tvDomainTitle = 2131296403;
			
			// aapt resource value: 0x7f090094
			public const int tvw_photo_automated_backup = 2131296404;
			
			// aapt resource value: 0x7f090095
			public const int tvw_photo_uploading = 2131296405;
			
			// aapt resource value: 0x7f090096
			public const int tvw_photo_uploading_phone_folder = 2131296406;
			
			// aapt resource value: 0x7f090097
			public const int tvw_photo_uploading_phone_folder_value = 2131296407;
			
			// aapt resource value: 0x7f090098
			public const int tvw_photo_uploading_photo_name = 2131296408;
			
			// aapt resource value: 0x7f090099
			public const int tvw_photo_uploading_warning = 2131296409;
			
			// aapt resource value: 0x7f09009a
			public const int TvwEmpty = 2131296410;
			
			// aapt resource value: 0x7f09009b
			public const int TvwError = 2131296411;
			
			// aapt resource value: 0x7f09009c
			public const int TvwFileName = 2131296412;
			
			// aapt resource value: 0x7f09009d
			public const int TvwHeader = 2131296413;
			
			// aapt resource value: 0x7f09009e
			public const int txtDomain = 2131296414;
			
			// aapt resource value: 0x7f09009f
			public const int txtFileName = 2131296415;
			
			// aapt resource value: 0x7f0900a0
			public const int txtPassword = 2131296416;
			
			// aapt resource value: 0x7f0900a1
			public const int txtRelativePath = 2131296417;
			
			// aapt resource value: 0x7f0900a2
			public const int TxtSendMessage = 2131296418;
			
			// aapt resource value: 0x7f0900a3
			public const int txtTitle = 2131296419;
			
			// aapt resource value: 0x7f0900a4
			public const int txtUserName = 2131296420;
			
			// aapt resource value: 0x7f0900a5
			public const int txtWarn = 2131296421;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int AboutApp = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int CaptureVideoView = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int CustomTitle = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int DomainEdit = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int DomainListItem = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int DomainsView = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int FileDownloadView = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int FileUploadView = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int FolderContentItem = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int FolderContentView = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int LocalFolderContentView = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int MenuBottom = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int MenuBottomItem = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int MenuBottomResizable = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int OkCancelMenuBottom = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int OkCancelMenuBottomFullWidth = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int OkCancelMenuBottomOld = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int PhotoUploadingView = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int PinCodeView = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int progress_dialog = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int round_button = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int SendEntryView = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int Settings = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int ShareItemView = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int SharingListItem = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int SharingView = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int SharingViewOld = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int ShortDomainCheckableListItem = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int SimpleTextInput = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int Splash = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int VersionItem = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int VersionsView = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int AboutAppLayout = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int CustomTitleBarLayout = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int domain_edit = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int DomainCheckListItem = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int EditBoxDialog = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int file_upload = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int FileDownloadDialog = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int folder_content = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int FolderContentListItem = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int FolderView = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int Main = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int PhotoUploadingActivity = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int PinActivity = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int SendEntry = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int ShareItemWindow = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int SharingInfo = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int SharingInfoListItem = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int UploadingSettings = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int VersionListItem = 2130903090;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f080000
			public const int DomainMenu = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int FolderContentMenu = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int options_menu_domain_list = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int options_menu_folder_content = 2131230723;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f04004b
			public const int About_Version = 2130968651;
			
			// aapt resource value: 0x7f0400d5
			public const int Activity_NotFoundError = 2130968789;
			
			// aapt resource value: 0x7f040005
			public const int AppBarButtonText = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int AppBarMenuItemText = 2130968582;
			
			// aapt resource value: 0x7f040013
			public const int App_DonwloadingContent = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int App_IncorrectCredentials = 2130968596;
			
			// aapt resource value: 0x7f0400d6
			public const int App_IncorrectCredentialsOrServerInaccessible = 2130968790;
			
			// aapt resource value: 0x7f040015
			public const int App_ServerInaccessible = 2130968597;
			
			// aapt resource value: 0x7f04008a
			public const int ApplicationLockedMessage = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int ApplicationLockedTitle = 2130968715;
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040004
			public const int ApplicationTitle = 2130968580;
			
			// aapt resource value: 0x7f04008c
			public const int Back = 2130968716;
			
			// aapt resource value: 0x7f0400e5
			public const int CameraRollFolderName = 2130968805;
			
			// aapt resource value: 0x7f0400d3
			public const int Cancel = 2130968787;
			
			// aapt resource value: 0x7f040051
			public const int CaptureVideo_NoCamera = 2130968657;
			
			// aapt resource value: 0x7f04004d
			public const int CaptureVideo_Pause = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int CaptureVideo_Play = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int CaptureVideo_Record = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int CaptureVideo_Stop = 2130968656;
			
			// aapt resource value: 0x7f04008d
			public const int ConfirmRemove = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int ContextMenuCancel = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int ContextMenuDownload = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int ContextMenuHeader = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int ContextMenuOpen = 2130968721;
			
			// aapt resource value: 0x7f040092
			public const int ContextMenuRemove = 2130968722;
			
			// aapt resource value: 0x7f040093
			public const int ContextMenuRename = 2130968723;
			
			// aapt resource value: 0x7f040094
			public const int ContextMenuSend = 2130968724;
			
			// aapt resource value: 0x7f040095
			public const int ContextMenuShare = 2130968725;
			
			// aapt resource value: 0x7f040096
			public const int ContextMenuVersions = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int DomainDescrCannotBeEmptyMessage = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int DomainDescrCannotBeEmptyTitle = 2130968728;
			
			// aapt resource value: 0x7f040099
			public const int DomainDetailsAdd = 2130968729;
			
			// aapt resource value: 0x7f04009a
			public const int DomainDetailsAddress = 2130968730;
			
			// aapt resource value: 0x7f04009b
			public const int DomainDetailsCancel = 2130968731;
			
			// aapt resource value: 0x7f04009c
			public const int DomainDetailsDescription = 2130968732;
			
			// aapt resource value: 0x7f04009d
			public const int DomainDetailsPassword = 2130968733;
			
			// aapt resource value: 0x7f04009e
			public const int DomainDetailsUpdate = 2130968734;
			
			// aapt resource value: 0x7f04009f
			public const int DomainDetailsUser = 2130968735;
			
			// aapt resource value: 0x7f0400a5
			public const int DomainTableCellDelete = 2130968741;
			
			// aapt resource value: 0x7f0400a6
			public const int DomainTableCellEdit = 2130968742;
			
			// aapt resource value: 0x7f0400a7
			public const int DomainWithThisDescrAlreadyExists = 2130968743;
			
			// aapt resource value: 0x7f040063
			public const int Domain_FieldsEmpty = 2130968675;
			
			// aapt resource value: 0x7f0400a0
			public const int DomainsViewAboutIpad = 2130968736;
			
			// aapt resource value: 0x7f0400a1
			public const int DomainsViewAddIpad = 2130968737;
			
			// aapt resource value: 0x7f0400a2
			public const int DomainsViewClickToAdd = 2130968738;
			
			// aapt resource value: 0x7f0400a3
			public const int DomainsViewEmptyList = 2130968739;
			
			// aapt resource value: 0x7f0400a4
			public const int DomainsViewSettingsIpad = 2130968740;
			
			// aapt resource value: 0x7f040058
			public const int Domains_About = 2130968664;
			
			// aapt resource value: 0x7f04000d
			public const int Domains_Add = 2130968589;
			
			// aapt resource value: 0x7f04005a
			public const int Domains_DomainSettings = 2130968666;
			
			// aapt resource value: 0x7f04005f
			public const int Domains_Edit = 2130968671;
			
			// aapt resource value: 0x7f04000a
			public const int Domains_Hint = 2130968586;
			
			// aapt resource value: 0x7f04005b
			public const int Domains_Name = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int Domains_Password = 2130968668;
			
			// aapt resource value: 0x7f040059
			public const int Domains_PhotoSync = 2130968665;
			
			// aapt resource value: 0x7f040060
			public const int Domains_Remove = 2130968672;
			
			// aapt resource value: 0x7f04001e
			public const int Domains_RemoveConfirmation = 2130968606;
			
			// aapt resource value: 0x7f040049
			public const int Domains_Save = 2130968649;
			
			// aapt resource value: 0x7f0400d7
			public const int Domains_ShowLocalStorageConfirmation = 2130968791;
			
			// aapt resource value: 0x7f04000b
			public const int Domains_Title = 2130968587;
			
			// aapt resource value: 0x7f04005d
			public const int Domains_Url = 2130968669;

			// aapt resource value: 0x7f04005e
			public const int Domans_Username = 2130968670;
			
			// aapt resource value: 0x7f04004c
			public const int DownloadProgress_Cancel = 2130968652;
			
			// aapt resource value: 0x7f040032
			public const int DownloadProgress_Title = 2130968626;
			
			// aapt resource value: 0x7f0400a8
			public const int EmailNotValidMessage = 2130968744;
			
			// aapt resource value: 0x7f0400a9
			public const int EmailNotValidTitle = 2130968745;
			
			// aapt resource value: 0x7f040027
			public const int Enum_SendEntryPeriod_Day = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int Enum_SendEntryPeriod_HalfAYear = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int Enum_SendEntryPeriod_Month = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int Enum_SendEntryPeriod_Week = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int Enum_SendEntryPeriod_Year = 2130968619;
			
			// aapt resource value: 0x7f040062
			public const int Error_EmptyString = 2130968674;
			
			// aapt resource value: 0x7f040047
			public const int Error_InvalidFileName = 2130968647;
			
			// aapt resource value: 0x7f040064
			public const int Error_TransferFailed = 2130968676;
			
			// aapt resource value: 0x7f0400aa
			public const int FolderContentPreviewSelectForPreview = 2130968746;
			
			// aapt resource value: 0x7f0400ab
			public const int FolderContentViewEmptyList = 2130968747;
			
			// aapt resource value: 0x7f04001d
			public const int FolderContent_Add = 2130968605;
			
			// aapt resource value: 0x7f04003d
			public const int FolderContent_AddPhoto = 2130968637;
			
			// aapt resource value: 0x7f040046
			public const int FolderContent_AddVideo = 2130968646;
			
			// aapt resource value: 0x7f040061
			public const int FolderContent_Connections = 2130968673;
			
			// aapt resource value: 0x7f040034
			public const int FolderContent_Download = 2130968628;
			
			// aapt resource value: 0x7f040031
			public const int FolderContent_FolderSize = 2130968625;
			
			// aapt resource value: 0x7f04003e
			public const int FolderContent_LocalStorage = 2130968638;
			
			// aapt resource value: 0x7f04004a
			public const int FolderContent_NewFolder = 2130968650;
			
			// aapt resource value: 0x7f04003f
			public const int FolderContent_Refresh = 2130968639;
			
			// aapt resource value: 0x7f040021
			public const int FolderContent_Remove = 2130968609;
			
			// aapt resource value: 0x7f040024
			public const int FolderContent_RemoveConfirmation = 2130968612;
			
			// aapt resource value: 0x7f040022
			public const int FolderContent_Rename = 2130968610;
			
			// aapt resource value: 0x7f040025
			public const int FolderContent_Send = 2130968613;
			
			// aapt resource value: 0x7f040023
			public const int FolderContent_Share = 2130968611;
			
			// aapt resource value: 0x7f04001f
			public const int FolderContent_ShareContent = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int FolderContent_ShareTitle = 2130968608;
			
			// aapt resource value: 0x7f040043
			public const int FolderContent_Versions = 2130968643;
			
			// aapt resource value: 0x7f040035
			public const int FolderContent_View = 2130968629;
			
						// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			// aapt resource value: 0x7f0400eb
			public const int IncorrectPinAttemptsLeft1 = 2130968811;
			
			// aapt resource value: 0x7f0400e6
			public const int IncorrectPinAttemptsLeft2 = 2130968806;
			
			// aapt resource value: 0x7f0400da
			public const int Loading_wait = 2130968794;
			
			// aapt resource value: 0x7f040033
			public const int LocalStorage = 2130968627;
			
			// aapt resource value: 0x7f040016
			public const int Main_Copyright = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int Main_Title = 2130968599;
			
			// aapt resource value: 0x7f0400ac
			public const int NewFolderFolderName = 2130968748;
			
			// aapt resource value: 0x7f0400ad
			public const int No = 2130968749;
			
			// aapt resource value: 0x7f0400dc
			public const int Notification_NewPhotosDetected_Description = 2130968796;
			
			// aapt resource value: 0x7f0400dd
			public const int Notification_NewPhotosDetected_Title = 2130968797;
			
			// aapt resource value: 0x7f0400ae
			public const int Ok = 2130968750;
			
			// aapt resource value: 0x7f0400e0
			public const int OpenFileWith = 2130968800;
			
			// aapt resource value: 0x7f040011
			public const int PhotoUploadingAgent_Description = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int PhotoUploadingAgent_Warning = 2130968594;
			
			// aapt resource value: 0x7f040019
			public const int PhotoUploading_Domain = 2130968601;
			
			// aapt resource value: 0x7f04001c
			public const int PhotoUploading_InfoMessage = 2130968604;
			
			// aapt resource value: 0x7f04001a
			public const int PhotoUploading_Photo = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int PhotoUploading_SyncUnavailable = 2130968603;
			
			// aapt resource value: 0x7f040018
			public const int PhotoUploading_Title = 2130968600;
			
			// aapt resource value: 0x7f0400af
			public const int PinMustBe5Chars = 2130968751;
			
			// aapt resource value: 0x7f0400b0
			public const int PinPinsDontMatch = 2130968752;
			
			// aapt resource value: 0x7f0400b1
			public const int PinViewConfirmPIN = 2130968753;
			
			// aapt resource value: 0x7f0400b2
			public const int PinViewEnterPIN = 2130968754;
			
			// aapt resource value: 0x7f0400b3
			public const int PinViewLogin = 2130968755;
			
			// aapt resource value: 0x7f040054
			public const int Pin_CopyMismatch = 2130968660;
			
			// aapt resource value: 0x7f040007
			public const int Pin_Enter = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int Pin_Hint = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int Pin_Title = 2130968585;
			
			// aapt resource value: 0x7f040055
			public const int Pin_TooShort = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int Pin_ValidationFailed = 2130968662;
			
			// aapt resource value: 0x7f0400b4
			public const int ProgressViewCancel = 2130968756;
			
			// aapt resource value: 0x7f0400b5
			public const int ProgressViewLoading = 2130968757;
			
			// aapt resource value: 0x7f0400b6
			public const int RemoveVersionMessage = 2130968758;
			
			// aapt resource value: 0x7f0400b7
			public const int RemoveVersionTitle = 2130968759;
			
			// aapt resource value: 0x7f0400b8
			public const int RenameFailed = 2130968760;
			
			// aapt resource value: 0x7f0400b9
			public const int RenameNewName = 2130968761;
			
			// aapt resource value: 0x7f040002
			public const int ResourceFlowDirection = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int ResourceLanguage = 2130968579;
			
			// aapt resource value: 0x7f0400ba
			public const int RestoreVersionMessage = 2130968762;
			
			// aapt resource value: 0x7f0400bb
			public const int RestoreVersionTitle = 2130968763;
			
			// aapt resource value: 0x7f04000e
			public const int SelectDomains_Hint = 2130968590;
			
			// aapt resource value: 0x7f040010
			public const int SelectDomains_NoDomains = 2130968592;
			
			// aapt resource value: 0x7f04000f
			public const int SelectDomains_Save = 2130968591;
			
			// aapt resource value: 0x7f04000c
			public const int SelectDomains_Title = 2130968588;
			
			// aapt resource value: 0x7f0400bc
			public const int SendEntryPeriod_Day = 2130968764;
			
			// aapt resource value: 0x7f0400bd
			public const int SendEntryPeriod_HalfAYear = 2130968765;
			
			// aapt resource value: 0x7f0400be
			public const int SendEntryPeriod_Month = 2130968766;
			
			// aapt resource value: 0x7f0400bf
			public const int SendEntryPeriod_Week = 2130968767;
			
			// aapt resource value: 0x7f0400c0
			public const int SendEntryPeriod_Year = 2130968768;
			
			// aapt resource value: 0x7f0400d4
			public const int SendEntry_BrowseEmail = 2130968788;
			
			// aapt resource value: 0x7f040048
			public const int SendEntry_Cancel = 2130968648;
			
			// aapt resource value: 0x7f04002c
			public const int SendEntry_Mail = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int SendEntry_Message = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int SendEntry_Notification = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int SendEntry_Period = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int SendEntry_Send = 2130968624;
			
			// aapt resource value: 0x7f040026
			public const int SendEntry_Title = 2130968614;
			
						// aapt resource value: 0x7f0400e1
			public const int SendFile_Title = 2130968801;
			
			// aapt resource value: 0x7f0400e2
			public const int SendFolder_Title = 2130968802;
			
			// aapt resource value: 0x7f0400c1
			public const int SendViewEmail = 2130968769;
			
			// aapt resource value: 0x7f0400c2
			public const int SendViewMessage = 2130968770;
			
			// aapt resource value: 0x7f0400c3
			public const int SendViewNotifyOnDownload = 2130968771;
			
			// aapt resource value: 0x7f0400c4
			public const int SendViewPeriod = 2130968772;
			
			// aapt resource value: 0x7f0400c5
			public const int ShareAddFailed = 2130968773;
			
			// aapt resource value: 0x7f0400c6
			public const int ShareAddFailedMessage = 2130968774;
			
			// aapt resource value: 0x7f0400c7
			public const int ShareAddName = 2130968775;
			
			// aapt resource value: 0x7f04003a
			public const int ShareItem_Close = 2130968634;

			// aapt resource value: 0x7f040038
			public const int ShareItem_Notification = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int ShareItem_Share = 2130968633;
			
			// aapt resource value: 0x7f040036
			public const int ShareItem_Title = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int ShareItem_UserName = 2130968631;
			
			// aapt resource value: 0x7f0400c8
			public const int ShareSendEmailNotification = 2130968776;
			
			// aapt resource value: 0x7f0400c9
			public const int ShareViewClickToAdd = 2130968777;
			
			// aapt resource value: 0x7f0400ca
			public const int ShareViewEmptyList = 2130968778;
			
			// aapt resource value: 0x7f0400cb
			public const int ShareViewRemove = 2130968779;
			
			// aapt resource value: 0x7f0400cc
			public const int ShareViewRemoveMessage = 2130968780;
			
			// aapt resource value: 0x7f040057
			public const int Sharing_Confirm = 2130968663;
			
			// aapt resource value: 0x7f040040
			public const int Sharing_Invite = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int Sharing_InviteAndMail = 2130968641;
			
			// aapt resource value: 0x7f04003c
			public const int Sharing_Remove = 2130968636;
			
			// aapt resource value: 0x7f04003b
			public const int Sharing_Title = 2130968635;
			
			// aapt resource value: 0x7f0400e7
			public const int SplashAppName = 2130968807;
			
			// aapt resource value: 0x7f0400cd
			public const int SplashCopyright = 2130968781;
			
			// aapt resource value: 0x7f0400ce
			public const int SplashVersion = 2130968782;
			
			// aapt resource value: 0x7f0400e8
			public const int StartSyncMessage = 2130968808;
			
			// aapt resource value: 0x7f0400e9
			public const int StartSyncTitle = 2130968809;
			
			// aapt resource value: 0x7f040065
			public const int SupportUrl = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int SupportUrlName = 2130968678;
			
			// aapt resource value: 0x7f0400cf
			public const int SyncSettingsUseCell = 2130968783;
			
			// aapt resource value: 0x7f040052
			public const int Upload_Cancel = 2130968658;
			
			// aapt resource value: 0x7f0400e4
			public const int Upload_SelectFile = 2130968804;
			
			// aapt resource value: 0x7f040053
			public const int Upload_Title = 2130968659;
			
			// aapt resource value: 0x7f0400ea
			public const int Uploading_PhotoSyncMessage = 2130968810;
			
			// aapt resource value: 0x7f040067
			public const int UseWifiOnlyForSync = 2130968679;
			
			// aapt resource value: 0x7f040044
			public const int Versions_Delete = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int Versions_Restore = 2130968645;
			
			// aapt resource value: 0x7f040042
			public const int Versions_Title = 2130968642;
			
			// aapt resource value: 0x7f0400d0
			public const int WiFiUnavailableMessage = 2130968784;
			
			// aapt resource value: 0x7f0400d1
			public const int WiFiUnavailableTitle = 2130968785;
			
			// aapt resource value: 0x7f0400d2
			public const int Yes = 2130968786;
			
			// aapt resource value: 0x7f0400d8
			public const int external_storage_not_available = 2130968792;
			
			// aapt resource value: 0x7f0400d9
			public const int external_storage_not_writable = 2130968793;
			
			// aapt resource value: 0x7f040071
			public const int mime_Lync = 2130968689;
			
			// aapt resource value: 0x7f040068
			public const int mime_bmp = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int mime_doc = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int mime_docx = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int mime_eps = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int mime_folder = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int mime_folder_shared = 2130968685;
			
			// aapt resource value: 0x7f0400db
			public const int mime_foldershared = 2130968795;
			
			// aapt resource value: 0x7f04006e
			public const int mime_gif = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int mime_ico = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int mime_jpg = 2130968688;
			
			// aapt resource value: 0x7f040072
			public const int mime_mdb = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int mime_mp3 = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int mime_mpp = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int mime_one = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int mime_onex = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int mime_pdf = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int mime_png = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int mime_ppt = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int mime_pptx = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int mime_pst = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int mime_pubx = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int mime_sln = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int mime_swf = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int mime_tga = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int mime_tiff = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int mime_txt = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int mime_unknown = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int mime_vid = 2130968707;
			
			// aapt resource value: 0x7f040084
			public const int mime_vsd = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int mime_wav = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int mime_xls = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int mime_xlsx = 2130968711;
			
			// aapt resource value: 0x7f040088
			public const int mime_xsn = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int mime_zip = 2130968713;
			
			// aapt resource value: 0x7f0400de
			public const int no_available_app_label = 2130968798;
			
			// aapt resource value: 0x7f0400df
			public const int no_camera_label = 2130968799;
			
			// aapt resource value: 0x7f0400e3
			public const int share_file_invalid_email_label = 2130968803;
			
			// aapt resource value: 0x7f0400ec
			public const int about_application = 2130968812;
			
			// aapt resource value: 0x7f0400ed
			public const int action_cancel = 2130968813;
			
			// aapt resource value: 0x7f0400ee
			public const int action_Download = 2130968814;
			
			// aapt resource value: 0x7f0400ef
			public const int action_Ok = 2130968815;
			
			// aapt resource value: 0x7f0400f0
			public const int action_Remove = 2130968816;
			
			// aapt resource value: 0x7f0400f1
			public const int action_Rename = 2130968817;
			
			// aapt resource value: 0x7f0400f2
			public const int action_Send = 2130968818;
			
			// aapt resource value: 0x7f0400f3
			public const int action_Share = 2130968819;
			
			// aapt resource value: 0x7f0400f4
			public const int action_Versions = 2130968820;
			
			// aapt resource value: 0x7f0400f5
			public const int action_View = 2130968821;
			
			// aapt resource value: 0x7f0400f6
			public const int AppName = 2130968822;
			
			// aapt resource value: 0x7f0400f7
			public const int CallNotificationMessage = 2130968823;
			
			// aapt resource value: 0x7f0400f8
			public const int CallNotificationTicker = 2130968824;
			
			// aapt resource value: 0x7f0400f9
			public const int CallNotificationTitle = 2130968825;
			
			// aapt resource value: 0x7f0400fa
			public const int CancelButtonTitle = 2130968826;
			
			// aapt resource value: 0x7f0400fb
			public const int CompleteFields = 2130968827;
			
			// aapt resource value: 0x7f0400fc
			public const int ConfirmationTitle = 2130968828;
			
			// aapt resource value: 0x7f0400fd
			public const int Delete = 2130968829;
			
			// aapt resource value: 0x7f0400fe
			public const int DomainRegistrationError = 2130968830;
			
			// aapt resource value: 0x7f0400ff
			public const int ErrorMessageRequestFolderContent = 2130968831;
			
			// aapt resource value: 0x7f040100
			public const int ExternalStorageReadOnly = 2130968832;
			
			// aapt resource value: 0x7f040101
			public const int FetchSharingDialogTitle = 2130968833;
			
			// aapt resource value: 0x7f040102
			public const int FileUploadErrorMessage = 2130968834;
			
			// aapt resource value: 0x7f040103
			public const int Home = 2130968835;
			
			// aapt resource value: 0x7f040104
			public const int InvalidUserEmail = 2130968836;
			
			// aapt resource value: 0x7f040105
			public const int LimitReached = 2130968837;
			
			// aapt resource value: 0x7f040106
			public const int LoadingMessage = 2130968838;
			
			// aapt resource value: 0x7f040107
			public const int MenuEdit = 2130968839;
			
			// aapt resource value: 0x7f040108
			public const int MenuRemove = 2130968840;
			
			// aapt resource value: 0x7f040109
			public const int NoApplicationToHanfleFile = 2130968841;
			
			// aapt resource value: 0x7f04010a
			public const int NoCameraAvailable = 2130968842;
			
			// aapt resource value: 0x7f04010b
			public const int NoExternalStorageError = 2130968843;
			
			// aapt resource value: 0x7f04010c
			public const int NoInternetConnectionError = 2130968844;
			
			// aapt resource value: 0x7f04010d
			public const int NotificationDescritionNewPhotoHasArrived = 2130968845;
			
			// aapt resource value: 0x7f04010e
			public const int NotificationNewPhotoHasArrived = 2130968846;
			
			// aapt resource value: 0x7f04010f
			public const int NotificationTitleNewPhotoHasArrived = 2130968847;
			
			// aapt resource value: 0x7f040110
			public const int NoUserNameErrorMessage = 2130968848;
			
			// aapt resource value: 0x7f040111
			public const int OkButton = 2130968849;
			
			// aapt resource value: 0x7f040112
			public const int OkButtonTitle = 2130968850;
			
			// aapt resource value: 0x7f040113
			public const int RemoveFileDialogTitle = 2130968851;
			
			// aapt resource value: 0x7f040114
			public const int RemoveFolderMessage = 2130968852;
			
			// aapt resource value: 0x7f040115
			public const int RemovingFileDialog = 2130968853;
			
			// aapt resource value: 0x7f040116
			public const int Rename = 2130968854;
			
			// aapt resource value: 0x7f040117
			public const int RequestPin_Mismatch = 2130968855;
			
			// aapt resource value: 0x7f040118
			public const int RequestPin_WrongLength = 2130968856;
			
			// aapt resource value: 0x7f040119
			public const int Save = 2130968857;
			
			// aapt resource value: 0x7f04011a
			public const int SelectDomainsHeaderSave = 2130968858;
			
			// aapt resource value: 0x7f04011b
			public const int SelectFilePromt = 2130968859;
			
			// aapt resource value: 0x7f04011c
			public const int SelectFilePromtError = 2130968860;
			
			// aapt resource value: 0x7f04011d
			public const int ShareButtonMail = 2130968861;
			
			// aapt resource value: 0x7f04011e
			public const int ShareButtonShare = 2130968862;
			
			// aapt resource value: 0x7f04011f
			public const int ShareDeleteApprowe = 2130968863;
			
			// aapt resource value: 0x7f040120
			public const int ShareFileDialogHeader = 2130968864;
			
			// aapt resource value: 0x7f040121
			public const int ShareFolderDialogHeader = 2130968865;
			
			// aapt resource value: 0x7f040122
			public const int Uploaded = 2130968866;
			
			// aapt resource value: 0x7f040123
			public const int WithLocalPhotosMessage = 2130968867;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f070004
			public const int Alert2 = 2131165188;
			
			// aapt resource value: 0x7f070012
			public const int BottomMenu = 2131165202;
			
			// aapt resource value: 0x7f07000e
			public const int CustomAlertDialogStyle = 2131165198;
			
			// aapt resource value: 0x7f070016
			public const int CustomDialogTheme = 2131165206;
			
			// aapt resource value: 0x7f07000c
			public const int CustomProgressDialog = 2131165196;
			
			// aapt resource value: 0x7f070002
			public const int CustomTheme = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int CustomThemeProgressDialog = 2131165187;
			
			// aapt resource value: 0x7f070005
			public const int CustomWindowTitle = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int CustomWindowTitleText = 2131165190;
			
			// aapt resource value: 0x7f070009
			public const int Dialog2 = 2131165193;
			
			// aapt resource value: 0x7f070011
			public const int DialogButton = 2131165201;
			
			// aapt resource value: 0x7f070001
			public const int EmptyTheme = 2131165185;
			
			// aapt resource value: 0x7f070017
			public const int FullScreenDialog = 2131165207;
			
			// aapt resource value: 0x7f070015
			public const int InstructionTextView = 2131165205;
			
			// aapt resource value: 0x7f070010
			public const int MenuButton = 2131165200;
			
			// aapt resource value: 0x7f070013
			public const int MenuButtonText = 2131165203;
			
			// aapt resource value: 0x7f070018
			public const int MyDialog = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int MyDialog2 = 2131165209;
			
			// aapt resource value: 0x7f07000d
			public const int MyProgressStyle = 2131165197;
			
			// aapt resource value: 0x7f07000b
			public const int MyTextApperance = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int MyTitleStyle = 2131165194;
			
			// aapt resource value: 0x7f07000f
			public const int NewDialog = 2131165199;
			
			// aapt resource value: 0x7f070014
			public const int RegistrationTextView = 2131165204;
			
			// aapt resource value: 0x7f070000
			public const int Theme_Splash = 2131165184;
			
			// aapt resource value: 0x7f07001a
			public const int Theme_Transparent = 2131165210;
			
			// aapt resource value: 0x7f070007
			public const int WindowTitle = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int WindowTitleBackground = 2131165192;
			
			// aapt resource value: 0x7f07001b
			public const int Progress = 2131165211;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			// aapt resource value: 0
			public const int SimpleTextInput_TitleText = 0;
			
			// aapt resource value: { 0x7f010000 }
			public static int[] SimpleTextInput = new int[] {
					2130771968};
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
