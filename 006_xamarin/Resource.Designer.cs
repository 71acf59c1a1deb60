#pragma warning disable 1591

namespace QuavaRel.DiagnosticApp.Android {
	
	
	/// <summary>
	///  Wrapper class for application resources.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int showOuterShadow = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int showOuterBorder = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int showOuterRim = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int showInnerRim = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int showNeedle = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int showScale = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int showRanges = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int showText = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int outerShadowWidth = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int outerBorderWidth = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int outerRimWidth = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int innerRimWidth = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int innerRimBorderWidth = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int needleWidth = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int needleHeight = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int scalePosition = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int scaleStartValue = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int scaleEndValue = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int scaleStartAngle = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int divisions = 2130771987;
			
			// aapt resource value: 0x7f010014
			public const int subdivisions = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int rangeValues = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int rangeColors = 2130771990;
			
			// aapt resource value: 0x7f010017
			public const int textValue = 2130771991;
			
			// aapt resource value: 0x7f010018
			public const int textValueColor = 2130771992;
			
			// aapt resource value: 0x7f010019
			public const int textValueSize = 2130771993;
			
			// aapt resource value: 0x7f01001a
			public const int textUnit = 2130771994;
			
			// aapt resource value: 0x7f01001b
			public const int textUnitColor = 2130771995;
			
			// aapt resource value: 0x7f01001c
			public const int textUnitSize = 2130771996;
			
			// aapt resource value: 0x7f01001d
			public const int textShadowColor = 2130771997;
			
			// aapt resource value: 0x7f01001e
			public const int divider = 2130771998;
			
			// aapt resource value: 0x7f01001f
			public const int tabStripEnabled = 2130771999;
			
			// aapt resource value: 0x7f010020
			public const int tabStripLeft = 2130772000;
			
			// aapt resource value: 0x7f010021
			public const int tabStripRight = 2130772001;
			
			// aapt resource value: 0x7f010022
			public const int tabLayout = 2130772002;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f040000
			public const int transparent = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int white = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int black = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int gray = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int scadared = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int scadaredlight = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int scadayellow = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int scadagray0 = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int scadagray1 = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int scadagray15 = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int scadagray2 = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int scadagray25 = 2130968587;
			
			// aapt resource value: 0x7f04000d
			public const int scadagray3 = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int scadagray6 = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int scadagray8 = 2130968591;
			
			// aapt resource value: 0x7f04000c
			public const int splashbackground = 2130968588;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Color_black = 2130968592;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Color_white = 2130968593;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Red = 2130968594;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray0 = 2130968595;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray1 = 2130968596;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray15 = 2130968597;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray2 = 2130968598;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray25 = 2130968599;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray3 = 2130968600;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray6 = 2130968601;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaGray8 = 2130968602;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ScadaYellow = 2130968603;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Transperent = 2130968604;
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f050000
			public const int listHorizontalOffsetHeader = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int listHorizontalOffset = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int listZeroOffset = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int touchSize = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int listMinHeight = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int listMinHeightHeader = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int listMinHeightService = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int textSizeMicro = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int textSizeSmall = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int textSizeMedium = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int textSizeLarge = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int paddingAndroid = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int tab_host_default_height = 2131034124;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_mitaapptheme = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_mitaapptheme = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_mitaapptheme = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_mitaapptheme = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_mitaapptheme = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_mitaapptheme = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int aboutLogo = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int add = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int apptheme_btn_default_disabled_focused_holo_dark = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int apptheme_btn_default_disabled_holo_dark = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int apptheme_btn_default_focused_holo_dark = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int apptheme_btn_default_holo_dark = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int apptheme_btn_default_normal_holo_dark = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int apptheme_btn_default_pressed_holo_dark = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int brushed_alu = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int brushed_alu2 = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int btn_cab_done_default_mitaapptheme = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int btn_cab_done_focused_mitaapptheme = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int btn_cab_done_mitaapptheme = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int btn_cab_done_pressed_mitaapptheme = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int btn_gray = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int btn_gray_borderless = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int btn_gray_selected = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int btn_gray_unselected = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int btn_red = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int btn_red_selected = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int btn_red_unselected = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int cab_background_bottom_mitaapptheme = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int cab_background_top_mitaapptheme = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int carbon_fibre = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int control_gray = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int control_gray_selected = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int control_gray_unselected = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int expand = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int ic_action_add_to_queue = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int ic_action_close = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int ic_action_copy = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int ic_action_edit = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int ic_action_expand = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int ic_action_logout = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int ic_action_next = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int ic_action_pagedown = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int ic_action_pageup = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int ic_action_play = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int ic_action_previous = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int ic_action_refresh = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int ic_action_remove = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int ic_action_root = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int ic_action_stop = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int ic_launcher = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int light_alu = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int list_drawable_header = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int list_focused_mitaapptheme = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int list_pressed_mitaapptheme = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int list_row_normal = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int list_row_pressed = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int LogoRc = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int menu_dropdown_panel_mitaapptheme = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int menuClose = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int menuDown = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int menuExpand = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int menuHome = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int menuPageDown = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int menuPageUp = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int menuUp = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int mitaapptheme_activated_background_holo_dark = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int mitaapptheme_activated_background_holo_light = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int mitaapptheme_btn_check_holo_dark = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int mitaapptheme_btn_check_off_disabled_focused_holo_dark = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int mitaapptheme_btn_check_off_disabled_holo_dark = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int mitaapptheme_btn_check_off_focused_holo_dark = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int mitaapptheme_btn_check_off_holo_dark = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int mitaapptheme_btn_check_off_pressed_holo_dark = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int mitaapptheme_btn_check_on_disabled_focused_holo_dark = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int mitaapptheme_btn_check_on_disabled_holo_dark = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int mitaapptheme_btn_check_on_focused_holo_dark = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int mitaapptheme_btn_check_on_holo_dark = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int mitaapptheme_btn_check_on_pressed_holo_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int mitaapptheme_btn_default_disabled_focused_holo_dark = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int mitaapptheme_btn_default_disabled_holo_dark = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int mitaapptheme_btn_default_focused_holo_dark = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int mitaapptheme_btn_default_holo_dark = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int mitaapptheme_btn_default_normal_holo_dark = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int mitaapptheme_btn_default_pressed_holo_dark = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int mitaapptheme_btn_radio_holo_dark = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int mitaapptheme_btn_radio_holo_light = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int mitaapptheme_btn_radio_off_disabled_focused_holo_dark = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int mitaapptheme_btn_radio_off_disabled_focused_holo_light = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int mitaapptheme_btn_radio_off_disabled_holo_dark = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int mitaapptheme_btn_radio_off_disabled_holo_light = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int mitaapptheme_btn_radio_off_focused_holo_dark = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int mitaapptheme_btn_radio_off_focused_holo_light = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int mitaapptheme_btn_radio_off_holo_dark = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int mitaapptheme_btn_radio_off_holo_light = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int mitaapptheme_btn_radio_off_pressed_holo_dark = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int mitaapptheme_btn_radio_off_pressed_holo_light = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int mitaapptheme_btn_radio_on_disabled_focused_holo_dark = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int mitaapptheme_btn_radio_on_disabled_focused_holo_light = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int mitaapptheme_btn_radio_on_disabled_holo_dark = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int mitaapptheme_btn_radio_on_disabled_holo_light = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int mitaapptheme_btn_radio_on_focused_holo_dark = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int mitaapptheme_btn_radio_on_focused_holo_light = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int mitaapptheme_btn_radio_on_holo_dark = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int mitaapptheme_btn_radio_on_holo_light = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int mitaapptheme_btn_radio_on_pressed_holo_dark = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int mitaapptheme_btn_radio_on_pressed_holo_light = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int mitaapptheme_btn_rating_star_off_focused_holo_dark = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int mitaapptheme_btn_rating_star_off_normal_holo_dark = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int mitaapptheme_btn_rating_star_off_pressed_holo_dark = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int mitaapptheme_btn_rating_star_on_focused_holo_dark = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int mitaapptheme_btn_rating_star_on_normal_holo_dark = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int mitaapptheme_btn_rating_star_on_pressed_holo_dark = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int mitaapptheme_btn_toggle_holo_dark = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int mitaapptheme_btn_toggle_holo_light = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int mitaapptheme_btn_toggle_off_disabled_focused_holo_dark = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int mitaapptheme_btn_toggle_off_disabled_focused_holo_light = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int mitaapptheme_btn_toggle_off_disabled_holo_dark = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int mitaapptheme_btn_toggle_off_disabled_holo_light = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int mitaapptheme_btn_toggle_off_focused_holo_dark = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int mitaapptheme_btn_toggle_off_focused_holo_light = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int mitaapptheme_btn_toggle_off_normal_holo_dark = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int mitaapptheme_btn_toggle_off_normal_holo_light = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int mitaapptheme_btn_toggle_off_pressed_holo_dark = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int mitaapptheme_btn_toggle_off_pressed_holo_light = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int mitaapptheme_btn_toggle_on_disabled_focused_holo_dark = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int mitaapptheme_btn_toggle_on_disabled_focused_holo_light = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int mitaapptheme_btn_toggle_on_disabled_holo_dark = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int mitaapptheme_btn_toggle_on_disabled_holo_light = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int mitaapptheme_btn_toggle_on_focused_holo_dark = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int mitaapptheme_btn_toggle_on_focused_holo_light = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int mitaapptheme_btn_toggle_on_normal_holo_dark = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int mitaapptheme_btn_toggle_on_normal_holo_light = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int mitaapptheme_btn_toggle_on_pressed_holo_dark = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int mitaapptheme_btn_toggle_on_pressed_holo_light = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int mitaapptheme_edit_text_holo_dark = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int mitaapptheme_edit_text_holo_light = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int mitaapptheme_fastscroll_thumb_default_holo = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int mitaapptheme_fastscroll_thumb_holo = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int mitaapptheme_fastscroll_thumb_pressed_holo = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int mitaapptheme_ic_navigation_drawer = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int mitaapptheme_item_background_holo_dark = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int mitaapptheme_item_background_holo_light = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int mitaapptheme_list_activated_holo = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int mitaapptheme_list_focused_holo = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int mitaapptheme_list_longpressed_holo = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int mitaapptheme_list_pressed_holo_dark = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int mitaapptheme_list_pressed_holo_light = 2130837650;
			
			// aapt resource value: 0x7f020093
			public const int mitaapptheme_list_selector_background_transition_holo_dark = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int mitaapptheme_list_selector_background_transition_holo_light = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int mitaapptheme_list_selector_disabled_holo_dark = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int mitaapptheme_list_selector_disabled_holo_light = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int mitaapptheme_list_selector_holo_dark = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int mitaapptheme_list_selector_holo_light = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int mitaapptheme_progress_bg_holo_dark = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int mitaapptheme_progress_bg_holo_light = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int mitaapptheme_progress_horizontal_holo_dark = 2130837659;
			
			// aapt resource value: 0x7f02009c
			public const int mitaapptheme_progress_horizontal_holo_light = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int mitaapptheme_progress_indeterminate_horizontal_holo_dark = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int mitaapptheme_progress_indeterminate_horizontal_holo_light = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int mitaapptheme_progress_primary_holo_dark = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int mitaapptheme_progress_primary_holo_light = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int mitaapptheme_progress_secondary_holo_dark = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int mitaapptheme_progress_secondary_holo_light = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int mitaapptheme_progressbar_indeterminate_holo1 = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int mitaapptheme_progressbar_indeterminate_holo2 = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int mitaapptheme_progressbar_indeterminate_holo3 = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int mitaapptheme_progressbar_indeterminate_holo4 = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int mitaapptheme_progressbar_indeterminate_holo5 = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int mitaapptheme_progressbar_indeterminate_holo6 = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int mitaapptheme_progressbar_indeterminate_holo7 = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int mitaapptheme_progressbar_indeterminate_holo8 = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int mitaapptheme_rate_star_big_half_holo_dark = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int mitaapptheme_rate_star_big_off_holo_dark = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int mitaapptheme_rate_star_big_on_holo_dark = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int mitaapptheme_rate_star_small_half_holo_dark = 2130837678;
			
			// aapt resource value: 0x7f0200af
			public const int mitaapptheme_rate_star_small_off_holo_dark = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int mitaapptheme_rate_star_small_on_holo_dark = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int mitaapptheme_ratingbar_full_empty_holo_dark = 2130837681;
			
			// aapt resource value: 0x7f0200b2
			public const int mitaapptheme_ratingbar_full_filled_holo_dark = 2130837682;
			
			// aapt resource value: 0x7f0200b3
			public const int mitaapptheme_ratingbar_full_holo_dark = 2130837683;
			
			// aapt resource value: 0x7f0200b4
			public const int mitaapptheme_ratingbar_holo_dark = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int mitaapptheme_ratingbar_small_holo_dark = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int mitaapptheme_scrubber_control_disabled_holo = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int mitaapptheme_scrubber_control_focused_holo = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int mitaapptheme_scrubber_control_normal_holo = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int mitaapptheme_scrubber_control_pressed_holo = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int mitaapptheme_scrubber_control_selector_holo_dark = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int mitaapptheme_scrubber_control_selector_holo_light = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int mitaapptheme_scrubber_primary_holo = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int mitaapptheme_scrubber_progress_horizontal_holo_dark = 2130837693;
			
			// aapt resource value: 0x7f0200be
			public const int mitaapptheme_scrubber_progress_horizontal_holo_light = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int mitaapptheme_scrubber_secondary_holo = 2130837695;
			
			// aapt resource value: 0x7f0200c0
			public const int mitaapptheme_scrubber_track_holo_dark = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int mitaapptheme_scrubber_track_holo_light = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int mitaapptheme_spinner_background_holo_dark = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int mitaapptheme_spinner_background_holo_light = 2130837699;
			
			// aapt resource value: 0x7f0200c4
			public const int mitaapptheme_spinner_default_holo_dark = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int mitaapptheme_spinner_default_holo_light = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int mitaapptheme_spinner_disabled_holo_dark = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int mitaapptheme_spinner_disabled_holo_light = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int mitaapptheme_spinner_focused_holo_dark = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int mitaapptheme_spinner_focused_holo_light = 2130837705;
			
			// aapt resource value: 0x7f0200ca
			public const int mitaapptheme_spinner_pressed_holo_dark = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int mitaapptheme_spinner_pressed_holo_light = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int mitaapptheme_switch_bg_disabled_holo_dark = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int mitaapptheme_switch_bg_disabled_holo_light = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int mitaapptheme_switch_bg_focused_holo_dark = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int mitaapptheme_switch_bg_focused_holo_light = 2130837711;
			
			// aapt resource value: 0x7f0200d0
			public const int mitaapptheme_switch_bg_holo_dark = 2130837712;
			
			// aapt resource value: 0x7f0200d1
			public const int mitaapptheme_switch_bg_holo_light = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int mitaapptheme_switch_inner_holo_dark = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int mitaapptheme_switch_inner_holo_light = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int mitaapptheme_switch_thumb_activated_holo_dark = 2130837716;
			
			// aapt resource value: 0x7f0200d5
			public const int mitaapptheme_switch_thumb_activated_holo_light = 2130837717;
			
			// aapt resource value: 0x7f0200d6
			public const int mitaapptheme_switch_thumb_disabled_holo_dark = 2130837718;
			
			// aapt resource value: 0x7f0200d7
			public const int mitaapptheme_switch_thumb_disabled_holo_light = 2130837719;
			
			// aapt resource value: 0x7f0200d8
			public const int mitaapptheme_switch_thumb_holo_dark = 2130837720;
			
			// aapt resource value: 0x7f0200d9
			public const int mitaapptheme_switch_thumb_holo_light = 2130837721;
			
			// aapt resource value: 0x7f0200da
			public const int mitaapptheme_switch_thumb_pressed_holo_dark = 2130837722;
			
			// aapt resource value: 0x7f0200db
			public const int mitaapptheme_switch_thumb_pressed_holo_light = 2130837723;
			
			// aapt resource value: 0x7f0200dc
			public const int mitaapptheme_switch_track_holo_dark = 2130837724;
			
			// aapt resource value: 0x7f0200dd
			public const int mitaapptheme_switch_track_holo_light = 2130837725;
			
			// aapt resource value: 0x7f0200de
			public const int mitaapptheme_tab_indicator_holo = 2130837726;
			
			// aapt resource value: 0x7f0200df
			public const int mitaapptheme_tab_selected_focused_holo = 2130837727;
			
			// aapt resource value: 0x7f0200e0
			public const int mitaapptheme_tab_selected_holo = 2130837728;
			
			// aapt resource value: 0x7f0200e1
			public const int mitaapptheme_tab_selected_pressed_holo = 2130837729;
			
			// aapt resource value: 0x7f0200e2
			public const int mitaapptheme_tab_unselected_focused_holo = 2130837730;
			
			// aapt resource value: 0x7f0200e3
			public const int mitaapptheme_tab_unselected_holo = 2130837731;
			
			// aapt resource value: 0x7f0200e4
			public const int mitaapptheme_tab_unselected_pressed_holo = 2130837732;
			
			// aapt resource value: 0x7f0200e5
			public const int mitaapptheme_text_select_handle_left = 2130837733;
			
			// aapt resource value: 0x7f0200e6
			public const int mitaapptheme_text_select_handle_middle = 2130837734;
			
			// aapt resource value: 0x7f0200e7
			public const int mitaapptheme_text_select_handle_right = 2130837735;
			
			// aapt resource value: 0x7f0200e8
			public const int mitaapptheme_textfield_activated_holo_dark = 2130837736;
			
			// aapt resource value: 0x7f0200e9
			public const int mitaapptheme_textfield_activated_holo_light = 2130837737;
			
			// aapt resource value: 0x7f0200ea
			public const int mitaapptheme_textfield_default_holo_dark = 2130837738;
			
			// aapt resource value: 0x7f0200eb
			public const int mitaapptheme_textfield_default_holo_light = 2130837739;
			
			// aapt resource value: 0x7f0200ec
			public const int mitaapptheme_textfield_disabled_focused_holo_dark = 2130837740;
			
			// aapt resource value: 0x7f0200ed
			public const int mitaapptheme_textfield_disabled_focused_holo_light = 2130837741;
			
			// aapt resource value: 0x7f0200ee
			public const int mitaapptheme_textfield_disabled_holo_dark = 2130837742;
			
			// aapt resource value: 0x7f0200ef
			public const int mitaapptheme_textfield_disabled_holo_light = 2130837743;
			
			// aapt resource value: 0x7f0200f0
			public const int mitaapptheme_textfield_focused_holo_dark = 2130837744;
			
			// aapt resource value: 0x7f0200f1
			public const int mitaapptheme_textfield_focused_holo_light = 2130837745;
			
			// aapt resource value: 0x7f0200f2
			public const int operationClose = 2130837746;
			
			// aapt resource value: 0x7f0200f3
			public const int operationDown = 2130837747;
			
			// aapt resource value: 0x7f0200f4
			public const int operationExpand = 2130837748;
			
			// aapt resource value: 0x7f0200f5
			public const int operationUp = 2130837749;
			
			// aapt resource value: 0x7f0200f6
			public const int progress_bg_mitaapptheme = 2130837750;
			
			// aapt resource value: 0x7f0200f7
			public const int progress_horizontal_mitaapptheme = 2130837751;
			
			// aapt resource value: 0x7f0200f8
			public const int progress_primary_mitaapptheme = 2130837752;
			
			// aapt resource value: 0x7f0200f9
			public const int progress_secondary_mitaapptheme = 2130837753;
			
			// aapt resource value: 0x7f0200fa
			public const int row_menu = 2130837754;
			
			// aapt resource value: 0x7f0200fb
			public const int selectable_background_mitaapptheme = 2130837755;
			
			// aapt resource value: 0x7f0200fc
			public const int spinner_ab_default_mitaapptheme = 2130837756;
			
			// aapt resource value: 0x7f0200fd
			public const int spinner_ab_disabled_mitaapptheme = 2130837757;
			
			// aapt resource value: 0x7f0200fe
			public const int spinner_ab_focused_mitaapptheme = 2130837758;
			
			// aapt resource value: 0x7f0200ff
			public const int spinner_ab_pressed_mitaapptheme = 2130837759;
			
			// aapt resource value: 0x7f020100
			public const int spinner_background_ab_mitaapptheme = 2130837760;
			
			// aapt resource value: 0x7f020101
			public const int splash = 2130837761;
			
			// aapt resource value: 0x7f020102
			public const int splash_full = 2130837762;
			
			// aapt resource value: 0x7f020103
			public const int tab_indicator_ab_mitaapptheme = 2130837763;
			
			// aapt resource value: 0x7f020104
			public const int tab_selected_focused_mitaapptheme = 2130837764;
			
			// aapt resource value: 0x7f020105
			public const int tab_selected_mitaapptheme = 2130837765;
			
			// aapt resource value: 0x7f020106
			public const int tab_selected_pressed_mitaapptheme = 2130837766;
			
			// aapt resource value: 0x7f020107
			public const int tab_unselected_focused_mitaapptheme = 2130837767;
			
			// aapt resource value: 0x7f020108
			public const int tab_unselected_mitaapptheme = 2130837768;
			
			// aapt resource value: 0x7f020109
			public const int tab_unselected_pressed_mitaapptheme = 2130837769;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f090072
			public const int Text1 = 2131296370;
			
			// aapt resource value: 0x7f090003
			public const int about_btn_help = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int about_btn_www = 2131296260;
			
			// aapt resource value: 0x7f090000
			public const int about_img = 2131296256;
			
			// aapt resource value: 0x7f090002
			public const int about_txt_copyright = 2131296258;
			
			// aapt resource value: 0x7f090001
			public const int about_txt_version = 2131296257;
			
			// aapt resource value: 0x7f09000a
			public const int acrivity1_img_logo = 2131296266;
			
			// aapt resource value: 0x7f09000e
			public const int activity1_btn_login_chart = 2131296270;
			
			// aapt resource value: 0x7f09000d
			public const int activity1_btn_login_menu = 2131296269;
			
			// aapt resource value: 0x7f09000f
			public const int activity1_btn_login_operation = 2131296271;
			
			// aapt resource value: 0x7f090010
			public const int activity1_btn_open_webui = 2131296272;
			
			// aapt resource value: 0x7f09000b
			public const int activity1_fragment_profiles = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int activity1_txt_ip = 2131296268;
			
			// aapt resource value: 0x7f090014
			public const int addChannelsFrag_btn = 2131296276;
			
			// aapt resource value: 0x7f090017
			public const int appletdata_img_close = 2131296279;
			
			// aapt resource value: 0x7f090016
			public const int appletdata_img_expand = 2131296278;
			
			// aapt resource value: 0x7f090018
			public const int appletdata_lay_main = 2131296280;
			
			// aapt resource value: 0x7f090015
			public const int appletdata_txt_info = 2131296277;
			
			// aapt resource value: 0x7f090023
			public const int chartprefsdialog_lbl_numbererror = 2131296291;
			
			// aapt resource value: 0x7f090021
			public const int chartprefsdialog_lbl_numberofpoints = 2131296289;
			
			// aapt resource value: 0x7f09001e
			public const int chartprefsdialog_lbl_timeout = 2131296286;
			
			// aapt resource value: 0x7f090020
			public const int chartprefsdialog_lbl_timeouterror = 2131296288;
			
			// aapt resource value: 0x7f090022
			public const int chartprefsdialog_txt_numberofpoints = 2131296290;
			
			// aapt resource value: 0x7f09001f
			public const int chartprefsdialog_txt_timeout = 2131296287;
			
			// aapt resource value: 0x7f090025
			public const int chartrow_chk = 2131296293;
			
			// aapt resource value: 0x7f090024
			public const int chartrow_txt = 2131296292;
			
			// aapt resource value: 0x7f090027
			public const int charttabledialogfragment_list = 2131296295;
			
			// aapt resource value: 0x7f090026
			public const int charttabledialogfragment_txt_ftpstate = 2131296294;
			
			// aapt resource value: 0x7f09002c
			public const int connectionlost_btn_relogin = 2131296300;
			
			// aapt resource value: 0x7f09002d
			public const int connectionlost_txt_errormessage = 2131296301;
			
			// aapt resource value: 0x7f09002b
			public const int connectionlost_txt_message = 2131296299;
			
			// aapt resource value: 0x7f090033
			public const int datapanel_img_close = 2131296307;
			
			// aapt resource value: 0x7f090032
			public const int datapanel_img_expand = 2131296306;
			
			// aapt resource value: 0x7f090031
			public const int datapanel_img_home = 2131296305;
			
			// aapt resource value: 0x7f090034
			public const int datapanel_lst_list = 2131296308;
			
			// aapt resource value: 0x7f090035
			public const int datapanel_separator = 2131296309;
			
			// aapt resource value: 0x7f090030
			public const int datapanel_txt_info = 2131296304;
			
			// aapt resource value: 0x7f09002f
			public const int datapanel_txt_panelnumber = 2131296303;
			
			// aapt resource value: 0x7f09001c
			public const int datePicker = 2131296284;
			
			// aapt resource value: 0x7f09001b
			public const int dialogchangevalue_txt_edittext = 2131296283;
			
			// aapt resource value: 0x7f090036
			public const int dialogheader_txt_header = 2131296310;
			
			// aapt resource value: 0x7f09003c
			public const int editvaluedialog_lay_edit = 2131296316;
			
			// aapt resource value: 0x7f090039
			public const int editvaluedialog_lbl_curvalue = 2131296313;
			
			// aapt resource value: 0x7f09003d
			public const int editvaluedialog_lbl_newvalue = 2131296317;
			
			// aapt resource value: 0x7f09003b
			public const int editvaluedialog_txt_curunit = 2131296315;
			
			// aapt resource value: 0x7f09003a
			public const int editvaluedialog_txt_curvalue = 2131296314;
			
			// aapt resource value: 0x7f09003f
			public const int editvaluedialog_txt_newunit = 2131296319;
			
			// aapt resource value: 0x7f09003e
			public const int editvaluedialog_txt_newvalue = 2131296318;
			
			// aapt resource value: 0x7f090038
			public const int editvaluedialog_txt_text = 2131296312;
			
			// aapt resource value: 0x7f090041
			public const int editvardb_txt_error = 2131296321;
			
			// aapt resource value: 0x7f090042
			public const int editvardb_txt_name = 2131296322;
			
			// aapt resource value: 0x7f090044
			public const int editvardb_txt_namelabel = 2131296324;
			
			// aapt resource value: 0x7f090043
			public const int editvardb_txt_vardb = 2131296323;
			
			// aapt resource value: 0x7f090019
			public const int fragment1_container = 2131296281;
			
			// aapt resource value: 0x7f09001a
			public const int fragment2_container = 2131296282;
			
			// aapt resource value: 0x7f09002e
			public const int fragmentdatapanel_separator = 2131296302;
			
			// aapt resource value: 0x7f090040
			public const int lay_editvardb = 2131296320;
			
			// aapt resource value: 0x7f090012
			public const int linearLayout1 = 2131296274;
			
			// aapt resource value: 0x7f090011
			public const int linearLayout2 = 2131296273;
			
			// aapt resource value: 0x7f090013
			public const int linearLayout3 = 2131296275;
			
			// aapt resource value: 0x7f090005
			public const int logindialog_txt_error = 2131296261;
			
			// aapt resource value: 0x7f090008
			public const int logindialog_txt_ftp_login = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int logindialog_txt_ftp_password = 2131296265;
			
			// aapt resource value: 0x7f090006
			public const int logindialog_txt_login = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int logindialog_txt_password = 2131296263;
			
			// aapt resource value: 0x7f090045
			public const int lowerblock_img_buttondown1 = 2131296325;
			
			// aapt resource value: 0x7f090046
			public const int lowerblock_img_buttondown2 = 2131296326;
			
			// aapt resource value: 0x7f09007c
			public const int menu_logout = 2131296380;
			
			// aapt resource value: 0x7f090049
			public const int menuheaderfragment_btn_close = 2131296329;
			
			// aapt resource value: 0x7f090048
			public const int menuheaderfragment_btn_expand = 2131296328;
			
			// aapt resource value: 0x7f090047
			public const int menuheaderfragment_txt_info = 2131296327;
			
			// aapt resource value: 0x7f09004e
			public const int menupanelfragment_down1 = 2131296334;
			
			// aapt resource value: 0x7f09004f
			public const int menupanelfragment_down2 = 2131296335;
			
			// aapt resource value: 0x7f09004b
			public const int menupanelfragment_home = 2131296331;
			
			// aapt resource value: 0x7f09004a
			public const int menupanelfragment_list = 2131296330;
			
			// aapt resource value: 0x7f09004d
			public const int menupanelfragment_up1 = 2131296333;
			
			// aapt resource value: 0x7f09004c
			public const int menupanelfragment_up2 = 2131296332;
			
			// aapt resource value: 0x7f090054
			public const int menurow_img_home = 2131296340;
			
			// aapt resource value: 0x7f090050
			public const int menurow_lay_container = 2131296336;
			
			// aapt resource value: 0x7f090051
			public const int menurow_txt_text = 2131296337;
			
			// aapt resource value: 0x7f090053
			public const int menurow_txt_unit = 2131296339;
			
			// aapt resource value: 0x7f090052
			public const int menurow_txt_value = 2131296338;
			
			// aapt resource value: 0x7f090055
			public const int messagedialog_txt = 2131296341;
			
			// aapt resource value: 0x7f090061
			public const int opearationsection_btn_close = 2131296353;
			
			// aapt resource value: 0x7f090060
			public const int opearationsection_btn_down = 2131296352;
			
			// aapt resource value: 0x7f090062
			public const int opearationsection_btn_expand = 2131296354;
			
			// aapt resource value: 0x7f09005f
			public const int opearationsection_btn_up = 2131296351;
			
			// aapt resource value: 0x7f090063
			public const int opearationsection_datacontainer = 2131296355;
			
			// aapt resource value: 0x7f090058
			public const int operationprimary_scrollview = 2131296344;
			
			// aapt resource value: 0x7f090059
			public const int operationprimary_scrollviewroot = 2131296345;
			
			// aapt resource value: 0x7f09005c
			public const int operationsection_lay_namevaluebox = 2131296348;
			
			// aapt resource value: 0x7f09005a
			public const int operationsection_rootlayout = 2131296346;
			
			// aapt resource value: 0x7f09005d
			public const int operationsection_txt_name = 2131296349;
			
			// aapt resource value: 0x7f09005e
			public const int operationsection_txt_value = 2131296350;
			
			// aapt resource value: 0x7f090056
			public const int operationsectionholder_scrollview = 2131296342;
			
			// aapt resource value: 0x7f090057
			public const int operationsectionholder_scrollviewroot = 2131296343;
			
			// aapt resource value: 0x7f090068
			public const int profile_list = 2131296360;
			
			// aapt resource value: 0x7f090064
			public const int profile_txt_errormain = 2131296356;
			
			// aapt resource value: 0x7f090067
			public const int profile_txt_errorname = 2131296359;
			
			// aapt resource value: 0x7f090066
			public const int profile_txt_nameedit = 2131296358;
			
			// aapt resource value: 0x7f090065
			public const int profile_txt_namelabel = 2131296357;
			
			// aapt resource value: 0x7f09006a
			public const int profilefragment_btn_add = 2131296362;
			
			// aapt resource value: 0x7f09006c
			public const int profilefragment_btn_copy = 2131296364;
			
			// aapt resource value: 0x7f09006d
			public const int profilefragment_btn_delete = 2131296365;
			
			// aapt resource value: 0x7f09006b
			public const int profilefragment_btn_edit = 2131296363;
			
			// aapt resource value: 0x7f090069
			public const int profilefragment_list = 2131296361;
			
			// aapt resource value: 0x7f090029
			public const int profileline_chk = 2131296297;
			
			// aapt resource value: 0x7f09002a
			public const int profileline_label_error = 2131296298;
			
			// aapt resource value: 0x7f090028
			public const int profileline_label_header = 2131296296;
			
			// aapt resource value: 0x7f090037
			public const int profileline_txt = 2131296311;
			
			// aapt resource value: 0x7f09006f
			public const int profilerow_chk = 2131296367;
			
			// aapt resource value: 0x7f090071
			public const int profilerow_edit = 2131296369;
			
			// aapt resource value: 0x7f09006e
			public const int profilerow_txt = 2131296366;
			
			// aapt resource value: 0x7f090070
			public const int profileroweditview = 2131296368;
			
			// aapt resource value: 0x7f09005b
			public const int sectiondata_lay_namevalueblock = 2131296347;
			
			// aapt resource value: 0x7f090073
			public const int tabbaractivity_lay_fragmentscontainervert = 2131296371;
			
			// aapt resource value: 0x7f090074
			public const int textcontrol_txt_text = 2131296372;
			
			// aapt resource value: 0x7f090075
			public const int textcontrol_txt_value = 2131296373;
			
			// aapt resource value: 0x7f09001d
			public const int timePicker = 2131296285;
			
			// aapt resource value: 0x7f090076
			public const int upperblock_img_buttonup1 = 2131296374;
			
			// aapt resource value: 0x7f090077
			public const int upperblock_img_buttonup2 = 2131296375;
			
			// aapt resource value: 0x7f09007b
			public const int valuerow_btn_home = 2131296379;
			
			// aapt resource value: 0x7f090078
			public const int valuerow_txt_text = 2131296376;
			
			// aapt resource value: 0x7f09007a
			public const int valuerow_txt_unit = 2131296378;
			
			// aapt resource value: 0x7f090079
			public const int valuerow_txt_value = 2131296377;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartFragment = 2131296381;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTablNameEdit = 2131296382;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTablVardbEdit = 2131296383;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableAllList = 2131296384;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableEditDialogTitle = 2131296385;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableErrText = 2131296386;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableErrorText = 2131296387;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableItemCheckBox = 2131296388;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableItemName = 2131296389;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableList = 2131296390;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableNameInfo = 2131296391;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int DialogFragment_Body = 2131296392;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int DialogFragment_Title = 2131296393;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int OperationFragmentContainer = 2131296394;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int OperationFragmentScrollView = 2131296395;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int TableUserInfo = 2131296396;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnAdd = 2131296397;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnClose = 2131296398;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnCopy = 2131296399;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnDelete = 2131296400;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnEdit = 2131296401;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnExpand = 2131296402;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chartPrefrences = 2131296403;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chkProfileInput = 2131296404;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int containerVert = 2131296405;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int editableArea = 2131296406;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int horPrimaryValue = 2131296407;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int lblProfileErrorTxt = 2131296408;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int lblProfileListHeader = 2131296409;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int listView1 = 2131296410;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int nameValueBlockContainer = 2131296411;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int parentOfOperationFragments = 2131296412;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int primaryScrollView = 2131296413;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int primaryScrollViewRoot = 2131296414;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profileName = 2131296415;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profileRadiobutton = 2131296416;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionCloseButton = 2131296417;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionContents = 2131296418;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionDown = 2131296419;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionExpand = 2131296420;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionName = 2131296421;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int sectionUp = 2131296422;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int text = 2131296423;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int textForTextControl = 2131296424;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtEdit = 2131296438; // the same view as txtProfileInput: the profile dialog tags the field the blocks fill
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtErrorMain = 2131296426;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtErrorName = 2131296427;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtFtpLogin = 2131296428;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtFtpPassword = 2131296429;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtHeaderTitle = 2131296430;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtLayout = 2131296431;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtLogin = 2131296432;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtMessage = 2131296433;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtName = 2131296434;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtPassword = 2131296435;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtPointsNumber = 2131296436;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtPointsNumberError = 2131296437;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtProfileInput = 2131296438;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtText = 2131296439;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtTimeout = 2131296440;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtTimeoutError = 2131296441;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtTitle = 2131296442;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtUnit = 2131296443;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtUpdUnit = 2131296444;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtUpdValue = 2131296445;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtValue = 2131296446;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int unit = 2131296447;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int value = 2131296448;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int valueForTextControl = 2131296449;
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int AboutDialog = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ActionLoginDialog = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int Activity1 = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int Activity1Freeware = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int AddChannelsFragmentLayout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int AppletData = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ChangeValueDialog = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int ChangeValueDialogDateTime = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int ChartPreferncesDialog = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int ChartRow = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int ChartTableDialogFragment = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int CheckboxProfileListLine = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int ConnectionLostFragment = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int DataPanel = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int DataPanelFragment = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int DialogHeader = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int EditTextProfileListLine = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int EditValueDialog = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int EditVardb = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int EditVardbDialog = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int EditVardbInActive = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int HeaderProfileListLine = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int LowerBlock = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int MenuHeaderFragment = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int MenuLoginDialog = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int MenuPanelFragment = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int MenuRow = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int MessageDialog = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int mitaapptheme_tab_indicator_holo = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int OperationDataFragment = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int OperationPrimaryFragment = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int OperationSection = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int ProfileManagerDialog = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ProfileManagerFragment = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ProfileRow = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ProfileRowEdit = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ProfileRowEmpty = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int Row = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int TabBarActivity = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int TextControl = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int UpperBlock = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int ValueRow = 2130903081;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ActionLoginLayout = 2130903082;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableEditDialog = 2130903083;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableEditInfoDialog = 2130903084;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableListAll = 2130903085;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableListItemLine = 2130903086;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableUserInfo = 2130903087;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int DialogFragment = 2130903088;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int EditingDialog = 2130903089;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int MenuItemWithoutBorder = 2130903090;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int MenuLoginLayout = 2130903091;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int MenuNavigationHeader = 2130903092;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chart_preferences_view = 2130903093;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int expandedProfileList = 2130903094;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operation_section = 2130903095;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_primary_scroll = 2130903096;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu = 2130903097;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int operationFragmentLayout = 2130903098;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_control = 2130903099;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_checkbox_item = 2130903100;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_et_item = 2130903101;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_section_header = 2130903102;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_manager = 2130903103;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int textControlLayout = 2130903104;
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f080000
			public const int ActionBarMenu = 2131230720;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f070058
			public const int About = 2131165272;
			
			// aapt resource value: 0x7f07005a
			public const int AboutCopyright = 2131165274;
			
			// aapt resource value: 0x7f07005c
			public const int AboutHelp = 2131165276;
			
			// aapt resource value: 0x7f070059
			public const int AboutVersion = 2131165273;
			
			// aapt resource value: 0x7f07005b
			public const int AboutWWW = 2131165275;
			
			// aapt resource value: 0x7f070023
			public const int Active = 2131165219;
			
			// aapt resource value: 0x7f070010
			public const int Add = 2131165200;
			
			// aapt resource value: 0x7f070054
			public const int AddChannels = 2131165268;
			
			// aapt resource value: 0x7f070001
			public const int AddVardb = 2131165185;
			
			// aapt resource value: 0x7f07003c
			public const int Added = 2131165244;
			
			// aapt resource value: 0x7f070004
			public const int Apply = 2131165188;
			
			// aapt resource value: 0x7f070007
			public const int BackboneProfileMode = 2131165191;
			
			// aapt resource value: 0x7f070020
			public const int BlockAction = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int BlockFtp = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int BlockGeneral = 2131165218;
			
			// aapt resource value: 0x7f07001f
			public const int BlockMenu = 2131165215;
			
			// aapt resource value: 0x7f070008
			public const int Cancel = 2131165192;
			
			// aapt resource value: 0x7f070005
			public const int Channels = 2131165189;
			
			// aapt resource value: 0x7f070049
			public const int ChartCahcedDataSet = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int ChartLoadingData = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int ChartUpToDate = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int ChartUpdated = 2131165260;
			
			// aapt resource value: 0x7f070014
			public const int Clear = 2131165204;
			
			// aapt resource value: 0x7f070018
			public const int Clone = 2131165208;
			
			// aapt resource value: 0x7f070000
			public const int Close = 2131165184;
			
			// aapt resource value: 0x7f070067
			public const int CommonAttribute = 2131165287;
			
			// aapt resource value: 0x7f070069
			public const int CommonAttributeWithValue = 2131165289;
			
			// aapt resource value: 0x7f070079
			public const int CommonConnectionForTransferring = 2131165305;
			
			// aapt resource value: 0x7f07006f
			public const int CommonControllerChannelList = 2131165295;
			
			// aapt resource value: 0x7f070073
			public const int CommonControllerPanelLayout = 2131165299;
			
			// aapt resource value: 0x7f07007a
			public const int CommonFailed = 2131165306;
			
			// aapt resource value: 0x7f070074
			public const int CommonFileNotFound = 2131165300;
			
			// aapt resource value: 0x7f07006b
			public const int CommonGaugeWithVardb = 2131165291;
			
			// aapt resource value: 0x7f070076
			public const int CommonIncorectLoginOrPasswordForLoading = 2131165302;
			
			// aapt resource value: 0x7f070064
			public const int CommonIpIsTooShort = 2131165284;
			
			// aapt resource value: 0x7f07006e
			public const int CommonMaxAllowed = 2131165294;
			
			// aapt resource value: 0x7f070068
			public const int CommonMissing = 2131165288;
			
			// aapt resource value: 0x7f070062
			public const int CommonNameIsEmpty = 2131165282;
			
			// aapt resource value: 0x7f070066
			public const int CommonNode = 2131165286;
			
			// aapt resource value: 0x7f07006a
			public const int CommonParsingException = 2131165290;
			
			// aapt resource value: 0x7f070075
			public const int CommonPleaseMakeSureFileIsPresent = 2131165301;
			
			// aapt resource value: 0x7f070063
			public const int CommonProfileNameDuplicate = 2131165283;
			
			// aapt resource value: 0x7f070061
			public const int CommonTimeout = 2131165281;
			
			// aapt resource value: 0x7f070072
			public const int CommonTitleAlreadyExist = 2131165298;
			
			// aapt resource value: 0x7f070070
			public const int CommonTitleCanNotBeEmpty = 2131165296;
			
			// aapt resource value: 0x7f07006d
			public const int CommonTooManyControlsInSection = 2131165293;
			
			// aapt resource value: 0x7f07006c
			public const int CommonTooManySectionsMaxAllowed = 2131165292;
			
			// aapt resource value: 0x7f07007b
			public const int CommonTryToRelogin = 2131165307;
			
			// aapt resource value: 0x7f070077
			public const int CommonTryToReloginFtpCred = 2131165303;
			
			// aapt resource value: 0x7f070065
			public const int CommonTypeAttributeMissing = 2131165285;
			
			// aapt resource value: 0x7f070078
			public const int CommonUnknownException = 2131165304;
			
			// aapt resource value: 0x7f070071
			public const int CommonVariableCanNotBeEmpty = 2131165297;
			
			// aapt resource value: 0x7f070028
			public const int ConnectionLost = 2131165224;
			
			// aapt resource value: 0x7f070012
			public const int Copy = 2131165202;
			
			// aapt resource value: 0x7f070035
			public const int CurrentValue = 2131165237;
			
			// aapt resource value: 0x7f070055
			public const int DefaultLayout = 2131165269;
			
			// aapt resource value: 0x7f07003e
			public const int Deleted = 2131165246;
			
			// aapt resource value: 0x7f070047
			public const int DisableAll = 2131165255;
			
			// aapt resource value: 0x7f070016
			public const int DismissEdits = 2131165206;
			
			// aapt resource value: 0x7f070011
			public const int Edit = 2131165201;
			
			// aapt resource value: 0x7f070002
			public const int EditVardb = 2131165186;
			
			// aapt resource value: 0x7f070052
			public const int Exception = 2131165266;
			
			// aapt resource value: 0x7f07001d
			public const int FTP = 2131165213;
			
			// aapt resource value: 0x7f070044
			public const int HidePanel = 2131165252;
			
			// aapt resource value: 0x7f07000d
			public const int IP = 2131165197;
			
			// aapt resource value: 0x7f070060
			public const int LanguageChangedMessage = 2131165280;
			
			// aapt resource value: 0x7f070046
			public const int LoadingOperation = 2131165254;
			
			// aapt resource value: 0x7f07000e
			public const int LoggingIn = 2131165198;
			
			// aapt resource value: 0x7f070009
			public const int Login = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int LoginActive = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int LoginReadOnly = 2131165195;
			
			// aapt resource value: 0x7f070056
			public const int Logout = 2131165270;
			
			// aapt resource value: 0x7f070031
			public const int LogoutQuest = 2131165233;
			
			// aapt resource value: 0x7f07003f
			public const int MaxChanelsReached = 2131165247;
			
			// aapt resource value: 0x7f070003
			public const int MaxChart = 2131165187;
			
			// aapt resource value: 0x7f070024
			public const int MenuDisplay = 2131165220;
			
			// aapt resource value: 0x7f07007c
			public const int MsgCannotConnectToCaldazaWiFi = 2131165308;
			
			// aapt resource value: 0x7f07002d
			public const int MustBeBetween = 2131165229;
			
			// aapt resource value: 0x7f070034
			public const int Name = 2131165236;
			
			// aapt resource value: 0x7f070036
			public const int NewValue = 2131165238;
			
			// aapt resource value: 0x7f070033
			public const int No = 2131165235;
			
			// aapt resource value: 0x7f070006
			public const int NonProfileMode = 2131165190;
			
			// aapt resource value: 0x7f07002c
			public const int NumberOfPoints = 2131165228;
			
			// aapt resource value: 0x7f070039
			public const int Ok = 2131165241;
			
			// aapt resource value: 0x7f07004d
			public const int OperationCahcedDataSet = 2131165261;
			
			// aapt resource value: 0x7f070051
			public const int OperationDataLoadingFailed = 2131165265;
			
			// aapt resource value: 0x7f07004e
			public const int OperationLoadingData = 2131165262;
			
			// aapt resource value: 0x7f070026
			public const int OperationPanel = 2131165222;
			
			// aapt resource value: 0x7f07004f
			public const int OperationUpToDate = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int OperationUpdated = 2131165264;
			
			// aapt resource value: 0x7f07000c
			public const int Password = 2131165196;
			
			// aapt resource value: 0x7f070042
			public const int Pause = 2131165250;
			
			// aapt resource value: 0x7f07000f
			public const int Port = 2131165199;
			
			// aapt resource value: 0x7f070040
			public const int Preferences = 2131165248;
			
			// aapt resource value: 0x7f070057
			public const int Proceed = 2131165271;
			
			// aapt resource value: 0x7f07003a
			public const int Profile = 2131165242;
			
			// aapt resource value: 0x7f070017
			public const int ProfileName = 2131165207;
			
			// aapt resource value: 0x7f07001c
			public const int ProfileSavingErrorMainMessage = 2131165212;
			
			// aapt resource value: 0x7f070029
			public const int Relogin = 2131165225;
			
			// aapt resource value: 0x7f070013
			public const int Remove = 2131165203;
			
			// aapt resource value: 0x7f07003b
			public const int Removed = 2131165243;
			
			// aapt resource value: 0x7f070041
			public const int Resume = 2131165249;
			
			// aapt resource value: 0x7f070048
			public const int RetrievingOperation = 2131165256;
			
			// aapt resource value: 0x7f070015
			public const int Save = 2131165205;
			
			// aapt resource value: 0x7f070043
			public const int ShowPanel = 2131165251;
			
			// aapt resource value: 0x7f07001a
			public const int TabChart = 2131165210;
			
			// aapt resource value: 0x7f070019
			public const int TabMenu = 2131165209;
			
			// aapt resource value: 0x7f07001b
			public const int TabOperation = 2131165211;
			
			// aapt resource value: 0x7f07002a
			public const int Timeout = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int TimeoutLabelPrefs = 2131165227;
			
			// aapt resource value: 0x7f07005d
			public const int Title = 2131165277;
			
			// aapt resource value: 0x7f070025
			public const int TrendView = 2131165221;
			
			// aapt resource value: 0x7f070037
			public const int Unit = 2131165239;
			
			// aapt resource value: 0x7f07002f
			public const int Update = 2131165231;
			
			// aapt resource value: 0x7f07005f
			public const int UpdateInterval = 2131165279;
			
			// aapt resource value: 0x7f070045
			public const int UpdateValueException = 2131165253;
			
			// aapt resource value: 0x7f07003d
			public const int Updated = 2131165245;
			
			// aapt resource value: 0x7f070053
			public const int UserItems = 2131165267;
			
			// aapt resource value: 0x7f07001e
			public const int ValueNotNumeric = 2131165214;
			
			// aapt resource value: 0x7f070038
			public const int Vardb = 2131165240;
			
			// aapt resource value: 0x7f07005e
			public const int Variable = 2131165278;
			
			// aapt resource value: 0x7f070027
			public const int WebUI = 2131165223;
			
			// aapt resource value: 0x7f070030
			public const int WrongDataFormat = 2131165232;
			
			// aapt resource value: 0x7f070032
			public const int Yes = 2131165234;
			
			// aapt resource value: 0x7f07002e
			public const int and = 2131165230;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Back = 2131165309;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChartTableMaximumReached = 2131165310;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ChooseVariables = 2131165311;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ClearAll = 2131165312;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Common_AppTitle = 2131165313;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Delete = 2131165314;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Done = 2131165315;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int ErrorLoading = 2131165316;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Loaded = 2131165317;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int LoadedTheSameAsLast = 2131165318;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int Loading = 2131165319;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int NonProfilePanelName = 2131165320;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int UpdatingToLastVersion = 2131165321;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int UserCreated = 2131165322;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int activity_ftperror_button = 2131165323;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int activity_ftperror_title = 2131165324;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int alertOk = 2131165325;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int app_ok = 2131165326;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int btnAddChannels = 2131165327;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int button_hide = 2131165328;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int button_show = 2131165329;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int cancel = 2131165330;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chartClearsNumberAttribute = 2131165331;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chartClearsNumberAttributeTo = 2131165332;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chartPause = 2131165333;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chartStart = 2131165334;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int chart_main_tab = 2131165335;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int connection_fail_alert_msg_for_caldaza_ip = 2131165336;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int copy = 2131165337;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int dbCancelButton = 2131165338;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int dbChooseItems = 2131165339;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int dialog_no = 2131165340;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int dialog_yes = 2131165341;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_error_getting_new_data = 2131165342;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_message_loading_please_wait = 2131165343;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_message_loading_please_wait_title = 2131165344;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_new_data = 2131165345;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_starting_fetching_data = 2131165346;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_unchanged_new_data = 2131165347;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int fragment_operationpanel_waiting_for_fresh_data = 2131165348;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int inactivityMessage = 2131165349;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int login = 2131165350;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int login_menu = 2131165351;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int logout = 2131165352;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_about = 2131165353;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_editing_cancel = 2131165354;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_editing_send = 2131165355;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_help = 2131165356;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_logout = 2131165357;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int menu_main_tab = 2131165358;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int okay = 2131165359;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int operation_main_tab = 2131165360;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int pinVoltageError = 2131165361;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int pinVoltageError4 = 2131165362;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int pinVoltageError5 = 2131165363;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_default = 2131165364;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_ip = 2131165365;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_login = 2131165366;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_password = 2131165367;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_list_port = 2131165368;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_section_action = 2131165369;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_section_ftp = 2131165370;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_section_identifier = 2131165371;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int profile_section_ip = 2131165372;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int to_cancel = 2131165373;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int to_save = 2131165374;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int to_save_and_connect = 2131165375;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int tsChartPreferences = 2131165376;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int txtNameError = 2131165377;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int update = 2131165378;
			
			// added: used by the code, missing from this (older) build's Designer
			public const int update_and_connect = 2131165379;
		}
		
		public class Style {
			
			// aapt resource value: 0x7f06001d
			public const int AboutButton = 2131099677;
			
			// aapt resource value: 0x7f060036
			public const int ActionBar_Solid_Mitaapptheme = 2131099702;
			
			// aapt resource value: 0x7f060037
			public const int ActionBar_Transparent_Mitaapptheme = 2131099703;
			
			// aapt resource value: 0x7f06003a
			public const int ActionBarTabStyle_Mitaapptheme = 2131099706;
			
			// aapt resource value: 0x7f06003d
			public const int ActionButton_CloseMode_Mitaapptheme = 2131099709;
			
			// aapt resource value: 0x7f06001c
			public const int Activity1MainButton = 2131099676;
			
			// aapt resource value: 0x7f060003
			public const int AutoCompleteTextViewCaldazaAppTheme = 2131099651;
			
			// aapt resource value: 0x7f060006
			public const int ButtonCaldazaAppTheme = 2131099654;
			
			// aapt resource value: 0x7f060004
			public const int CheckBoxCaldazaAppTheme = 2131099652;
			
			// aapt resource value: 0x7f06001b
			public const int DialogTitleHeader = 2131099675;
			
			// aapt resource value: 0x7f060039
			public const int DropDownListView_Mitaapptheme = 2131099705;
			
			// aapt resource value: 0x7f06003b
			public const int DropDownNav_Mitaapptheme = 2131099707;
			
			// aapt resource value: 0x7f060002
			public const int EditTextCaldazaAppTheme = 2131099650;
			
			// aapt resource value: 0x7f06002e
			public const int GrayButton = 2131099694;
			
			// aapt resource value: 0x7f060007
			public const int ImageButtonCaldazaAppTheme = 2131099655;
			
			// aapt resource value: 0x7f060012
			public const int ListViewCaldazaAppTheme = 2131099666;
			
			// aapt resource value: 0x7f060013
			public const int ListViewCaldazaAppTheme_White = 2131099667;
			
			// aapt resource value: 0x7f06002b
			public const int MenuServiceButton = 2131099691;
			
			// aapt resource value: 0x7f06002a
			public const int MenuStatusLabelStyle = 2131099690;
			
			// aapt resource value: 0x7f060000
			public const int CaldazaAppTheme = 2131099648;
			
			// aapt resource value: 0x7f060040
			public const int CaldazaAppThemeGenerated = 2131099712;
			
			// aapt resource value: 0x7f060001
			public const int CaldazaAppThemeSplash = 2131099649;
			
			// aapt resource value: 0x7f06001f
			public const int OperationPanelPrimary = 2131099679;
			
			// aapt resource value: 0x7f060021
			public const int OperationPanelSection = 2131099681;
			
			// aapt resource value: 0x7f060026
			public const int OperationPanelSectionButton = 2131099686;
			
			// aapt resource value: 0x7f060022
			public const int OperationPanelSectionDataContainer = 2131099682;
			
			// aapt resource value: 0x7f060024
			public const int OperationPanelSectionHeader = 2131099684;
			
			// aapt resource value: 0x7f060020
			public const int OperationPanelSectionHolder = 2131099680;
			
			// aapt resource value: 0x7f060025
			public const int OperationPanelSectionLabel = 2131099685;
			
			// aapt resource value: 0x7f060023
			public const int OperationSectionDataBlock = 2131099683;
			
			// aapt resource value: 0x7f060038
			public const int PopupMenu_Mitaapptheme = 2131099704;
			
			// aapt resource value: 0x7f06001e
			public const int ProfileManagerServiceButtons = 2131099678;
			
			// aapt resource value: 0x7f06003c
			public const int ProgressBar_Mitaapptheme = 2131099708;
			
			// aapt resource value: 0x7f06000c
			public const int ProgressBarCaldazaAppTheme = 2131099660;
			
			// aapt resource value: 0x7f060005
			public const int RadioButtonCaldazaAppTheme = 2131099653;
			
			// aapt resource value: 0x7f06000f
			public const int RatingBarBigCaldazaAppTheme = 2131099663;
			
			// aapt resource value: 0x7f06000e
			public const int RatingBarCaldazaAppTheme = 2131099662;
			
			// aapt resource value: 0x7f060010
			public const int RatingBarSmallCaldazaAppTheme = 2131099664;
			
			// aapt resource value: 0x7f060017
			public const int Row = 2131099671;
			
			// aapt resource value: 0x7f060015
			public const int RowContainer = 2131099669;
			
			// aapt resource value: 0x7f060016
			public const int RowContainerZero = 2131099670;
			
			// aapt resource value: 0x7f06001a
			public const int RowLabelEdit = 2131099674;
			
			// aapt resource value: 0x7f060019
			public const int RowLabelPrimary = 2131099673;
			
			// aapt resource value: 0x7f06000d
			public const int SeekBarCaldazaAppTheme = 2131099661;
			
			// aapt resource value: 0x7f060009
			public const int SpinnerDropDownItemCaldazaAppTheme = 2131099657;
			
			// aapt resource value: 0x7f060014
			public const int SpinnerItemCaldazaAppTheme = 2131099668;
			
			// aapt resource value: 0x7f060008
			public const int SpinnerCaldazaAppTheme = 2131099656;
			
			// aapt resource value: 0x7f06000a
			public const int TabCaldazaAppTheme = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int TabTextCaldazaAppTheme = 2131099659;
			
			// aapt resource value: 0x7f06003f
			public const int TabWidgetCaldazaAppTheme = 2131099711;
			
			// aapt resource value: 0x7f060027
			public const int TextBox = 2131099687;
			
			// aapt resource value: 0x7f060028
			public const int TextBoxLabel = 2131099688;
			
			// aapt resource value: 0x7f060029
			public const int TextBoxLabelValue = 2131099689;
			
			// aapt resource value: 0x7f060031
			public const int TextViewCaldazaTheme = 2131099697;
			
			// aapt resource value: 0x7f060032
			public const int TextViewCaldazaTheme_Large = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int TextViewCaldazaTheme_Medium = 2131099699;
			
			// aapt resource value: 0x7f060034
			public const int TextViewCaldazaTheme_Small = 2131099700;
			
			// aapt resource value: 0x7f060035
			public const int Theme_Mitaapptheme = 2131099701;
			
			// aapt resource value: 0x7f06003e
			public const int Theme_Mitaapptheme_Widget = 2131099710;
			
			// aapt resource value: 0x7f060011
			public const int ToggleCaldazaAppTheme = 2131099665;
			
			// aapt resource value: 0x7f060018
			public const int Transparent = 2131099672;
			
			// aapt resource value: 0x7f060030
			public const int editTextStyleCaldaza = 2131099696;
			
			// aapt resource value: 0x7f06002c
			public const int listRowData = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int listRowHeader = 2131099693;
			
			// aapt resource value: 0x7f06002f
			public const int listRowService = 2131099695;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] GaugeView = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997};
			public const int GaugeView_divisions =  19;
			public const int GaugeView_innerRimBorderWidth =  12;
			public const int GaugeView_innerRimWidth =  11;
			public const int GaugeView_needleHeight =  14;
			public const int GaugeView_needleWidth =  13;
			public const int GaugeView_outerBorderWidth =  9;
			public const int GaugeView_outerRimWidth =  10;
			public const int GaugeView_outerShadowWidth =  8;
			public const int GaugeView_rangeColors =  22;
			public const int GaugeView_rangeValues =  21;
			public const int GaugeView_scaleEndValue =  17;
			public const int GaugeView_scalePosition =  15;
			public const int GaugeView_scaleStartAngle =  18;
			public const int GaugeView_scaleStartValue =  16;
			public const int GaugeView_showInnerRim =  3;
			public const int GaugeView_showNeedle =  4;
			public const int GaugeView_showOuterBorder =  1;
			public const int GaugeView_showOuterRim =  2;
			public const int GaugeView_showOuterShadow =  0;
			public const int GaugeView_showRanges =  6;
			public const int GaugeView_showScale =  5;
			public const int GaugeView_showText =  7;
			public const int GaugeView_subdivisions =  20;
			public const int GaugeView_textShadowColor =  29;
			public const int GaugeView_textUnit =  26;
			public const int GaugeView_textUnitColor =  27;
			public const int GaugeView_textUnitSize =  28;
			public const int GaugeView_textValue =  23;
			public const int GaugeView_textValueColor =  24;
			public const int GaugeView_textValueSize =  25;
			public static int[] TabWidget = new int[] {
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002};
			public const int TabWidget_divider =  0;
			public const int TabWidget_tabLayout =  4;
			public const int TabWidget_tabStripEnabled =  1;
			public const int TabWidget_tabStripLeft =  2;
			public const int TabWidget_tabStripRight =  3;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
