#pragma warning disable 1591

namespace MemberMobileApp.Droid {
	
	
	public partial class Resource {
		
		public class String {
			
			// aapt resource value: 0x7f0b0089
			public const int ApplicationName = 2131427465;
			
			// aapt resource value: 0x7f0b0088
			public const int Hello = 2131427464;
			
			// aapt resource value: 0x7f0b0026
			public const int abc_action_bar_home_description = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public const int abc_action_bar_up_description = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public const int abc_action_menu_overflow_description = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int abc_action_mode_done = 2131427369;
			
			// aapt resource value: 0x7f0b002a
			public const int abc_activity_chooser_view_see_all = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public const int abc_activitychooserview_choose_application = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public const int abc_capital_off = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int abc_capital_on = 2131427373;
			
			// aapt resource value: 0x7f0b0038
			public const int abc_font_family_body_1_material = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int abc_font_family_body_2_material = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public const int abc_font_family_button_material = 2131427386;
			
			// aapt resource value: 0x7f0b003b
			public const int abc_font_family_caption_material = 2131427387;
			
			// aapt resource value: 0x7f0b003c
			public const int abc_font_family_display_1_material = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int abc_font_family_display_2_material = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int abc_font_family_display_3_material = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int abc_font_family_display_4_material = 2131427391;
			
			// aapt resource value: 0x7f0b0040
			public const int abc_font_family_headline_material = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int abc_font_family_menu_material = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int abc_font_family_subhead_material = 2131427394;
			
			// aapt resource value: 0x7f0b0043
			public const int abc_font_family_title_material = 2131427395;
			
			// aapt resource value: 0x7f0b002e
			public const int abc_search_hint = 2131427374;
			
			// aapt resource value: 0x7f0b002f
			public const int abc_searchview_description_clear = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int abc_searchview_description_query = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int abc_searchview_description_search = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int abc_searchview_description_submit = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public const int abc_searchview_description_voice = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public const int abc_shareactionprovider_share_with = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int abc_shareactionprovider_share_with_application = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public const int abc_toolbar_collapse_description = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int search_menu_title = 2131427383;
			
			// aapt resource value: 0x7f0b0077
			public const int appbar_scrolling_view_behavior = 2131427447;
			
			// aapt resource value: 0x7f0b0078
			public const int bottom_sheet_behavior = 2131427448;
			
			// aapt resource value: 0x7f0b0079
			public const int character_counter_pattern = 2131427449;
			
			// aapt resource value: 0x7f0b0001
			public const int common_google_play_services_enable_button = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int common_google_play_services_enable_text = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int common_google_play_services_enable_title = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int common_google_play_services_install_button = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int common_google_play_services_install_text = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int common_google_play_services_install_title = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int common_google_play_services_notification_ticker = 2131427335;
			
			// aapt resource value: 0x7f0b0000
			public const int common_google_play_services_unknown_issue = 2131427328;
			
			// aapt resource value: 0x7f0b0008
			public const int common_google_play_services_unsupported_text = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int common_google_play_services_update_button = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int common_google_play_services_update_text = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int common_google_play_services_update_title = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int common_google_play_services_updating_text = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int common_google_play_services_wear_update_text = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public const int common_open_on_phone = 2131427342;
			
			// aapt resource value: 0x7f0b000f
			public const int common_signin_button_text = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int common_signin_button_text_long = 2131427344;
			
			// aapt resource value: 0x7f0b0044
			public const int lb_control_display_fast_forward_multiplier = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public const int lb_control_display_rewind_multiplier = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int lb_guidedaction_continue_title = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int lb_guidedaction_finish_title = 2131427399;
			
			// aapt resource value: 0x7f0b006b
			public const int lb_guidedactions_item_disabled_chevron_alpha = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public const int lb_guidedactions_item_disabled_description_text_alpha = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public const int lb_guidedactions_item_disabled_text_alpha = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public const int lb_guidedactions_item_enabled_chevron_alpha = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public const int lb_guidedactions_item_unselected_description_text_alpha = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int lb_guidedactions_item_unselected_text_alpha = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public const int lb_guidedactions_width_weight = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public const int lb_guidedactions_width_weight_two_panels = 2131427442;
			
			// aapt resource value: 0x7f0b0073
			public const int lb_guidedbuttonactions_width_weight = 2131427443;
			
			// aapt resource value: 0x7f0b0074
			public const int lb_guidedstep_height_weight = 2131427444;
			
			// aapt resource value: 0x7f0b0075
			public const int lb_guidedstep_height_weight_translucent = 2131427445;
			
			// aapt resource value: 0x7f0b0076
			public const int lb_guidedstep_keyline = 2131427446;
			
			// aapt resource value: 0x7f0b0048
			public const int lb_media_player_error = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public const int lb_navigation_menu_contentDescription = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int lb_onboarding_accessibility_next = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public const int lb_onboarding_get_started = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public const int lb_playback_controls_closed_captioning_disable = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public const int lb_playback_controls_closed_captioning_enable = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public const int lb_playback_controls_fast_forward = 2131427406;
			
			// aapt resource value: 0x7f0b004f
			public const int lb_playback_controls_fast_forward_multiplier = 2131427407;
			
			// aapt resource value: 0x7f0b0050
			public const int lb_playback_controls_hidden = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int lb_playback_controls_high_quality_disable = 2131427409;
			
			// aapt resource value: 0x7f0b0052
			public const int lb_playback_controls_high_quality_enable = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public const int lb_playback_controls_more_actions = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public const int lb_playback_controls_pause = 2131427412;
			
			// aapt resource value: 0x7f0b0055
			public const int lb_playback_controls_picture_in_picture = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public const int lb_playback_controls_play = 2131427414;
			
			// aapt resource value: 0x7f0b0057
			public const int lb_playback_controls_repeat_all = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public const int lb_playback_controls_repeat_none = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int lb_playback_controls_repeat_one = 2131427417;
			
			// aapt resource value: 0x7f0b005a
			public const int lb_playback_controls_rewind = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public const int lb_playback_controls_rewind_multiplier = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int lb_playback_controls_shown = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public const int lb_playback_controls_shuffle_disable = 2131427421;
			
			// aapt resource value: 0x7f0b005e
			public const int lb_playback_controls_shuffle_enable = 2131427422;
			
			// aapt resource value: 0x7f0b005f
			public const int lb_playback_controls_skip_next = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public const int lb_playback_controls_skip_previous = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public const int lb_playback_controls_thumb_down = 2131427425;
			
			// aapt resource value: 0x7f0b0062
			public const int lb_playback_controls_thumb_down_outline = 2131427426;
			
			// aapt resource value: 0x7f0b0063
			public const int lb_playback_controls_thumb_up = 2131427427;
			
			// aapt resource value: 0x7f0b0064
			public const int lb_playback_controls_thumb_up_outline = 2131427428;
			
			// aapt resource value: 0x7f0b0065
			public const int lb_playback_time_separator = 2131427429;
			
			// aapt resource value: 0x7f0b0066
			public const int lb_search_bar_hint = 2131427430;
			
			// aapt resource value: 0x7f0b0067
			public const int lb_search_bar_hint_speech = 2131427431;
			
			// aapt resource value: 0x7f0b0068
			public const int lb_search_bar_hint_with_title = 2131427432;
			
			// aapt resource value: 0x7f0b0069
			public const int lb_search_bar_hint_with_title_speech = 2131427433;
			
			// aapt resource value: 0x7f0b008a
			public const int library_name = 2131427466;
			
			// aapt resource value: 0x7f0b0011
			public const int mr_button_content_description = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int mr_cast_button_connected = 2131427346;
			
			// aapt resource value: 0x7f0b0013
			public const int mr_cast_button_connecting = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int mr_cast_button_disconnected = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int mr_chooser_searching = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public const int mr_chooser_title = 2131427350;
			
			// aapt resource value: 0x7f0b0017
			public const int mr_controller_album_art = 2131427351;
			
			// aapt resource value: 0x7f0b0018
			public const int mr_controller_casting_screen = 2131427352;
			
			// aapt resource value: 0x7f0b0019
			public const int mr_controller_close_description = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int mr_controller_collapse_group = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public const int mr_controller_disconnect = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int mr_controller_expand_group = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public const int mr_controller_no_info_available = 2131427357;
			
			// aapt resource value: 0x7f0b001e
			public const int mr_controller_no_media_selected = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public const int mr_controller_pause = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public const int mr_controller_play = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public const int mr_controller_stop = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public const int mr_controller_stop_casting = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int mr_controller_volume_slider = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public const int mr_system_route_name = 2131427364;
			
			// aapt resource value: 0x7f0b0025
			public const int mr_user_route_category_name = 2131427365;
			
			// aapt resource value: 0x7f0b006a
			public const int orb_search_action = 2131427434;
			
			// aapt resource value: 0x7f0b007a
			public const int password_toggle_content_description = 2131427450;
			
			// aapt resource value: 0x7f0b007b
			public const int path_password_eye = 2131427451;
			
			// aapt resource value: 0x7f0b007c
			public const int path_password_eye_mask_strike_through = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public const int path_password_eye_mask_visible = 2131427453;
			
			// aapt resource value: 0x7f0b007e
			public const int path_password_strike_through = 2131427454;
			
			// aapt resource value: 0x7f0b0080
			public const int sfpdfviewer_copy = 2131427456;
			
			// aapt resource value: 0x7f0b0081
			public const int sfpdfviewer_highlight = 2131427457;
			
			// aapt resource value: 0x7f0b0087
			public const int sfpdfviewer_hyperlink_cancel = 2131427463;
			
			// aapt resource value: 0x7f0b0085
			public const int sfpdfviewer_hyperlink_message = 2131427461;
			
			// aapt resource value: 0x7f0b0086
			public const int sfpdfviewer_hyperlink_open = 2131427462;
			
			// aapt resource value: 0x7f0b0084
			public const int sfpdfviewer_hyperlink_title = 2131427460;
			
			// aapt resource value: 0x7f0b0083
			public const int sfpdfviewer_strikethrough = 2131427459;
			
			// aapt resource value: 0x7f0b0082
			public const int sfpdfviewer_underline = 2131427458;
			
			// aapt resource value: 0x7f0b007f
			public const int status_bar_notification_info_overflow = 2131427455;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
