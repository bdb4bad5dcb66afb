// Stand-in for the Kraken engine's Android resource ids (not available here): the fields the
// app's Resource.designer.cs assigns, which the Android build fills in with the app's own ids.
namespace Kraken.Android
{
    /// <summary>
    /// Every int field here starts at 0 until the app's UpdateIdValues assigns it, whereas a
    /// library built for Xamarin.Android already holds its own ids in these fields.
    /// </summary>
    public class Resource
    {
        public class Attribute
        {
            public static int buttonSize;
            public static int cardBackgroundColor;
            public static int cardCornerRadius;
            public static int cardElevation;
            public static int cardMaxElevation;
            public static int cardPreventCornerOverlap;
            public static int cardUseCompatPadding;
            public static int circleCrop;
            public static int colorScheme;
            public static int com_facebook_auxiliary_view_position;
            public static int com_facebook_confirm_logout;
            public static int com_facebook_foreground_color;
            public static int com_facebook_horizontal_alignment;
            public static int com_facebook_is_cropped;
            public static int com_facebook_login_text;
            public static int com_facebook_logout_text;
            public static int com_facebook_object_id;
            public static int com_facebook_object_type;
            public static int com_facebook_preset_size;
            public static int com_facebook_style;
            public static int com_facebook_tooltip_mode;
            public static int contentPadding;
            public static int contentPaddingBottom;
            public static int contentPaddingLeft;
            public static int contentPaddingRight;
            public static int contentPaddingTop;
            public static int imageAspectRatio;
            public static int imageAspectRatioAdjust;
            public static int scopeUris;
        }
        public class Color
        {
            public static int cardview_dark_background;
            public static int cardview_light_background;
            public static int cardview_shadow_end_color;
            public static int cardview_shadow_start_color;
            public static int com_facebook_blue;
            public static int com_facebook_button_background_color;
            public static int com_facebook_button_background_color_disabled;
            public static int com_facebook_button_background_color_focused;
            public static int com_facebook_button_background_color_focused_disabled;
            public static int com_facebook_button_background_color_pressed;
            public static int com_facebook_button_background_color_selected;
            public static int com_facebook_button_border_color_focused;
            public static int com_facebook_button_login_silver_background_color;
            public static int com_facebook_button_login_silver_background_color_pressed;
            public static int com_facebook_button_send_background_color;
            public static int com_facebook_button_send_background_color_pressed;
            public static int com_facebook_button_text_color;
            public static int com_facebook_device_auth_text;
            public static int com_facebook_likeboxcountview_border_color;
            public static int com_facebook_likeboxcountview_text_color;
            public static int com_facebook_likeview_text_color;
            public static int com_facebook_messenger_blue;
            public static int com_facebook_send_button_text_color;
            public static int com_facebook_share_button_text_color;
            public static int common_action_bar_splitter;
            public static int common_google_signin_btn_text_dark;
            public static int common_google_signin_btn_text_dark_default;
            public static int common_google_signin_btn_text_dark_disabled;
            public static int common_google_signin_btn_text_dark_focused;
            public static int common_google_signin_btn_text_dark_pressed;
            public static int common_google_signin_btn_text_light;
            public static int common_google_signin_btn_text_light_default;
            public static int common_google_signin_btn_text_light_disabled;
            public static int common_google_signin_btn_text_light_focused;
            public static int common_google_signin_btn_text_light_pressed;
            public static int common_plus_signin_btn_text_dark;
            public static int common_plus_signin_btn_text_dark_default;
            public static int common_plus_signin_btn_text_dark_disabled;
            public static int common_plus_signin_btn_text_dark_focused;
            public static int common_plus_signin_btn_text_dark_pressed;
            public static int common_plus_signin_btn_text_light;
            public static int common_plus_signin_btn_text_light_default;
            public static int common_plus_signin_btn_text_light_disabled;
            public static int common_plus_signin_btn_text_light_focused;
            public static int common_plus_signin_btn_text_light_pressed;
        }
        public class Dimension
        {
            public static int cardview_compat_inset_shadow;
            public static int cardview_default_elevation;
            public static int cardview_default_radius;
            public static int com_facebook_auth_dialog_corner_radius;
            public static int com_facebook_auth_dialog_corner_radius_oversized;
            public static int com_facebook_button_corner_radius;
            public static int com_facebook_likeboxcountview_border_radius;
            public static int com_facebook_likeboxcountview_border_width;
            public static int com_facebook_likeboxcountview_caret_height;
            public static int com_facebook_likeboxcountview_caret_width;
            public static int com_facebook_likeboxcountview_text_padding;
            public static int com_facebook_likeboxcountview_text_size;
            public static int com_facebook_likeview_edge_padding;
            public static int com_facebook_likeview_internal_padding;
            public static int com_facebook_likeview_text_size;
            public static int com_facebook_profilepictureview_preset_size_large;
            public static int com_facebook_profilepictureview_preset_size_normal;
            public static int com_facebook_profilepictureview_preset_size_small;
            public static int com_facebook_share_button_compound_drawable_padding;
            public static int com_facebook_share_button_padding_bottom;
            public static int com_facebook_share_button_padding_left;
            public static int com_facebook_share_button_padding_right;
            public static int com_facebook_share_button_padding_top;
            public static int com_facebook_share_button_text_size;
            public static int com_facebook_tooltip_horizontal_padding;
        }
        public class Drawable
        {
            public static int com_facebook_auth_dialog_background;
            public static int com_facebook_auth_dialog_cancel_background;
            public static int com_facebook_auth_dialog_header_background;
            public static int com_facebook_button_background;
            public static int com_facebook_button_icon;
            public static int com_facebook_button_icon_blue;
            public static int com_facebook_button_icon_white;
            public static int com_facebook_button_like_background;
            public static int com_facebook_button_like_icon_selected;
            public static int com_facebook_button_login_silver_background;
            public static int com_facebook_button_send_background;
            public static int com_facebook_button_send_icon_blue;
            public static int com_facebook_button_send_icon_white;
            public static int com_facebook_close;
            public static int com_facebook_favicon_white;
            public static int com_facebook_profile_picture_blank_portrait;
            public static int com_facebook_profile_picture_blank_square;
            public static int com_facebook_send_button_icon;
            public static int com_facebook_tooltip_black_background;
            public static int com_facebook_tooltip_black_bottomnub;
            public static int com_facebook_tooltip_black_topnub;
            public static int com_facebook_tooltip_black_xout;
            public static int com_facebook_tooltip_blue_background;
            public static int com_facebook_tooltip_blue_bottomnub;
            public static int com_facebook_tooltip_blue_topnub;
            public static int com_facebook_tooltip_blue_xout;
            public static int common_full_open_on_phone;
            public static int common_google_signin_btn_icon_dark;
            public static int common_google_signin_btn_icon_dark_disabled;
            public static int common_google_signin_btn_icon_dark_focused;
            public static int common_google_signin_btn_icon_dark_normal;
            public static int common_google_signin_btn_icon_dark_pressed;
            public static int common_google_signin_btn_icon_light;
            public static int common_google_signin_btn_icon_light_disabled;
            public static int common_google_signin_btn_icon_light_focused;
            public static int common_google_signin_btn_icon_light_normal;
            public static int common_google_signin_btn_icon_light_pressed;
            public static int common_google_signin_btn_text_dark;
            public static int common_google_signin_btn_text_dark_disabled;
            public static int common_google_signin_btn_text_dark_focused;
            public static int common_google_signin_btn_text_dark_normal;
            public static int common_google_signin_btn_text_dark_pressed;
            public static int common_google_signin_btn_text_light;
            public static int common_google_signin_btn_text_light_disabled;
            public static int common_google_signin_btn_text_light_focused;
            public static int common_google_signin_btn_text_light_normal;
            public static int common_google_signin_btn_text_light_pressed;
            public static int common_ic_googleplayservices;
            public static int common_plus_signin_btn_icon_dark;
            public static int common_plus_signin_btn_icon_dark_disabled;
            public static int common_plus_signin_btn_icon_dark_focused;
            public static int common_plus_signin_btn_icon_dark_normal;
            public static int common_plus_signin_btn_icon_dark_pressed;
            public static int common_plus_signin_btn_icon_light;
            public static int common_plus_signin_btn_icon_light_disabled;
            public static int common_plus_signin_btn_icon_light_focused;
            public static int common_plus_signin_btn_icon_light_normal;
            public static int common_plus_signin_btn_icon_light_pressed;
            public static int common_plus_signin_btn_text_dark;
            public static int common_plus_signin_btn_text_dark_disabled;
            public static int common_plus_signin_btn_text_dark_focused;
            public static int common_plus_signin_btn_text_dark_normal;
            public static int common_plus_signin_btn_text_dark_pressed;
            public static int common_plus_signin_btn_text_light;
            public static int common_plus_signin_btn_text_light_disabled;
            public static int common_plus_signin_btn_text_light_focused;
            public static int common_plus_signin_btn_text_light_normal;
            public static int common_plus_signin_btn_text_light_pressed;
            public static int messenger_bubble_large_blue;
            public static int messenger_bubble_large_white;
            public static int messenger_bubble_small_blue;
            public static int messenger_bubble_small_white;
            public static int messenger_button_blue_bg_round;
            public static int messenger_button_blue_bg_selector;
            public static int messenger_button_send_round_shadow;
            public static int messenger_button_white_bg_round;
            public static int messenger_button_white_bg_selector;
        }
        public class Id
        {
            public static int adjust_height;
            public static int adjust_width;
            public static int auto;
            public static int automatic;
            public static int bottom;
            public static int box_count;
            public static int button;
            public static int cancel_button;
            public static int center;
            public static int com_facebook_body_frame;
            public static int com_facebook_button_xout;
            public static int com_facebook_device_auth_instructions;
            public static int com_facebook_device_dialog_title;
            public static int com_facebook_fragment_container;
            public static int com_facebook_login_activity_progress_bar;
            public static int com_facebook_tooltip_bubble_view_bottom_pointer;
            public static int com_facebook_tooltip_bubble_view_text_body;
            public static int com_facebook_tooltip_bubble_view_top_pointer;
            public static int confirmation_code;
            public static int dark;
            public static int display_always;
            public static int icon_only;
            public static int inline;
            public static int large;
            public static int left;
            public static int light;
            public static int messenger_send_button;
            public static int never_display;
            public static int none;
            public static int normal;
            public static int open_graph;
            public static int page;
            public static int progress_bar;
            public static int right;
            public static int small;
            public static int standard;
            public static int top;
            public static int unknown;
            public static int wide;
        }
        public class Integer
        {
            public static int google_play_services_version;
        }
        public class Layout
        {
            public static int com_facebook_activity_layout;
            public static int com_facebook_device_auth_dialog_fragment;
            public static int com_facebook_login_fragment;
            public static int com_facebook_tooltip_bubble;
            public static int messenger_button_send_blue_large;
            public static int messenger_button_send_blue_round;
            public static int messenger_button_send_blue_small;
            public static int messenger_button_send_white_large;
            public static int messenger_button_send_white_round;
            public static int messenger_button_send_white_small;
        }
        public class Raw
        {
            public static int gtm_analytics;
        }
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
            public static int auth_google_play_services_client_facebook_display_name;
            public static int auth_google_play_services_client_google_display_name;
            public static int com_facebook_device_auth_instructions;
            public static int com_facebook_image_download_unknown_error;
            public static int com_facebook_internet_permission_error_message;
            public static int com_facebook_internet_permission_error_title;
            public static int com_facebook_like_button_liked;
            public static int com_facebook_like_button_not_liked;
            public static int com_facebook_loading;
            public static int com_facebook_loginview_cancel_action;
            public static int com_facebook_loginview_log_in_button;
            public static int com_facebook_loginview_log_in_button_long;
            public static int com_facebook_loginview_log_out_action;
            public static int com_facebook_loginview_log_out_button;
            public static int com_facebook_loginview_logged_in_as;
            public static int com_facebook_loginview_logged_in_using_facebook;
            public static int com_facebook_send_button_text;
            public static int com_facebook_share_button_text;
            public static int com_facebook_tooltip_default;
            public static int common_google_play_services_api_unavailable_text;
            public static int common_google_play_services_enable_button;
            public static int common_google_play_services_enable_text;
            public static int common_google_play_services_enable_title;
            public static int common_google_play_services_install_button;
            public static int common_google_play_services_install_text_phone;
            public static int common_google_play_services_install_text_tablet;
            public static int common_google_play_services_install_title;
            public static int common_google_play_services_invalid_account_text;
            public static int common_google_play_services_invalid_account_title;
            public static int common_google_play_services_network_error_text;
            public static int common_google_play_services_network_error_title;
            public static int common_google_play_services_notification_ticker;
            public static int common_google_play_services_restricted_profile_text;
            public static int common_google_play_services_restricted_profile_title;
            public static int common_google_play_services_sign_in_failed_text;
            public static int common_google_play_services_sign_in_failed_title;
            public static int common_google_play_services_unknown_issue;
            public static int common_google_play_services_unsupported_text;
            public static int common_google_play_services_unsupported_title;
            public static int common_google_play_services_update_button;
            public static int common_google_play_services_update_text;
            public static int common_google_play_services_update_title;
            public static int common_google_play_services_updating_text;
            public static int common_google_play_services_updating_title;
            public static int common_google_play_services_wear_update_text;
            public static int common_open_on_phone;
            public static int common_signin_button_text;
            public static int common_signin_button_text_long;
            public static int library_name;
            public static int messenger_send_button_text;
        }
        public class Style
        {
            public static int Base_CardView;
            public static int CardView;
            public static int CardView_Dark;
            public static int CardView_Light;
            public static int MessengerButton;
            public static int MessengerButton_Blue;
            public static int MessengerButton_Blue_Large;
            public static int MessengerButton_Blue_Small;
            public static int MessengerButton_White;
            public static int MessengerButton_White_Large;
            public static int MessengerButton_White_Small;
            public static int MessengerButtonText;
            public static int MessengerButtonText_Blue;
            public static int MessengerButtonText_Blue_Large;
            public static int MessengerButtonText_Blue_Small;
            public static int MessengerButtonText_White;
            public static int MessengerButtonText_White_Large;
            public static int MessengerButtonText_White_Small;
            public static int com_facebook_auth_dialog;
            public static int com_facebook_button;
            public static int com_facebook_button_like;
            public static int com_facebook_button_send;
            public static int com_facebook_button_share;
            public static int com_facebook_loginview_default_style;
            public static int com_facebook_loginview_silver_style;
            public static int tooltip_bubble_text;
        }
        public class Styleable
        {
            /// <summary>
            /// Each int[] field in Styleable stays null until assigned, unlike the library's, which
            /// already hold attribute id arrays.
            /// </summary>
            public static int[] CardView;
            public static int CardView_android_minHeight;
            public static int CardView_android_minWidth;
            public static int CardView_cardBackgroundColor;
            public static int CardView_cardCornerRadius;
            public static int CardView_cardElevation;
            public static int CardView_cardMaxElevation;
            public static int CardView_cardPreventCornerOverlap;
            public static int CardView_cardUseCompatPadding;
            public static int CardView_contentPadding;
            public static int CardView_contentPaddingBottom;
            public static int CardView_contentPaddingLeft;
            public static int CardView_contentPaddingRight;
            public static int CardView_contentPaddingTop;
            public static int[] LoadingImageView;
            public static int LoadingImageView_circleCrop;
            public static int LoadingImageView_imageAspectRatio;
            public static int LoadingImageView_imageAspectRatioAdjust;
            public static int[] SignInButton;
            public static int SignInButton_buttonSize;
            public static int SignInButton_colorScheme;
            public static int SignInButton_scopeUris;
            public static int[] com_facebook_like_view;
            public static int com_facebook_like_view_com_facebook_auxiliary_view_position;
            public static int com_facebook_like_view_com_facebook_foreground_color;
            public static int com_facebook_like_view_com_facebook_horizontal_alignment;
            public static int com_facebook_like_view_com_facebook_object_id;
            public static int com_facebook_like_view_com_facebook_object_type;
            public static int com_facebook_like_view_com_facebook_style;
            public static int[] com_facebook_login_view;
            public static int com_facebook_login_view_com_facebook_confirm_logout;
            public static int com_facebook_login_view_com_facebook_login_text;
            public static int com_facebook_login_view_com_facebook_logout_text;
            public static int com_facebook_login_view_com_facebook_tooltip_mode;
            public static int[] com_facebook_profile_picture_view;
            public static int com_facebook_profile_picture_view_com_facebook_is_cropped;
            public static int com_facebook_profile_picture_view_com_facebook_preset_size;
        }
    }
}
