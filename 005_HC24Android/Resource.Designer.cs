// Generated from the resource names the app uses (Resources/ and the built code): plays R's part.

namespace HC24Android
{
    public partial class Resource
    {
        public partial class Animation
        {
            public const int left_to_right = 0x7f010001;
            public const int right_to_left = 0x7f010002;
        }

        public partial class Color
        {
            public const int ElementDark = 0x7f050015;
            public const int Gold = 0x7f050001;
            public const int Green = 0x7f050002;
            public const int HC_Orange_ADA = 0x7f050005;
            public const int HeaderBackground = 0x7f050006;
            public const int Label_Teal_CC = 0x7f05000a;
            public const int PureBlack = 0x7f05000b;
            public const int RecordGreen = 0x7f05001d;
            public const int TopRedHeaderBackground = 0x7f05000c;
            public const int blue = 0x7f05000d;
            public const int darkBlue = 0x7f050012;
            public const int darkGray = 0x7f050013;
            public const int darkTurquoise = 0x7f050014;
            public const int dark_blue = 0x7f05000e;
            public const int dark_grey_text = 0x7f05000f;
            public const int dark_red = 0x7f050010;
            public const int dark_turquoise = 0x7f050011;
            public const int item_green = 0x7f050007;
            public const int item_orange = 0x7f050008;
            public const int item_red = 0x7f050009;
            public const int lightGray = 0x7f050018;
            public const int lightOrange = 0x7f050019;
            public const int lightTurquoise = 0x7f05001a;
            public const int light_gray = 0x7f050016;
            public const int light_turquoise = 0x7f050017;
            public const int mainBlue = 0x7f050003;
            public const int medium_red_color = 0x7f05001b;
            public const int orange = 0x7f05001c;
            public const int red = 0x7f05001e;
            public const int turquoise = 0x7f05001f;
            public const int veryDarkBlue = 0x7f050021;
            public const int veryLightGray = 0x7f050022;
            public const int very_light_gray = 0x7f050020;
            public const int white = 0x7f050004;
        }

        public partial class Drawable
        {
            public const int HCL_Dude_Silhouette_Icon_Group_24_Small = 0x7f070010;
            public const int add_note_icon = 0x7f07000d;
            public const int arrow_right = 0x7f07000e;
            public const int btn_info_activity_red = 0x7f07001a;
            public const int btn_info_activity_yellow = 0x7f07001b;
            public const int btn_info_ambient_red = 0x7f07001c;
            public const int btn_info_ambient_yellow = 0x7f07001d;
            public const int calving_card_valf = 0x7f07001e;
            public const int change_group = 0x7f07001f;
            public const int circle_green = 0x7f070001;
            public const int circle_grey = 0x7f070002;
            public const int circle_yellow = 0x7f070003;
            public const int cow_graph_selector_left = 0x7f070020;
            public const int cow_graph_selector_right = 0x7f070021;
            public const int delivery_icon = 0x7f07000f;
            public const int drawer_shadow = 0x7f070004;
            public const int drop = 0x7f070022;
            public const int drop_thin = 0x7f070023;
            public const int field_background = 0x7f070005;
            public const int ic_ai = 0x7f070011;
            public const int ic_drawer = 0x7f070006;
            public const int indicator_blue = 0x7f070024;
            public const int indicator_green = 0x7f070025;
            public const int indicator_orange = 0x7f070026;
            public const int negative = 0x7f070027;
            public const int pink_paw = 0x7f070028;
            public const int pink_paw_02 = 0x7f070029;
            public const int positive = 0x7f07002a;
            public const int questionmark_icon = 0x7f07002b;
            public const int remove_tag = 0x7f07002c;
            public const int right_arrow = 0x7f070012;
            public const int rounded_corners_bottom = 0x7f070007;
            public const int rounded_corners_top = 0x7f070008;
            public const int rounded_corners_top_not_filled = 0x7f070009;
            public const int spin_animation = 0x7f07000a;
            public const int splash_frame_animation = 0x7f07000b;
            public const int spot_attention = 0x7f07000c;
            public const int switch_off = 0x7f070013;
            public const int switch_on = 0x7f070014;
            public const int syringe = 0x7f07002d;
            public const int syringe_02 = 0x7f07002e;
            public const int tag_edit = 0x7f07002f;
            public const int tag_icon_white = 0x7f070015;
            public const int tagicon = 0x7f070016;
            public const int trend_down_small = 0x7f070017;
            public const int trend_right_small = 0x7f070018;
            public const int trend_up_small = 0x7f070019;
            public const int uterus_finger = 0x7f070030;
            public const int utilities_dialog_head_red = 0x7f070031;
        }

        public partial class Id
        {
            public const int Bottom = 0x7f0a0092;
            public const int GroupChartView_Indicator = 0x7f0a00ac;
            public const int GroupChartView_IndicatorMain = 0x7f0a00ad;
            public const int GroupChartView_MainLegend = 0x7f0a00ae;
            public const int GroupChartView_MetricsHolder = 0x7f0a00af;
            public const int GroupChartView_SecondaryLegend = 0x7f0a00b0;
            public const int GroupChartView_TChart = 0x7f0a00b1;
            public const int GroupChartView_TouchDateLabel = 0x7f0a00b2;
            public const int GroupListItemText = 0x7f0a006f;
            public const int KPISingleValueHealth = 0x7f0a0001;
            public const int MilkItem_Donut = 0x7f0a00bc;
            public const int MilkSummary_ImageMonthDrop = 0x7f0a00bd;
            public const int MilkSummary_ImageTodayDrop = 0x7f0a00be;
            public const int MilkSummary_textViewDaysDrop = 0x7f0a00bf;
            public const int MilkSummary_textViewHourDrop = 0x7f0a00c0;
            public const int MilkViewPager = 0x7f0a00c1;
            public const int SectionBottom = 0x7f0a00c7;
            public const int SectionTop = 0x7f0a00c8;
            public const int back = 0x7f0a005f;
            public const int btnAccept = 0x7f0a0002;
            public const int btnAddNote = 0x7f0a0089;
            public const int btnDeleteMode = 0x7f0a00d8;
            public const int btnDeleteNote = 0x7f0a00d9;
            public const int btnLogin = 0x7f0a0003;
            public const int btnNextCow = 0x7f0a0093;
            public const int btnPregnancyNegative = 0x7f0a00d6;
            public const int btnPregnancyPositive = 0x7f0a00d7;
            public const int btnPrevCow = 0x7f0a0094;
            public const int btnTryAgain = 0x7f0a0004;
            public const int btnUtilityCancel = 0x7f0a0005;
            public const int btnUtilitySet = 0x7f0a0006;
            public const int buttonCancel = 0x7f0a0060;
            public const int cancel_textview = 0x7f0a0095;
            public const int cell1Title = 0x7f0a0061;
            public const int cell1Value = 0x7f0a0062;
            public const int cell2Title = 0x7f0a0063;
            public const int cell2Value = 0x7f0a0064;
            public const int cell3Title = 0x7f0a0065;
            public const int cell3Value = 0x7f0a0066;
            public const int cell4Title = 0x7f0a0067;
            public const int cell4Value = 0x7f0a0068;
            public const int cellBar = 0x7f0a0069;
            public const int cellHeader1 = 0x7f0a006a;
            public const int cellHeader2 = 0x7f0a006b;
            public const int cellHeader3 = 0x7f0a006c;
            public const int cellHeader4 = 0x7f0a006d;
            public const int charts_pager = 0x7f0a0096;
            public const int chkPrivacyPolicy = 0x7f0a0007;
            public const int chkTermsOfUse = 0x7f0a0008;
            public const int content_frame = 0x7f0a0009;
            public const int cow_details_ai_image = 0x7f0a0097;
            public const int cow_details_ai_row = 0x7f0a0098;
            public const int cow_details_ai_value = 0x7f0a00da;
            public const int cow_details_breed_image = 0x7f0a0099;
            public const int cow_details_breed_row = 0x7f0a009a;
            public const int cow_details_breed_value = 0x7f0a009b;
            public const int cow_details_calving_image = 0x7f0a009c;
            public const int cow_details_calving_row = 0x7f0a009d;
            public const int cow_details_calving_value = 0x7f0a00db;
            public const int cow_details_dim_value = 0x7f0a00dc;
            public const int cow_details_group_image = 0x7f0a009e;
            public const int cow_details_group_row = 0x7f0a009f;
            public const int cow_details_group_value = 0x7f0a00dd;
            public const int cow_details_iso_value = 0x7f0a00de;
            public const int cow_details_lactation_value = 0x7f0a00df;
            public const int cow_details_other_number_value = 0x7f0a00e0;
            public const int cow_details_pregnancy_check_image = 0x7f0a00a0;
            public const int cow_details_pregnancy_check_results_value = 0x7f0a00a1;
            public const int cow_details_pregnancy_check_row = 0x7f0a00a2;
            public const int cow_details_scr_tag_image = 0x7f0a00a3;
            public const int cow_details_scr_tag_row = 0x7f0a00a4;
            public const int cow_details_scr_tag_value = 0x7f0a00e1;
            public const int cow_details_suspected_abortion_background = 0x7f0a00a5;
            public const int dashboard = 0x7f0a000a;
            public const int divider = 0x7f0a00a6;
            public const int drawer_layout = 0x7f0a000b;
            public const int findcow = 0x7f0a000c;
            public const int frame_rotated = 0x7f0a00a7;
            public const int front = 0x7f0a006e;
            public const int graphTitle = 0x7f0a00ab;
            public const int graph_selector = 0x7f0a00a8;
            public const int graph_selector_left = 0x7f0a00a9;
            public const int graph_selector_right = 0x7f0a00aa;
            public const int imgDNBIcon = 0x7f0a00b5;
            public const int imgDrawerLogo = 0x7f0a000d;
            public const int imgLogo = 0x7f0a000e;
            public const int imgSplash = 0x7f0a000f;
            public const int imgToggle = 0x7f0a0070;
            public const int imgUtilityBody = 0x7f0a0010;
            public const int img_info_activity = 0x7f0a00b3;
            public const int img_info_ambient = 0x7f0a00b4;
            public const int indicator = 0x7f0a00b6;
            public const int itemShare = 0x7f0a0071;
            public const int kpiHeat = 0x7f0a0011;
            public const int layError = 0x7f0a00b8;
            public const int laySearchCows = 0x7f0a008a;
            public const int layUtilityDialog = 0x7f0a0012;
            public const int lay_search = 0x7f0a00b7;
            public const int layout_cow_graph = 0x7f0a00b9;
            public const int layout_legend = 0x7f0a00ba;
            public const int lblAgreementTitle = 0x7f0a0013;
            public const int lblAgreementValue = 0x7f0a0014;
            public const int lblAnimalCount = 0x7f0a0072;
            public const int lblAnimalsTitle = 0x7f0a0073;
            public const int lblApplicationPlanTitle = 0x7f0a0015;
            public const int lblApplicationPlanValue = 0x7f0a0016;
            public const int lblApplicationVersionTitle = 0x7f0a0017;
            public const int lblApplicationVersionValue = 0x7f0a0018;
            public const int lblCowCardTab = 0x7f0a00bb;
            public const int lblDeviceModeTitle = 0x7f0a0019;
            public const int lblDeviceModeValue = 0x7f0a001a;
            public const int lblDeviceTypeTitle = 0x7f0a001b;
            public const int lblDeviceTypeValue = 0x7f0a001c;
            public const int lblIsLinkedTitle = 0x7f0a001d;
            public const int lblIsLinkedValue = 0x7f0a001e;
            public const int lblItemNotFound = 0x7f0a008b;
            public const int lblLastUpdated = 0x7f0a0074;
            public const int lblPaymentPlanTitle = 0x7f0a001f;
            public const int lblPaymentPlanValue = 0x7f0a0020;
            public const int lblSearchError = 0x7f0a008c;
            public const int lblSelectedCowNumber = 0x7f0a008d;
            public const int lblTermsTitle = 0x7f0a0021;
            public const int lblTermsValue = 0x7f0a0022;
            public const int lblToggleTitle = 0x7f0a0075;
            public const int left_drawer = 0x7f0a0023;
            public const int listItemHiddenKey = 0x7f0a0076;
            public const int listItemHiddenKeyAlert = 0x7f0a0077;
            public const int listItemKey = 0x7f0a0078;
            public const int listItemKeyAlert = 0x7f0a0079;
            public const int listItemUtilityIndicator = 0x7f0a007a;
            public const int listview = 0x7f0a0024;
            public const int llCowsNotDetected = 0x7f0a0025;
            public const int llCowsToCheck = 0x7f0a0026;
            public const int llDistress = 0x7f0a0027;
            public const int llGroupRoutine = 0x7f0a0028;
            public const int llHealth = 0x7f0a0029;
            public const int llHeat = 0x7f0a002a;
            public const int llReports = 0x7f0a002b;
            public const int lnkPrivacyPolicy = 0x7f0a002c;
            public const int lnkTermsOfUse = 0x7f0a002d;
            public const int lstCowNotes = 0x7f0a00e2;
            public const int lstLegend = 0x7f0a00e3;
            public const int lstSearchItems = 0x7f0a008e;
            public const int lstSearchResults = 0x7f0a007b;
            public const int lvReports = 0x7f0a002e;
            public const int lytCowNotFound = 0x7f0a007c;
            public const int menuFreshRecordItemAddNoteText = 0x7f0a007d;
            public const int menuInHeatItemAddNoteText = 0x7f0a007e;
            public const int menuInHeatItemSetAiText = 0x7f0a007f;
            public const int menuInStressIDItemAddNoteText = 0x7f0a0080;
            public const int menuItemLayout = 0x7f0a0081;
            public const int menuNoIDItemAddNoteText = 0x7f0a0082;
            public const int menuNoIDItemSetTagText = 0x7f0a0083;
            public const int message_textView = 0x7f0a002f;
            public const int nextButton = 0x7f0a00c2;
            public const int nodeText = 0x7f0a008f;
            public const int pager = 0x7f0a00c3;
            public const int previousButton = 0x7f0a00c4;
            public const int progressDialogImage = 0x7f0a0030;
            public const int progressDialogTextView = 0x7f0a0031;
            public const int realTabcontent = 0x7f0a00c5;
            public const int relTimestamp = 0x7f0a0084;
            public const int rltFilter = 0x7f0a0085;
            public const int row_layout = 0x7f0a00c6;
            public const int ruminationKpi = 0x7f0a0032;
            public const int searchLayout = 0x7f0a0090;
            public const int searchView = 0x7f0a0088;
            public const int set_textview = 0x7f0a00c9;
            public const int set_textview02 = 0x7f0a00ca;
            public const int sharing = 0x7f0a0033;
            public const int swPushRegister = 0x7f0a0034;
            public const int swStartsWith = 0x7f0a0035;
            public const int tabhost = 0x7f0a00cb;
            public const int tabs = 0x7f0a00e4;
            public const int textview = 0x7f0a0036;
            public const int textview_graph_title = 0x7f0a00cc;
            public const int textview_small_time = 0x7f0a00cd;
            public const int textview_variable1_name = 0x7f0a00ce;
            public const int textview_variable1_value = 0x7f0a00cf;
            public const int textview_variable2_name = 0x7f0a00d0;
            public const int textview_variable2_value = 0x7f0a00d1;
            public const int tileLeft = 0x7f0a0037;
            public const int tileRight = 0x7f0a0038;
            public const int titles = 0x7f0a00d2;
            public const int tvCowsInDistressTitle = 0x7f0a0039;
            public const int tvCowsInDistressValue = 0x7f0a003a;
            public const int tvCowsInHeatTitle = 0x7f0a003b;
            public const int tvCowsInHeatValue = 0x7f0a003c;
            public const int tvCowsNotDetectedTitle = 0x7f0a003d;
            public const int tvCowsNotDetectedValue = 0x7f0a003e;
            public const int tvCowsToCheckTitle = 0x7f0a003f;
            public const int tvCowsToCheckValue = 0x7f0a0040;
            public const int tvGroupRoutineTitle = 0x7f0a0041;
            public const int tvGroupRoutineValue = 0x7f0a0042;
            public const int tvHealthTitle = 0x7f0a0043;
            public const int tvHealthValue = 0x7f0a0044;
            public const int tvHeatTitle = 0x7f0a0045;
            public const int tvHeatValue = 0x7f0a0046;
            public const int tvLastUpdated = 0x7f0a0047;
            public const int tvLeftCount = 0x7f0a0048;
            public const int tvLeftTitle = 0x7f0a0049;
            public const int tvPushOptionsTitle = 0x7f0a004a;
            public const int tvRightCount = 0x7f0a004b;
            public const int tvRightTitle = 0x7f0a004c;
            public const int tvRuminationTitle = 0x7f0a004d;
            public const int tvRuminationValue = 0x7f0a004e;
            public const int tvSearchOptionsTitle = 0x7f0a004f;
            public const int txtCowCardNumber = 0x7f0a00e5;
            public const int txtErrorMessage = 0x7f0a0050;
            public const int txtEulaDescription = 0x7f0a0051;
            public const int txtEulaTitle = 0x7f0a0052;
            public const int txtLastUpdated = 0x7f0a0086;
            public const int txtLegendTitle = 0x7f0a00e6;
            public const int txtLegendValue = 0x7f0a00e7;
            public const int txtMenuTitle = 0x7f0a0053;
            public const int txtNetworkError = 0x7f0a0054;
            public const int txtNoteDate = 0x7f0a00e8;
            public const int txtNoteText = 0x7f0a00e9;
            public const int txtPasswordTitle = 0x7f0a0055;
            public const int txtPasswordValue = 0x7f0a0056;
            public const int txtSearch = 0x7f0a0091;
            public const int txtTagNumber = 0x7f0a0087;
            public const int txtUserNameTitle = 0x7f0a0057;
            public const int txtUserNameValue = 0x7f0a0058;
            public const int txtUtilityMessage = 0x7f0a0059;
            public const int txtUtilityName = 0x7f0a005a;
            public const int txtUtilityTitle = 0x7f0a005b;
            public const int txtVersion = 0x7f0a005c;
            public const int txtWelcome = 0x7f0a005d;
            public const int txt_graph_title = 0x7f0a00d3;
            public const int txt_title = 0x7f0a00d4;
            public const int urlItemText = 0x7f0a005e;
            public const int vertical_line02 = 0x7f0a00d5;
        }

        public partial class Layout
        {
            public const int Alert_NetworkError = 0x7f0c0001;
            public const int ContextMenu_URLs = 0x7f0c0002;
            public const int CowNotesView = 0x7f0c001d;
            public const int FindCowCell = 0x7f0c0019;
            public const int Frag_Group_Chart = 0x7f0c001e;
            public const int FragmentAboutView = 0x7f0c0003;
            public const int FragmentDashboard = 0x7f0c0004;
            public const int FragmentFindCow = 0x7f0c001a;
            public const int FragmentGroupCardView = 0x7f0c001f;
            public const int FragmentSynchView = 0x7f0c0005;
            public const int LoginView = 0x7f0c0006;
            public const int Milk = 0x7f0c0020;
            public const int MilkItems = 0x7f0c0021;
            public const int MilkSummary = 0x7f0c0022;
            public const int Reports = 0x7f0c0007;
            public const int SplashView = 0x7f0c0008;
            public const int URLsContextMenuAdapterItem = 0x7f0c0009;
            public const int addnote_utility_view = 0x7f0c0016;
            public const int alert_cow_utility = 0x7f0c000a;
            public const int chart_legend_item = 0x7f0c0029;
            public const int cow_details_page = 0x7f0c001b;
            public const int cow_details_utility_actions = 0x7f0c001c;
            public const int cow_note_row = 0x7f0c002a;
            public const int cow_row = 0x7f0c0017;
            public const int cow_utility_view = 0x7f0c0018;
            public const int done_toast = 0x7f0c000b;
            public const int drawer_header = 0x7f0c000c;
            public const int drawer_list_item = 0x7f0c000d;
            public const int fragment_report_with_filters = 0x7f0c0013;
            public const int fragment_report_without_filters = 0x7f0c0014;
            public const int list_item_animal = 0x7f0c0015;
            public const int report_row = 0x7f0c000e;
            public const int view_cow_card = 0x7f0c0023;
            public const int view_cow_card_tab = 0x7f0c0024;
            public const int view_cow_charts = 0x7f0c0025;
            public const int view_eula = 0x7f0c000f;
            public const int view_frag_chart = 0x7f0c0026;
            public const int view_home = 0x7f0c0010;
            public const int view_network_error = 0x7f0c0011;
            public const int view_pregnancy_check_dialog = 0x7f0c0028;
            public const int view_settings = 0x7f0c0012;
            public const int view_utility_pregnancy_check = 0x7f0c0027;
        }

        public partial class Menu
        {
            public const int Share_menu = 0x7f0d0002;
            public const int menu = 0x7f0d0001;
        }

        public partial class Mipmap
        {
            public const int ic_launcher_ai = 0x7f0e0001;
            public const int ic_launcher_baby = 0x7f0e0002;
            public const int ic_launcher_cow_small = 0x7f0e0003;
            public const int ic_launcher_no_results = 0x7f0e0004;
            public const int ic_launcher_rings_small = 0x7f0e0005;
            public const int ic_launcher_tag = 0x7f0e0006;
            public const int ic_launcher_tag_small = 0x7f0e0007;
        }

        public partial class String
        {
            public const int app_name = 0x7f110001;
            public const int cowCardDetails = 0x7f11000f;
            public const int cowCardGraphs = 0x7f110010;
            public const int cowCardNotes = 0x7f110011;
            public const int cows_in_distress = 0x7f110002;
            public const int dashboard = 0x7f110003;
            public const int delete = 0x7f110012;
            public const int drawer_close = 0x7f110004;
            public const int drawer_open = 0x7f110005;
            public const int eula_accept = 0x7f110006;
            public const int eula_description = 0x7f110007;
            public const int eula_privacy_policy = 0x7f110008;
            public const int eula_terms_of_use = 0x7f110009;
            public const int eula_title = 0x7f11000a;
            public const int find_cow = 0x7f11000b;
            public const int group_routine = 0x7f11000c;
            public const int no_animals = 0x7f11000e;
            public const int share = 0x7f11000d;
        }

        public partial class Style
        {
            public const int FullScreenDialog = 0x7f120001;
            public const int ProgressDialogTheme = 0x7f120002;
        }
    }
}
