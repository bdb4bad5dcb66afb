#pragma warning disable 1591

namespace Cops.Android {
    
    
    /// <summary>
    ///  AUTO-GENERATED Resource class.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
            global::Kraken.Android.Resource.Attribute.buttonSize = global::Cops.Android.Resource.Attribute.buttonSize;
            global::Kraken.Android.Resource.Attribute.cardBackgroundColor = global::Cops.Android.Resource.Attribute.cardBackgroundColor;
            global::Kraken.Android.Resource.Attribute.cardCornerRadius = global::Cops.Android.Resource.Attribute.cardCornerRadius;
            global::Kraken.Android.Resource.Attribute.cardElevation = global::Cops.Android.Resource.Attribute.cardElevation;
            global::Kraken.Android.Resource.Attribute.cardMaxElevation = global::Cops.Android.Resource.Attribute.cardMaxElevation;
            global::Kraken.Android.Resource.Attribute.cardPreventCornerOverlap = global::Cops.Android.Resource.Attribute.cardPreventCornerOverlap;
            global::Kraken.Android.Resource.Attribute.cardUseCompatPadding = global::Cops.Android.Resource.Attribute.cardUseCompatPadding;
            global::Kraken.Android.Resource.Attribute.circleCrop = global::Cops.Android.Resource.Attribute.circleCrop;
            global::Kraken.Android.Resource.Attribute.colorScheme = global::Cops.Android.Resource.Attribute.colorScheme;
            global::Kraken.Android.Resource.Attribute.com_facebook_auxiliary_view_position = global::Cops.Android.Resource.Attribute.com_facebook_auxiliary_view_position;
            global::Kraken.Android.Resource.Attribute.com_facebook_confirm_logout = global::Cops.Android.Resource.Attribute.com_facebook_confirm_logout;
            global::Kraken.Android.Resource.Attribute.com_facebook_foreground_color = global::Cops.Android.Resource.Attribute.com_facebook_foreground_color;
            global::Kraken.Android.Resource.Attribute.com_facebook_horizontal_alignment = global::Cops.Android.Resource.Attribute.com_facebook_horizontal_alignment;
            global::Kraken.Android.Resource.Attribute.com_facebook_is_cropped = global::Cops.Android.Resource.Attribute.com_facebook_is_cropped;
            global::Kraken.Android.Resource.Attribute.com_facebook_login_text = global::Cops.Android.Resource.Attribute.com_facebook_login_text;
            global::Kraken.Android.Resource.Attribute.com_facebook_logout_text = global::Cops.Android.Resource.Attribute.com_facebook_logout_text;
            global::Kraken.Android.Resource.Attribute.com_facebook_object_id = global::Cops.Android.Resource.Attribute.com_facebook_object_id;
            global::Kraken.Android.Resource.Attribute.com_facebook_object_type = global::Cops.Android.Resource.Attribute.com_facebook_object_type;
            global::Kraken.Android.Resource.Attribute.com_facebook_preset_size = global::Cops.Android.Resource.Attribute.com_facebook_preset_size;
            global::Kraken.Android.Resource.Attribute.com_facebook_style = global::Cops.Android.Resource.Attribute.com_facebook_style;
            global::Kraken.Android.Resource.Attribute.com_facebook_tooltip_mode = global::Cops.Android.Resource.Attribute.com_facebook_tooltip_mode;
            global::Kraken.Android.Resource.Attribute.contentPadding = global::Cops.Android.Resource.Attribute.contentPadding;
            global::Kraken.Android.Resource.Attribute.contentPaddingBottom = global::Cops.Android.Resource.Attribute.contentPaddingBottom;
            global::Kraken.Android.Resource.Attribute.contentPaddingLeft = global::Cops.Android.Resource.Attribute.contentPaddingLeft;
            global::Kraken.Android.Resource.Attribute.contentPaddingRight = global::Cops.Android.Resource.Attribute.contentPaddingRight;
            global::Kraken.Android.Resource.Attribute.contentPaddingTop = global::Cops.Android.Resource.Attribute.contentPaddingTop;
            global::Kraken.Android.Resource.Attribute.imageAspectRatio = global::Cops.Android.Resource.Attribute.imageAspectRatio;
            global::Kraken.Android.Resource.Attribute.imageAspectRatioAdjust = global::Cops.Android.Resource.Attribute.imageAspectRatioAdjust;
            global::Kraken.Android.Resource.Attribute.scopeUris = global::Cops.Android.Resource.Attribute.scopeUris;
            global::Kraken.Android.Resource.Color.cardview_dark_background = global::Cops.Android.Resource.Color.cardview_dark_background;
            global::Kraken.Android.Resource.Color.cardview_light_background = global::Cops.Android.Resource.Color.cardview_light_background;
            global::Kraken.Android.Resource.Color.cardview_shadow_end_color = global::Cops.Android.Resource.Color.cardview_shadow_end_color;
            global::Kraken.Android.Resource.Color.cardview_shadow_start_color = global::Cops.Android.Resource.Color.cardview_shadow_start_color;
            global::Kraken.Android.Resource.Color.com_facebook_blue = global::Cops.Android.Resource.Color.com_facebook_blue;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color = global::Cops.Android.Resource.Color.com_facebook_button_background_color;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color_disabled = global::Cops.Android.Resource.Color.com_facebook_button_background_color_disabled;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color_focused = global::Cops.Android.Resource.Color.com_facebook_button_background_color_focused;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color_focused_disabled = global::Cops.Android.Resource.Color.com_facebook_button_background_color_focused_disabled;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color_pressed = global::Cops.Android.Resource.Color.com_facebook_button_background_color_pressed;
            global::Kraken.Android.Resource.Color.com_facebook_button_background_color_selected = global::Cops.Android.Resource.Color.com_facebook_button_background_color_selected;
            global::Kraken.Android.Resource.Color.com_facebook_button_border_color_focused = global::Cops.Android.Resource.Color.com_facebook_button_border_color_focused;
            global::Kraken.Android.Resource.Color.com_facebook_button_login_silver_background_color = global::Cops.Android.Resource.Color.com_facebook_button_login_silver_background_color;
            global::Kraken.Android.Resource.Color.com_facebook_button_login_silver_background_color_pressed = global::Cops.Android.Resource.Color.com_facebook_button_login_silver_background_color_pressed;
            global::Kraken.Android.Resource.Color.com_facebook_button_send_background_color = global::Cops.Android.Resource.Color.com_facebook_button_send_background_color;
            global::Kraken.Android.Resource.Color.com_facebook_button_send_background_color_pressed = global::Cops.Android.Resource.Color.com_facebook_button_send_background_color_pressed;
            global::Kraken.Android.Resource.Color.com_facebook_button_text_color = global::Cops.Android.Resource.Color.com_facebook_button_text_color;
            global::Kraken.Android.Resource.Color.com_facebook_device_auth_text = global::Cops.Android.Resource.Color.com_facebook_device_auth_text;
            global::Kraken.Android.Resource.Color.com_facebook_likeboxcountview_border_color = global::Cops.Android.Resource.Color.com_facebook_likeboxcountview_border_color;
            global::Kraken.Android.Resource.Color.com_facebook_likeboxcountview_text_color = global::Cops.Android.Resource.Color.com_facebook_likeboxcountview_text_color;
            global::Kraken.Android.Resource.Color.com_facebook_likeview_text_color = global::Cops.Android.Resource.Color.com_facebook_likeview_text_color;
            global::Kraken.Android.Resource.Color.com_facebook_messenger_blue = global::Cops.Android.Resource.Color.com_facebook_messenger_blue;
            global::Kraken.Android.Resource.Color.com_facebook_send_button_text_color = global::Cops.Android.Resource.Color.com_facebook_send_button_text_color;
            global::Kraken.Android.Resource.Color.com_facebook_share_button_text_color = global::Cops.Android.Resource.Color.com_facebook_share_button_text_color;
            global::Kraken.Android.Resource.Color.common_action_bar_splitter = global::Cops.Android.Resource.Color.common_action_bar_splitter;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_dark = global::Cops.Android.Resource.Color.common_google_signin_btn_text_dark;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_dark_default = global::Cops.Android.Resource.Color.common_google_signin_btn_text_dark_default;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_dark_disabled = global::Cops.Android.Resource.Color.common_google_signin_btn_text_dark_disabled;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_dark_focused = global::Cops.Android.Resource.Color.common_google_signin_btn_text_dark_focused;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_dark_pressed = global::Cops.Android.Resource.Color.common_google_signin_btn_text_dark_pressed;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_light = global::Cops.Android.Resource.Color.common_google_signin_btn_text_light;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_light_default = global::Cops.Android.Resource.Color.common_google_signin_btn_text_light_default;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_light_disabled = global::Cops.Android.Resource.Color.common_google_signin_btn_text_light_disabled;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_light_focused = global::Cops.Android.Resource.Color.common_google_signin_btn_text_light_focused;
            global::Kraken.Android.Resource.Color.common_google_signin_btn_text_light_pressed = global::Cops.Android.Resource.Color.common_google_signin_btn_text_light_pressed;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_dark = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_dark;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_dark_default = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_dark_default;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_dark_disabled = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_dark_disabled;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_dark_focused = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_dark_focused;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_dark_pressed = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_dark_pressed;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_light = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_light;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_light_default = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_light_default;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_light_disabled = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_light_disabled;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_light_focused = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_light_focused;
            global::Kraken.Android.Resource.Color.common_plus_signin_btn_text_light_pressed = global::Cops.Android.Resource.Color.common_plus_signin_btn_text_light_pressed;
            global::Kraken.Android.Resource.Dimension.cardview_compat_inset_shadow = global::Cops.Android.Resource.Dimension.cardview_compat_inset_shadow;
            global::Kraken.Android.Resource.Dimension.cardview_default_elevation = global::Cops.Android.Resource.Dimension.cardview_default_elevation;
            global::Kraken.Android.Resource.Dimension.cardview_default_radius = global::Cops.Android.Resource.Dimension.cardview_default_radius;
            global::Kraken.Android.Resource.Dimension.com_facebook_auth_dialog_corner_radius = global::Cops.Android.Resource.Dimension.com_facebook_auth_dialog_corner_radius;
            global::Kraken.Android.Resource.Dimension.com_facebook_auth_dialog_corner_radius_oversized = global::Cops.Android.Resource.Dimension.com_facebook_auth_dialog_corner_radius_oversized;
            global::Kraken.Android.Resource.Dimension.com_facebook_button_corner_radius = global::Cops.Android.Resource.Dimension.com_facebook_button_corner_radius;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_border_radius = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_border_radius;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_border_width = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_border_width;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_height = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_height;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_width = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_caret_width;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_text_padding = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_text_padding;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeboxcountview_text_size = global::Cops.Android.Resource.Dimension.com_facebook_likeboxcountview_text_size;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeview_edge_padding = global::Cops.Android.Resource.Dimension.com_facebook_likeview_edge_padding;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeview_internal_padding = global::Cops.Android.Resource.Dimension.com_facebook_likeview_internal_padding;
            global::Kraken.Android.Resource.Dimension.com_facebook_likeview_text_size = global::Cops.Android.Resource.Dimension.com_facebook_likeview_text_size;
            global::Kraken.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_large = global::Cops.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_large;
            global::Kraken.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal = global::Cops.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_normal;
            global::Kraken.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_small = global::Cops.Android.Resource.Dimension.com_facebook_profilepictureview_preset_size_small;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_compound_drawable_padding = global::Cops.Android.Resource.Dimension.com_facebook_share_button_compound_drawable_padding;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_padding_bottom = global::Cops.Android.Resource.Dimension.com_facebook_share_button_padding_bottom;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_padding_left = global::Cops.Android.Resource.Dimension.com_facebook_share_button_padding_left;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_padding_right = global::Cops.Android.Resource.Dimension.com_facebook_share_button_padding_right;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_padding_top = global::Cops.Android.Resource.Dimension.com_facebook_share_button_padding_top;
            global::Kraken.Android.Resource.Dimension.com_facebook_share_button_text_size = global::Cops.Android.Resource.Dimension.com_facebook_share_button_text_size;
            global::Kraken.Android.Resource.Dimension.com_facebook_tooltip_horizontal_padding = global::Cops.Android.Resource.Dimension.com_facebook_tooltip_horizontal_padding;
            global::Kraken.Android.Resource.Drawable.com_facebook_auth_dialog_background = global::Cops.Android.Resource.Drawable.com_facebook_auth_dialog_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_auth_dialog_cancel_background = global::Cops.Android.Resource.Drawable.com_facebook_auth_dialog_cancel_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_auth_dialog_header_background = global::Cops.Android.Resource.Drawable.com_facebook_auth_dialog_header_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_background = global::Cops.Android.Resource.Drawable.com_facebook_button_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_icon = global::Cops.Android.Resource.Drawable.com_facebook_button_icon;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_icon_blue = global::Cops.Android.Resource.Drawable.com_facebook_button_icon_blue;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_icon_white = global::Cops.Android.Resource.Drawable.com_facebook_button_icon_white;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_like_background = global::Cops.Android.Resource.Drawable.com_facebook_button_like_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_like_icon_selected = global::Cops.Android.Resource.Drawable.com_facebook_button_like_icon_selected;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_login_silver_background = global::Cops.Android.Resource.Drawable.com_facebook_button_login_silver_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_send_background = global::Cops.Android.Resource.Drawable.com_facebook_button_send_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_send_icon_blue = global::Cops.Android.Resource.Drawable.com_facebook_button_send_icon_blue;
            global::Kraken.Android.Resource.Drawable.com_facebook_button_send_icon_white = global::Cops.Android.Resource.Drawable.com_facebook_button_send_icon_white;
            global::Kraken.Android.Resource.Drawable.com_facebook_close = global::Cops.Android.Resource.Drawable.com_facebook_close;
            global::Kraken.Android.Resource.Drawable.com_facebook_favicon_white = global::Cops.Android.Resource.Drawable.com_facebook_favicon_white;
            global::Kraken.Android.Resource.Drawable.com_facebook_profile_picture_blank_portrait = global::Cops.Android.Resource.Drawable.com_facebook_profile_picture_blank_portrait;
            global::Kraken.Android.Resource.Drawable.com_facebook_profile_picture_blank_square = global::Cops.Android.Resource.Drawable.com_facebook_profile_picture_blank_square;
            global::Kraken.Android.Resource.Drawable.com_facebook_send_button_icon = global::Cops.Android.Resource.Drawable.com_facebook_send_button_icon;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_black_background = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_black_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_black_bottomnub = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_black_bottomnub;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_black_topnub = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_black_topnub;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_black_xout = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_black_xout;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_blue_background = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_blue_background;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_blue_bottomnub = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_blue_bottomnub;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_blue_topnub = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_blue_topnub;
            global::Kraken.Android.Resource.Drawable.com_facebook_tooltip_blue_xout = global::Cops.Android.Resource.Drawable.com_facebook_tooltip_blue_xout;
            global::Kraken.Android.Resource.Drawable.common_full_open_on_phone = global::Cops.Android.Resource.Drawable.common_full_open_on_phone;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_dark = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_dark;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_dark_disabled = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_dark_disabled;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_dark_focused = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_dark_focused;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_dark_normal = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_dark_normal;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_dark_pressed = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_dark_pressed;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_light = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_light;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_light_disabled = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_light_disabled;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_light_focused = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_light_focused;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_light_normal = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_light_normal;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_icon_light_pressed = global::Cops.Android.Resource.Drawable.common_google_signin_btn_icon_light_pressed;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_dark = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_dark;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_dark_disabled = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_dark_disabled;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_dark_focused = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_dark_focused;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_dark_normal = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_dark_normal;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_dark_pressed = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_dark_pressed;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_light = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_light;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_light_disabled = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_light_disabled;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_light_focused = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_light_focused;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_light_normal = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_light_normal;
            global::Kraken.Android.Resource.Drawable.common_google_signin_btn_text_light_pressed = global::Cops.Android.Resource.Drawable.common_google_signin_btn_text_light_pressed;
            global::Kraken.Android.Resource.Drawable.common_ic_googleplayservices = global::Cops.Android.Resource.Drawable.common_ic_googleplayservices;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_dark = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_dark;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_disabled = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_disabled;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_focused = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_focused;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_normal = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_normal;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_pressed = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_dark_pressed;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_light = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_light;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_light_disabled = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_light_disabled;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_light_focused = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_light_focused;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_light_normal = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_light_normal;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_icon_light_pressed = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_icon_light_pressed;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_dark = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_dark;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_dark_disabled = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_dark_disabled;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_dark_focused = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_dark_focused;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_dark_normal = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_dark_normal;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_dark_pressed = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_dark_pressed;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_light = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_light;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_light_disabled = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_light_disabled;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_light_focused = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_light_focused;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_light_normal = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_light_normal;
            global::Kraken.Android.Resource.Drawable.common_plus_signin_btn_text_light_pressed = global::Cops.Android.Resource.Drawable.common_plus_signin_btn_text_light_pressed;
            global::Kraken.Android.Resource.Drawable.messenger_bubble_large_blue = global::Cops.Android.Resource.Drawable.messenger_bubble_large_blue;
            global::Kraken.Android.Resource.Drawable.messenger_bubble_large_white = global::Cops.Android.Resource.Drawable.messenger_bubble_large_white;
            global::Kraken.Android.Resource.Drawable.messenger_bubble_small_blue = global::Cops.Android.Resource.Drawable.messenger_bubble_small_blue;
            global::Kraken.Android.Resource.Drawable.messenger_bubble_small_white = global::Cops.Android.Resource.Drawable.messenger_bubble_small_white;
            global::Kraken.Android.Resource.Drawable.messenger_button_blue_bg_round = global::Cops.Android.Resource.Drawable.messenger_button_blue_bg_round;
            global::Kraken.Android.Resource.Drawable.messenger_button_blue_bg_selector = global::Cops.Android.Resource.Drawable.messenger_button_blue_bg_selector;
            global::Kraken.Android.Resource.Drawable.messenger_button_send_round_shadow = global::Cops.Android.Resource.Drawable.messenger_button_send_round_shadow;
            global::Kraken.Android.Resource.Drawable.messenger_button_white_bg_round = global::Cops.Android.Resource.Drawable.messenger_button_white_bg_round;
            global::Kraken.Android.Resource.Drawable.messenger_button_white_bg_selector = global::Cops.Android.Resource.Drawable.messenger_button_white_bg_selector;
            global::Kraken.Android.Resource.Id.adjust_height = global::Cops.Android.Resource.Id.adjust_height;
            global::Kraken.Android.Resource.Id.adjust_width = global::Cops.Android.Resource.Id.adjust_width;
            global::Kraken.Android.Resource.Id.auto = global::Cops.Android.Resource.Id.auto;
            global::Kraken.Android.Resource.Id.automatic = global::Cops.Android.Resource.Id.automatic;
            global::Kraken.Android.Resource.Id.bottom = global::Cops.Android.Resource.Id.bottom;
            global::Kraken.Android.Resource.Id.box_count = global::Cops.Android.Resource.Id.box_count;
            global::Kraken.Android.Resource.Id.button = global::Cops.Android.Resource.Id.button;
            global::Kraken.Android.Resource.Id.cancel_button = global::Cops.Android.Resource.Id.cancel_button;
            global::Kraken.Android.Resource.Id.center = global::Cops.Android.Resource.Id.center;
            global::Kraken.Android.Resource.Id.com_facebook_body_frame = global::Cops.Android.Resource.Id.com_facebook_body_frame;
            global::Kraken.Android.Resource.Id.com_facebook_button_xout = global::Cops.Android.Resource.Id.com_facebook_button_xout;
            global::Kraken.Android.Resource.Id.com_facebook_device_auth_instructions = global::Cops.Android.Resource.Id.com_facebook_device_auth_instructions;
            global::Kraken.Android.Resource.Id.com_facebook_device_dialog_title = global::Cops.Android.Resource.Id.com_facebook_device_dialog_title;
            global::Kraken.Android.Resource.Id.com_facebook_fragment_container = global::Cops.Android.Resource.Id.com_facebook_fragment_container;
            global::Kraken.Android.Resource.Id.com_facebook_login_activity_progress_bar = global::Cops.Android.Resource.Id.com_facebook_login_activity_progress_bar;
            global::Kraken.Android.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer = global::Cops.Android.Resource.Id.com_facebook_tooltip_bubble_view_bottom_pointer;
            global::Kraken.Android.Resource.Id.com_facebook_tooltip_bubble_view_text_body = global::Cops.Android.Resource.Id.com_facebook_tooltip_bubble_view_text_body;
            global::Kraken.Android.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer = global::Cops.Android.Resource.Id.com_facebook_tooltip_bubble_view_top_pointer;
            global::Kraken.Android.Resource.Id.confirmation_code = global::Cops.Android.Resource.Id.confirmation_code;
            global::Kraken.Android.Resource.Id.dark = global::Cops.Android.Resource.Id.dark;
            global::Kraken.Android.Resource.Id.display_always = global::Cops.Android.Resource.Id.display_always;
            global::Kraken.Android.Resource.Id.icon_only = global::Cops.Android.Resource.Id.icon_only;
            global::Kraken.Android.Resource.Id.inline = global::Cops.Android.Resource.Id.inline;
            global::Kraken.Android.Resource.Id.large = global::Cops.Android.Resource.Id.large;
            global::Kraken.Android.Resource.Id.left = global::Cops.Android.Resource.Id.left;
            global::Kraken.Android.Resource.Id.light = global::Cops.Android.Resource.Id.light;
            global::Kraken.Android.Resource.Id.messenger_send_button = global::Cops.Android.Resource.Id.messenger_send_button;
            global::Kraken.Android.Resource.Id.never_display = global::Cops.Android.Resource.Id.never_display;
            global::Kraken.Android.Resource.Id.none = global::Cops.Android.Resource.Id.none;
            global::Kraken.Android.Resource.Id.normal = global::Cops.Android.Resource.Id.normal;
            global::Kraken.Android.Resource.Id.open_graph = global::Cops.Android.Resource.Id.open_graph;
            global::Kraken.Android.Resource.Id.page = global::Cops.Android.Resource.Id.page;
            global::Kraken.Android.Resource.Id.progress_bar = global::Cops.Android.Resource.Id.progress_bar;
            global::Kraken.Android.Resource.Id.right = global::Cops.Android.Resource.Id.right;
            global::Kraken.Android.Resource.Id.small = global::Cops.Android.Resource.Id.small;
            global::Kraken.Android.Resource.Id.standard = global::Cops.Android.Resource.Id.standard;
            global::Kraken.Android.Resource.Id.top = global::Cops.Android.Resource.Id.top;
            global::Kraken.Android.Resource.Id.unknown = global::Cops.Android.Resource.Id.unknown;
            global::Kraken.Android.Resource.Id.wide = global::Cops.Android.Resource.Id.wide;
            global::Kraken.Android.Resource.Integer.google_play_services_version = global::Cops.Android.Resource.Integer.google_play_services_version;
            global::Kraken.Android.Resource.Layout.com_facebook_activity_layout = global::Cops.Android.Resource.Layout.com_facebook_activity_layout;
            global::Kraken.Android.Resource.Layout.com_facebook_device_auth_dialog_fragment = global::Cops.Android.Resource.Layout.com_facebook_device_auth_dialog_fragment;
            global::Kraken.Android.Resource.Layout.com_facebook_login_fragment = global::Cops.Android.Resource.Layout.com_facebook_login_fragment;
            global::Kraken.Android.Resource.Layout.com_facebook_tooltip_bubble = global::Cops.Android.Resource.Layout.com_facebook_tooltip_bubble;
            global::Kraken.Android.Resource.Layout.messenger_button_send_blue_large = global::Cops.Android.Resource.Layout.messenger_button_send_blue_large;
            global::Kraken.Android.Resource.Layout.messenger_button_send_blue_round = global::Cops.Android.Resource.Layout.messenger_button_send_blue_round;
            global::Kraken.Android.Resource.Layout.messenger_button_send_blue_small = global::Cops.Android.Resource.Layout.messenger_button_send_blue_small;
            global::Kraken.Android.Resource.Layout.messenger_button_send_white_large = global::Cops.Android.Resource.Layout.messenger_button_send_white_large;
            global::Kraken.Android.Resource.Layout.messenger_button_send_white_round = global::Cops.Android.Resource.Layout.messenger_button_send_white_round;
            global::Kraken.Android.Resource.Layout.messenger_button_send_white_small = global::Cops.Android.Resource.Layout.messenger_button_send_white_small;
            global::Kraken.Android.Resource.Raw.gtm_analytics = global::Cops.Android.Resource.Raw.gtm_analytics;
            global::Kraken.Android.Resource.String.ApplicationName = global::Cops.Android.Resource.String.ApplicationName;
            global::Kraken.Android.Resource.String.Hello = global::Cops.Android.Resource.String.Hello;
            global::Kraken.Android.Resource.String.auth_google_play_services_client_facebook_display_name = global::Cops.Android.Resource.String.auth_google_play_services_client_facebook_display_name;
            global::Kraken.Android.Resource.String.auth_google_play_services_client_google_display_name = global::Cops.Android.Resource.String.auth_google_play_services_client_google_display_name;
            global::Kraken.Android.Resource.String.com_facebook_device_auth_instructions = global::Cops.Android.Resource.String.com_facebook_device_auth_instructions;
            global::Kraken.Android.Resource.String.com_facebook_image_download_unknown_error = global::Cops.Android.Resource.String.com_facebook_image_download_unknown_error;
            global::Kraken.Android.Resource.String.com_facebook_internet_permission_error_message = global::Cops.Android.Resource.String.com_facebook_internet_permission_error_message;
            global::Kraken.Android.Resource.String.com_facebook_internet_permission_error_title = global::Cops.Android.Resource.String.com_facebook_internet_permission_error_title;
            global::Kraken.Android.Resource.String.com_facebook_like_button_liked = global::Cops.Android.Resource.String.com_facebook_like_button_liked;
            global::Kraken.Android.Resource.String.com_facebook_like_button_not_liked = global::Cops.Android.Resource.String.com_facebook_like_button_not_liked;
            global::Kraken.Android.Resource.String.com_facebook_loading = global::Cops.Android.Resource.String.com_facebook_loading;
            global::Kraken.Android.Resource.String.com_facebook_loginview_cancel_action = global::Cops.Android.Resource.String.com_facebook_loginview_cancel_action;
            global::Kraken.Android.Resource.String.com_facebook_loginview_log_in_button = global::Cops.Android.Resource.String.com_facebook_loginview_log_in_button;
            global::Kraken.Android.Resource.String.com_facebook_loginview_log_in_button_long = global::Cops.Android.Resource.String.com_facebook_loginview_log_in_button_long;
            global::Kraken.Android.Resource.String.com_facebook_loginview_log_out_action = global::Cops.Android.Resource.String.com_facebook_loginview_log_out_action;
            global::Kraken.Android.Resource.String.com_facebook_loginview_log_out_button = global::Cops.Android.Resource.String.com_facebook_loginview_log_out_button;
            global::Kraken.Android.Resource.String.com_facebook_loginview_logged_in_as = global::Cops.Android.Resource.String.com_facebook_loginview_logged_in_as;
            global::Kraken.Android.Resource.String.com_facebook_loginview_logged_in_using_facebook = global::Cops.Android.Resource.String.com_facebook_loginview_logged_in_using_facebook;
            global::Kraken.Android.Resource.String.com_facebook_send_button_text = global::Cops.Android.Resource.String.com_facebook_send_button_text;
            global::Kraken.Android.Resource.String.com_facebook_share_button_text = global::Cops.Android.Resource.String.com_facebook_share_button_text;
            global::Kraken.Android.Resource.String.com_facebook_tooltip_default = global::Cops.Android.Resource.String.com_facebook_tooltip_default;
            global::Kraken.Android.Resource.String.common_google_play_services_api_unavailable_text = global::Cops.Android.Resource.String.common_google_play_services_api_unavailable_text;
            global::Kraken.Android.Resource.String.common_google_play_services_enable_button = global::Cops.Android.Resource.String.common_google_play_services_enable_button;
            global::Kraken.Android.Resource.String.common_google_play_services_enable_text = global::Cops.Android.Resource.String.common_google_play_services_enable_text;
            global::Kraken.Android.Resource.String.common_google_play_services_enable_title = global::Cops.Android.Resource.String.common_google_play_services_enable_title;
            global::Kraken.Android.Resource.String.common_google_play_services_install_button = global::Cops.Android.Resource.String.common_google_play_services_install_button;
            global::Kraken.Android.Resource.String.common_google_play_services_install_text_phone = global::Cops.Android.Resource.String.common_google_play_services_install_text_phone;
            global::Kraken.Android.Resource.String.common_google_play_services_install_text_tablet = global::Cops.Android.Resource.String.common_google_play_services_install_text_tablet;
            global::Kraken.Android.Resource.String.common_google_play_services_install_title = global::Cops.Android.Resource.String.common_google_play_services_install_title;
            global::Kraken.Android.Resource.String.common_google_play_services_invalid_account_text = global::Cops.Android.Resource.String.common_google_play_services_invalid_account_text;
            global::Kraken.Android.Resource.String.common_google_play_services_invalid_account_title = global::Cops.Android.Resource.String.common_google_play_services_invalid_account_title;
            global::Kraken.Android.Resource.String.common_google_play_services_network_error_text = global::Cops.Android.Resource.String.common_google_play_services_network_error_text;
            global::Kraken.Android.Resource.String.common_google_play_services_network_error_title = global::Cops.Android.Resource.String.common_google_play_services_network_error_title;
            global::Kraken.Android.Resource.String.common_google_play_services_notification_ticker = global::Cops.Android.Resource.String.common_google_play_services_notification_ticker;
            global::Kraken.Android.Resource.String.common_google_play_services_restricted_profile_text = global::Cops.Android.Resource.String.common_google_play_services_restricted_profile_text;
            global::Kraken.Android.Resource.String.common_google_play_services_restricted_profile_title = global::Cops.Android.Resource.String.common_google_play_services_restricted_profile_title;
            global::Kraken.Android.Resource.String.common_google_play_services_sign_in_failed_text = global::Cops.Android.Resource.String.common_google_play_services_sign_in_failed_text;
            global::Kraken.Android.Resource.String.common_google_play_services_sign_in_failed_title = global::Cops.Android.Resource.String.common_google_play_services_sign_in_failed_title;
            global::Kraken.Android.Resource.String.common_google_play_services_unknown_issue = global::Cops.Android.Resource.String.common_google_play_services_unknown_issue;
            global::Kraken.Android.Resource.String.common_google_play_services_unsupported_text = global::Cops.Android.Resource.String.common_google_play_services_unsupported_text;
            global::Kraken.Android.Resource.String.common_google_play_services_unsupported_title = global::Cops.Android.Resource.String.common_google_play_services_unsupported_title;
            global::Kraken.Android.Resource.String.common_google_play_services_update_button = global::Cops.Android.Resource.String.common_google_play_services_update_button;
            global::Kraken.Android.Resource.String.common_google_play_services_update_text = global::Cops.Android.Resource.String.common_google_play_services_update_text;
            global::Kraken.Android.Resource.String.common_google_play_services_update_title = global::Cops.Android.Resource.String.common_google_play_services_update_title;
            global::Kraken.Android.Resource.String.common_google_play_services_updating_text = global::Cops.Android.Resource.String.common_google_play_services_updating_text;
            global::Kraken.Android.Resource.String.common_google_play_services_updating_title = global::Cops.Android.Resource.String.common_google_play_services_updating_title;
            global::Kraken.Android.Resource.String.common_google_play_services_wear_update_text = global::Cops.Android.Resource.String.common_google_play_services_wear_update_text;
            global::Kraken.Android.Resource.String.common_open_on_phone = global::Cops.Android.Resource.String.common_open_on_phone;
            global::Kraken.Android.Resource.String.common_signin_button_text = global::Cops.Android.Resource.String.common_signin_button_text;
            global::Kraken.Android.Resource.String.common_signin_button_text_long = global::Cops.Android.Resource.String.common_signin_button_text_long;
            global::Kraken.Android.Resource.String.library_name = global::Cops.Android.Resource.String.library_name;
            global::Kraken.Android.Resource.String.messenger_send_button_text = global::Cops.Android.Resource.String.messenger_send_button_text;
            global::Kraken.Android.Resource.Style.Base_CardView = global::Cops.Android.Resource.Style.Base_CardView;
            global::Kraken.Android.Resource.Style.CardView = global::Cops.Android.Resource.Style.CardView;
            global::Kraken.Android.Resource.Style.CardView_Dark = global::Cops.Android.Resource.Style.CardView_Dark;
            global::Kraken.Android.Resource.Style.CardView_Light = global::Cops.Android.Resource.Style.CardView_Light;
            global::Kraken.Android.Resource.Style.MessengerButton = global::Cops.Android.Resource.Style.MessengerButton;
            global::Kraken.Android.Resource.Style.MessengerButton_Blue = global::Cops.Android.Resource.Style.MessengerButton_Blue;
            global::Kraken.Android.Resource.Style.MessengerButton_Blue_Large = global::Cops.Android.Resource.Style.MessengerButton_Blue_Large;
            global::Kraken.Android.Resource.Style.MessengerButton_Blue_Small = global::Cops.Android.Resource.Style.MessengerButton_Blue_Small;
            global::Kraken.Android.Resource.Style.MessengerButton_White = global::Cops.Android.Resource.Style.MessengerButton_White;
            global::Kraken.Android.Resource.Style.MessengerButton_White_Large = global::Cops.Android.Resource.Style.MessengerButton_White_Large;
            global::Kraken.Android.Resource.Style.MessengerButton_White_Small = global::Cops.Android.Resource.Style.MessengerButton_White_Small;
            global::Kraken.Android.Resource.Style.MessengerButtonText = global::Cops.Android.Resource.Style.MessengerButtonText;
            global::Kraken.Android.Resource.Style.MessengerButtonText_Blue = global::Cops.Android.Resource.Style.MessengerButtonText_Blue;
            global::Kraken.Android.Resource.Style.MessengerButtonText_Blue_Large = global::Cops.Android.Resource.Style.MessengerButtonText_Blue_Large;
            global::Kraken.Android.Resource.Style.MessengerButtonText_Blue_Small = global::Cops.Android.Resource.Style.MessengerButtonText_Blue_Small;
            global::Kraken.Android.Resource.Style.MessengerButtonText_White = global::Cops.Android.Resource.Style.MessengerButtonText_White;
            global::Kraken.Android.Resource.Style.MessengerButtonText_White_Large = global::Cops.Android.Resource.Style.MessengerButtonText_White_Large;
            global::Kraken.Android.Resource.Style.MessengerButtonText_White_Small = global::Cops.Android.Resource.Style.MessengerButtonText_White_Small;
            global::Kraken.Android.Resource.Style.com_facebook_auth_dialog = global::Cops.Android.Resource.Style.com_facebook_auth_dialog;
            global::Kraken.Android.Resource.Style.com_facebook_button = global::Cops.Android.Resource.Style.com_facebook_button;
            global::Kraken.Android.Resource.Style.com_facebook_button_like = global::Cops.Android.Resource.Style.com_facebook_button_like;
            global::Kraken.Android.Resource.Style.com_facebook_button_send = global::Cops.Android.Resource.Style.com_facebook_button_send;
            global::Kraken.Android.Resource.Style.com_facebook_button_share = global::Cops.Android.Resource.Style.com_facebook_button_share;
            global::Kraken.Android.Resource.Style.com_facebook_loginview_default_style = global::Cops.Android.Resource.Style.com_facebook_loginview_default_style;
            global::Kraken.Android.Resource.Style.com_facebook_loginview_silver_style = global::Cops.Android.Resource.Style.com_facebook_loginview_silver_style;
            global::Kraken.Android.Resource.Style.tooltip_bubble_text = global::Cops.Android.Resource.Style.tooltip_bubble_text;
            global::Kraken.Android.Resource.Styleable.CardView = global::Cops.Android.Resource.Styleable.CardView;
            global::Kraken.Android.Resource.Styleable.CardView_android_minHeight = global::Cops.Android.Resource.Styleable.CardView_android_minHeight;
            global::Kraken.Android.Resource.Styleable.CardView_android_minWidth = global::Cops.Android.Resource.Styleable.CardView_android_minWidth;
            global::Kraken.Android.Resource.Styleable.CardView_cardBackgroundColor = global::Cops.Android.Resource.Styleable.CardView_cardBackgroundColor;
            global::Kraken.Android.Resource.Styleable.CardView_cardCornerRadius = global::Cops.Android.Resource.Styleable.CardView_cardCornerRadius;
            global::Kraken.Android.Resource.Styleable.CardView_cardElevation = global::Cops.Android.Resource.Styleable.CardView_cardElevation;
            global::Kraken.Android.Resource.Styleable.CardView_cardMaxElevation = global::Cops.Android.Resource.Styleable.CardView_cardMaxElevation;
            global::Kraken.Android.Resource.Styleable.CardView_cardPreventCornerOverlap = global::Cops.Android.Resource.Styleable.CardView_cardPreventCornerOverlap;
            global::Kraken.Android.Resource.Styleable.CardView_cardUseCompatPadding = global::Cops.Android.Resource.Styleable.CardView_cardUseCompatPadding;
            global::Kraken.Android.Resource.Styleable.CardView_contentPadding = global::Cops.Android.Resource.Styleable.CardView_contentPadding;
            global::Kraken.Android.Resource.Styleable.CardView_contentPaddingBottom = global::Cops.Android.Resource.Styleable.CardView_contentPaddingBottom;
            global::Kraken.Android.Resource.Styleable.CardView_contentPaddingLeft = global::Cops.Android.Resource.Styleable.CardView_contentPaddingLeft;
            global::Kraken.Android.Resource.Styleable.CardView_contentPaddingRight = global::Cops.Android.Resource.Styleable.CardView_contentPaddingRight;
            global::Kraken.Android.Resource.Styleable.CardView_contentPaddingTop = global::Cops.Android.Resource.Styleable.CardView_contentPaddingTop;
            global::Kraken.Android.Resource.Styleable.LoadingImageView = global::Cops.Android.Resource.Styleable.LoadingImageView;
            global::Kraken.Android.Resource.Styleable.LoadingImageView_circleCrop = global::Cops.Android.Resource.Styleable.LoadingImageView_circleCrop;
            global::Kraken.Android.Resource.Styleable.LoadingImageView_imageAspectRatio = global::Cops.Android.Resource.Styleable.LoadingImageView_imageAspectRatio;
            global::Kraken.Android.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust = global::Cops.Android.Resource.Styleable.LoadingImageView_imageAspectRatioAdjust;
            global::Kraken.Android.Resource.Styleable.SignInButton = global::Cops.Android.Resource.Styleable.SignInButton;
            global::Kraken.Android.Resource.Styleable.SignInButton_buttonSize = global::Cops.Android.Resource.Styleable.SignInButton_buttonSize;
            global::Kraken.Android.Resource.Styleable.SignInButton_colorScheme = global::Cops.Android.Resource.Styleable.SignInButton_colorScheme;
            global::Kraken.Android.Resource.Styleable.SignInButton_scopeUris = global::Cops.Android.Resource.Styleable.SignInButton_scopeUris;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view = global::Cops.Android.Resource.Styleable.com_facebook_like_view;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_auxiliary_view_position = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_auxiliary_view_position;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_foreground_color = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_foreground_color;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_horizontal_alignment = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_horizontal_alignment;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_object_id = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_object_id;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_object_type = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_object_type;
            global::Kraken.Android.Resource.Styleable.com_facebook_like_view_com_facebook_style = global::Cops.Android.Resource.Styleable.com_facebook_like_view_com_facebook_style;
            global::Kraken.Android.Resource.Styleable.com_facebook_login_view = global::Cops.Android.Resource.Styleable.com_facebook_login_view;
            global::Kraken.Android.Resource.Styleable.com_facebook_login_view_com_facebook_confirm_logout = global::Cops.Android.Resource.Styleable.com_facebook_login_view_com_facebook_confirm_logout;
            global::Kraken.Android.Resource.Styleable.com_facebook_login_view_com_facebook_login_text = global::Cops.Android.Resource.Styleable.com_facebook_login_view_com_facebook_login_text;
            global::Kraken.Android.Resource.Styleable.com_facebook_login_view_com_facebook_logout_text = global::Cops.Android.Resource.Styleable.com_facebook_login_view_com_facebook_logout_text;
            global::Kraken.Android.Resource.Styleable.com_facebook_login_view_com_facebook_tooltip_mode = global::Cops.Android.Resource.Styleable.com_facebook_login_view_com_facebook_tooltip_mode;
            global::Kraken.Android.Resource.Styleable.com_facebook_profile_picture_view = global::Cops.Android.Resource.Styleable.com_facebook_profile_picture_view;
            global::Kraken.Android.Resource.Styleable.com_facebook_profile_picture_view_com_facebook_is_cropped = global::Cops.Android.Resource.Styleable.com_facebook_profile_picture_view_com_facebook_is_cropped;
            global::Kraken.Android.Resource.Styleable.com_facebook_profile_picture_view_com_facebook_preset_size = global::Cops.Android.Resource.Styleable.com_facebook_profile_picture_view_com_facebook_preset_size;
            global::Xamarin.InAppBilling.Resource.String.library_name = global::Cops.Android.Resource.String.library_name;
        }
        
        public Resource() {
        }

        public class Attribute {
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
            
            public const int buttonSize = 2130771971;
            
            public const int cardBackgroundColor = 2130771974;
            
            public const int cardCornerRadius = 2130771975;
            
            public const int cardElevation = 2130771976;
            
            public const int cardMaxElevation = 2130771977;
            
            public const int cardPreventCornerOverlap = 2130771979;
            
            public const int cardUseCompatPadding = 2130771978;
            
            public const int circleCrop = 2130771970;
            
            public const int colorScheme = 2130771972;
            
            public const int com_facebook_auxiliary_view_position = 2130771989;
            
            public const int com_facebook_confirm_logout = 2130771991;
            
            public const int com_facebook_foreground_color = 2130771985;
            
            public const int com_facebook_horizontal_alignment = 2130771990;
            
            public const int com_facebook_is_cropped = 2130771996;
            
            public const int com_facebook_login_text = 2130771992;
            
            public const int com_facebook_logout_text = 2130771993;
            
            public const int com_facebook_object_id = 2130771986;
            
            public const int com_facebook_object_type = 2130771987;
            
            public const int com_facebook_preset_size = 2130771995;
            
            public const int com_facebook_style = 2130771988;
            
            public const int com_facebook_tooltip_mode = 2130771994;
            
            public const int contentPadding = 2130771980;
            
            public const int contentPaddingBottom = 2130771984;
            
            public const int contentPaddingLeft = 2130771981;
            
            public const int contentPaddingRight = 2130771982;
            
            public const int contentPaddingTop = 2130771983;
            
            public const int imageAspectRatio = 2130771969;
            
            public const int imageAspectRatioAdjust = 2130771968;
            
            public const int scopeUris = 2130771973;
        }
        
        public class Color {
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
            
            public const int cardview_dark_background = 2131165201;
            
            public const int cardview_light_background = 2131165202;
            
            public const int cardview_shadow_end_color = 2131165203;
            
            public const int cardview_shadow_start_color = 2131165204;
            
            public const int com_facebook_blue = 2131165205;
            
            public const int com_facebook_button_background_color = 2131165206;
            
            public const int com_facebook_button_background_color_disabled = 2131165207;
            
            public const int com_facebook_button_background_color_focused = 2131165208;
            
            public const int com_facebook_button_background_color_focused_disabled = 2131165209;
            
            public const int com_facebook_button_background_color_pressed = 2131165210;
            
            public const int com_facebook_button_background_color_selected = 2131165211;
            
            public const int com_facebook_button_border_color_focused = 2131165212;
            
            public const int com_facebook_button_login_silver_background_color = 2131165213;
            
            public const int com_facebook_button_login_silver_background_color_pressed = 2131165214;
            
            public const int com_facebook_button_send_background_color = 2131165215;
            
            public const int com_facebook_button_send_background_color_pressed = 2131165216;
            
            public const int com_facebook_button_text_color = 2131165223;
            
            public const int com_facebook_device_auth_text = 2131165217;
            
            public const int com_facebook_likeboxcountview_border_color = 2131165218;
            
            public const int com_facebook_likeboxcountview_text_color = 2131165219;
            
            public const int com_facebook_likeview_text_color = 2131165220;
            
            public const int com_facebook_messenger_blue = 2131165221;
            
            public const int com_facebook_send_button_text_color = 2131165224;
            
            public const int com_facebook_share_button_text_color = 2131165222;
            
            public const int common_action_bar_splitter = 2131165192;
            
            public const int common_google_signin_btn_text_dark = 2131165225;
            
            public const int common_google_signin_btn_text_dark_default = 2131165193;
            
            public const int common_google_signin_btn_text_dark_disabled = 2131165195;
            
            public const int common_google_signin_btn_text_dark_focused = 2131165196;
            
            public const int common_google_signin_btn_text_dark_pressed = 2131165194;
            
            public const int common_google_signin_btn_text_light = 2131165226;
            
            public const int common_google_signin_btn_text_light_default = 2131165197;
            
            public const int common_google_signin_btn_text_light_disabled = 2131165199;
            
            public const int common_google_signin_btn_text_light_focused = 2131165200;
            
            public const int common_google_signin_btn_text_light_pressed = 2131165198;
            
            public const int common_plus_signin_btn_text_dark = 2131165227;
            
            public const int common_plus_signin_btn_text_dark_default = 2131165184;
            
            public const int common_plus_signin_btn_text_dark_disabled = 2131165186;
            
            public const int common_plus_signin_btn_text_dark_focused = 2131165187;
            
            public const int common_plus_signin_btn_text_dark_pressed = 2131165185;
            
            public const int common_plus_signin_btn_text_light = 2131165228;
            
            public const int common_plus_signin_btn_text_light_default = 2131165188;
            
            public const int common_plus_signin_btn_text_light_disabled = 2131165190;
            
            public const int common_plus_signin_btn_text_light_focused = 2131165191;
            
            public const int common_plus_signin_btn_text_light_pressed = 2131165189;
        }
        
        public class Dimension {
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
            
            public const int cardview_compat_inset_shadow = 2131296256;
            
            public const int cardview_default_elevation = 2131296257;
            
            public const int cardview_default_radius = 2131296258;
            
            public const int com_facebook_auth_dialog_corner_radius = 2131296259;
            
            public const int com_facebook_auth_dialog_corner_radius_oversized = 2131296260;
            
            public const int com_facebook_button_corner_radius = 2131296261;
            
            public const int com_facebook_likeboxcountview_border_radius = 2131296262;
            
            public const int com_facebook_likeboxcountview_border_width = 2131296263;
            
            public const int com_facebook_likeboxcountview_caret_height = 2131296264;
            
            public const int com_facebook_likeboxcountview_caret_width = 2131296265;
            
            public const int com_facebook_likeboxcountview_text_padding = 2131296266;
            
            public const int com_facebook_likeboxcountview_text_size = 2131296267;
            
            public const int com_facebook_likeview_edge_padding = 2131296268;
            
            public const int com_facebook_likeview_internal_padding = 2131296269;
            
            public const int com_facebook_likeview_text_size = 2131296270;
            
            public const int com_facebook_profilepictureview_preset_size_large = 2131296271;
            
            public const int com_facebook_profilepictureview_preset_size_normal = 2131296272;
            
            public const int com_facebook_profilepictureview_preset_size_small = 2131296273;
            
            public const int com_facebook_share_button_compound_drawable_padding = 2131296274;
            
            public const int com_facebook_share_button_padding_bottom = 2131296275;
            
            public const int com_facebook_share_button_padding_left = 2131296276;
            
            public const int com_facebook_share_button_padding_right = 2131296277;
            
            public const int com_facebook_share_button_padding_top = 2131296278;
            
            public const int com_facebook_share_button_text_size = 2131296279;
            
            public const int com_facebook_tooltip_horizontal_padding = 2131296280;
        }
        
        public class Drawable {
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
            
            public const int Android_Notifications = 2130837504;
            
            public const int com_facebook_auth_dialog_background = 2130837505;
            
            public const int com_facebook_auth_dialog_cancel_background = 2130837506;
            
            public const int com_facebook_auth_dialog_header_background = 2130837507;
            
            public const int com_facebook_button_background = 2130837508;
            
            public const int com_facebook_button_icon = 2130837509;
            
            public const int com_facebook_button_icon_blue = 2130837510;
            
            public const int com_facebook_button_icon_white = 2130837511;
            
            public const int com_facebook_button_like_background = 2130837512;
            
            public const int com_facebook_button_like_icon_selected = 2130837513;
            
            public const int com_facebook_button_login_silver_background = 2130837514;
            
            public const int com_facebook_button_send_background = 2130837515;
            
            public const int com_facebook_button_send_icon_blue = 2130837516;
            
            public const int com_facebook_button_send_icon_white = 2130837517;
            
            public const int com_facebook_close = 2130837518;
            
            public const int com_facebook_favicon_white = 2130837519;
            
            public const int com_facebook_profile_picture_blank_portrait = 2130837520;
            
            public const int com_facebook_profile_picture_blank_square = 2130837521;
            
            public const int com_facebook_send_button_icon = 2130837522;
            
            public const int com_facebook_tooltip_black_background = 2130837523;
            
            public const int com_facebook_tooltip_black_bottomnub = 2130837524;
            
            public const int com_facebook_tooltip_black_topnub = 2130837525;
            
            public const int com_facebook_tooltip_black_xout = 2130837526;
            
            public const int com_facebook_tooltip_blue_background = 2130837527;
            
            public const int com_facebook_tooltip_blue_bottomnub = 2130837528;
            
            public const int com_facebook_tooltip_blue_topnub = 2130837529;
            
            public const int com_facebook_tooltip_blue_xout = 2130837530;
            
            public const int common_full_open_on_phone = 2130837531;
            
            public const int common_google_signin_btn_icon_dark = 2130837532;
            
            public const int common_google_signin_btn_icon_dark_disabled = 2130837533;
            
            public const int common_google_signin_btn_icon_dark_focused = 2130837534;
            
            public const int common_google_signin_btn_icon_dark_normal = 2130837535;
            
            public const int common_google_signin_btn_icon_dark_pressed = 2130837536;
            
            public const int common_google_signin_btn_icon_light = 2130837537;
            
            public const int common_google_signin_btn_icon_light_disabled = 2130837538;
            
            public const int common_google_signin_btn_icon_light_focused = 2130837539;
            
            public const int common_google_signin_btn_icon_light_normal = 2130837540;
            
            public const int common_google_signin_btn_icon_light_pressed = 2130837541;
            
            public const int common_google_signin_btn_text_dark = 2130837542;
            
            public const int common_google_signin_btn_text_dark_disabled = 2130837543;
            
            public const int common_google_signin_btn_text_dark_focused = 2130837544;
            
            public const int common_google_signin_btn_text_dark_normal = 2130837545;
            
            public const int common_google_signin_btn_text_dark_pressed = 2130837546;
            
            public const int common_google_signin_btn_text_light = 2130837547;
            
            public const int common_google_signin_btn_text_light_disabled = 2130837548;
            
            public const int common_google_signin_btn_text_light_focused = 2130837549;
            
            public const int common_google_signin_btn_text_light_normal = 2130837550;
            
            public const int common_google_signin_btn_text_light_pressed = 2130837551;
            
            public const int common_ic_googleplayservices = 2130837552;
            
            public const int common_plus_signin_btn_icon_dark = 2130837553;
            
            public const int common_plus_signin_btn_icon_dark_disabled = 2130837554;
            
            public const int common_plus_signin_btn_icon_dark_focused = 2130837555;
            
            public const int common_plus_signin_btn_icon_dark_normal = 2130837556;
            
            public const int common_plus_signin_btn_icon_dark_pressed = 2130837557;
            
            public const int common_plus_signin_btn_icon_light = 2130837558;
            
            public const int common_plus_signin_btn_icon_light_disabled = 2130837559;
            
            public const int common_plus_signin_btn_icon_light_focused = 2130837560;
            
            public const int common_plus_signin_btn_icon_light_normal = 2130837561;
            
            public const int common_plus_signin_btn_icon_light_pressed = 2130837562;
            
            public const int common_plus_signin_btn_text_dark = 2130837563;
            
            public const int common_plus_signin_btn_text_dark_disabled = 2130837564;
            
            public const int common_plus_signin_btn_text_dark_focused = 2130837565;
            
            public const int common_plus_signin_btn_text_dark_normal = 2130837566;
            
            public const int common_plus_signin_btn_text_dark_pressed = 2130837567;
            
            public const int common_plus_signin_btn_text_light = 2130837568;
            
            public const int common_plus_signin_btn_text_light_disabled = 2130837569;
            
            public const int common_plus_signin_btn_text_light_focused = 2130837570;
            
            public const int common_plus_signin_btn_text_light_normal = 2130837571;
            
            public const int common_plus_signin_btn_text_light_pressed = 2130837572;
            
            public const int Icon = 2130837573;
            
            public const int loading = 2130837574;
            
            public const int messenger_bubble_large_blue = 2130837575;
            
            public const int messenger_bubble_large_white = 2130837576;
            
            public const int messenger_bubble_small_blue = 2130837577;
            
            public const int messenger_bubble_small_white = 2130837578;
            
            public const int messenger_button_blue_bg_round = 2130837579;
            
            public const int messenger_button_blue_bg_selector = 2130837580;
            
            public const int messenger_button_send_round_shadow = 2130837581;
            
            public const int messenger_button_white_bg_round = 2130837582;
            
            public const int messenger_button_white_bg_selector = 2130837583;
        }
        
        public class Id {
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
            
            public const int adjust_height = 2131361792;
            
            public const int adjust_width = 2131361793;
            
            public const int auto = 2131361798;
            
            public const int automatic = 2131361812;
            
            public const int bottom = 2131361806;
            
            public const int box_count = 2131361804;
            
            public const int button = 2131361805;
            
            public const int cancel_button = 2131361823;
            
            public const int center = 2131361809;
            
            public const int com_facebook_body_frame = 2131361825;
            
            public const int com_facebook_button_xout = 2131361827;
            
            public const int com_facebook_device_auth_instructions = 2131361820;
            
            public const int com_facebook_device_dialog_title = 2131361819;
            
            public const int com_facebook_fragment_container = 2131361818;
            
            public const int com_facebook_login_activity_progress_bar = 2131361824;
            
            public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131361829;
            
            public const int com_facebook_tooltip_bubble_view_text_body = 2131361828;
            
            public const int com_facebook_tooltip_bubble_view_top_pointer = 2131361826;
            
            public const int confirmation_code = 2131361821;
            
            public const int dark = 2131361799;
            
            public const int display_always = 2131361813;
            
            public const int icon_only = 2131361795;
            
            public const int inline = 2131361807;
            
            public const int large = 2131361815;
            
            public const int left = 2131361810;
            
            public const int light = 2131361800;
            
            public const int MainLayout = 2131361830;
            
            public const int messenger_send_button = 2131361832;
            
            public const int never_display = 2131361814;
            
            public const int none = 2131361794;
            
            public const int normal = 2131361816;
            
            public const int open_graph = 2131361801;
            
            public const int page = 2131361802;
            
            public const int progress_bar = 2131361822;
            
            public const int right = 2131361811;
            
            public const int small = 2131361817;
            
            public const int Splash = 2131361831;
            
            public const int standard = 2131361796;
            
            public const int top = 2131361808;
            
            public const int unknown = 2131361803;
            
            public const int wide = 2131361797;
        }
        
        public class Integer {
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
            
            public const int google_play_services_version = 2131099648;
        }
        
        public class Layout {
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
            
            public const int com_facebook_activity_layout = 2130903040;
            
            public const int com_facebook_device_auth_dialog_fragment = 2130903041;
            
            public const int com_facebook_login_fragment = 2130903042;
            
            public const int com_facebook_tooltip_bubble = 2130903043;
            
            public const int Main = 2130903044;
            
            public const int messenger_button_send_blue_large = 2130903045;
            
            public const int messenger_button_send_blue_round = 2130903046;
            
            public const int messenger_button_send_blue_small = 2130903047;
            
            public const int messenger_button_send_white_large = 2130903048;
            
            public const int messenger_button_send_white_round = 2130903049;
            
            public const int messenger_button_send_white_small = 2130903050;
        }
        
        public class Raw {
            
            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
            
            public const int gtm_analytics = 2130968576;
        }
        
        public class String {
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
            
            public const int AppId = 2131034164;
            
            public const int ApplicationName = 2131034163;

            public const int facebook_app_id = 2131034165;

            public const int Hello = 2131034162;
            
            public const int auth_google_play_services_client_facebook_display_name = 2131034113;
            
            public const int auth_google_play_services_client_google_display_name = 2131034112;
            
            public const int com_facebook_device_auth_instructions = 2131034144;
            
            public const int com_facebook_image_download_unknown_error = 2131034145;
            
            public const int com_facebook_internet_permission_error_message = 2131034146;
            
            public const int com_facebook_internet_permission_error_title = 2131034147;
            
            public const int com_facebook_like_button_liked = 2131034148;
            
            public const int com_facebook_like_button_not_liked = 2131034149;
            
            public const int com_facebook_loading = 2131034150;
            
            public const int com_facebook_loginview_cancel_action = 2131034151;
            
            public const int com_facebook_loginview_log_in_button = 2131034152;
            
            public const int com_facebook_loginview_log_in_button_long = 2131034153;
            
            public const int com_facebook_loginview_log_out_action = 2131034154;
            
            public const int com_facebook_loginview_log_out_button = 2131034155;
            
            public const int com_facebook_loginview_logged_in_as = 2131034156;
            
            public const int com_facebook_loginview_logged_in_using_facebook = 2131034157;
            
            public const int com_facebook_send_button_text = 2131034158;
            
            public const int com_facebook_share_button_text = 2131034159;
            
            public const int com_facebook_tooltip_default = 2131034160;
            
            public const int common_google_play_services_api_unavailable_text = 2131034136;
            
            public const int common_google_play_services_enable_button = 2131034122;
            
            public const int common_google_play_services_enable_text = 2131034121;
            
            public const int common_google_play_services_enable_title = 2131034120;
            
            public const int common_google_play_services_install_button = 2131034119;
            
            public const int common_google_play_services_install_text_phone = 2131034117;
            
            public const int common_google_play_services_install_text_tablet = 2131034118;
            
            public const int common_google_play_services_install_title = 2131034116;
            
            public const int common_google_play_services_invalid_account_text = 2131034131;
            
            public const int common_google_play_services_invalid_account_title = 2131034130;
            
            public const int common_google_play_services_network_error_text = 2131034129;
            
            public const int common_google_play_services_network_error_title = 2131034128;
            
            public const int common_google_play_services_notification_ticker = 2131034115;
            
            public const int common_google_play_services_restricted_profile_text = 2131034140;
            
            public const int common_google_play_services_restricted_profile_title = 2131034139;
            
            public const int common_google_play_services_sign_in_failed_text = 2131034138;
            
            public const int common_google_play_services_sign_in_failed_title = 2131034137;
            
            public const int common_google_play_services_unknown_issue = 2131034114;
            
            public const int common_google_play_services_unsupported_text = 2131034133;
            
            public const int common_google_play_services_unsupported_title = 2131034132;
            
            public const int common_google_play_services_update_button = 2131034134;
            
            public const int common_google_play_services_update_text = 2131034124;
            
            public const int common_google_play_services_update_title = 2131034123;
            
            public const int common_google_play_services_updating_text = 2131034127;
            
            public const int common_google_play_services_updating_title = 2131034126;
            
            public const int common_google_play_services_wear_update_text = 2131034125;
            
            public const int common_open_on_phone = 2131034135;
            
            public const int common_signin_button_text = 2131034141;
            
            public const int common_signin_button_text_long = 2131034142;
            
            public const int library_name = 2131034143;
            
            public const int messenger_send_button_text = 2131034161;
        }
        
        public class Style {
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
            
            public const int Base_CardView = 2131230721;
            
            public const int CardView = 2131230720;
            
            public const int CardView_Dark = 2131230722;
            
            public const int CardView_Light = 2131230723;
            
            public const int com_facebook_auth_dialog = 2131230738;
            
            public const int com_facebook_button = 2131230739;
            
            public const int com_facebook_button_like = 2131230740;
            
            public const int com_facebook_button_send = 2131230741;
            
            public const int com_facebook_button_share = 2131230742;
            
            public const int com_facebook_loginview_default_style = 2131230743;
            
            public const int com_facebook_loginview_silver_style = 2131230744;
            
            public const int MessengerButton = 2131230724;
            
            public const int MessengerButton_Blue = 2131230725;
            
            public const int MessengerButton_Blue_Large = 2131230726;
            
            public const int MessengerButton_Blue_Small = 2131230727;
            
            public const int MessengerButton_White = 2131230728;
            
            public const int MessengerButton_White_Large = 2131230729;
            
            public const int MessengerButton_White_Small = 2131230730;
            
            public const int MessengerButtonText = 2131230731;
            
            public const int MessengerButtonText_Blue = 2131230732;
            
            public const int MessengerButtonText_Blue_Large = 2131230733;
            
            public const int MessengerButtonText_Blue_Small = 2131230734;
            
            public const int MessengerButtonText_White = 2131230735;
            
            public const int MessengerButtonText_White_Large = 2131230736;
            
            public const int MessengerButtonText_White_Small = 2131230737;
            
            public const int tooltip_bubble_text = 2131230745;
        }
        
        public class Styleable {
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
            
            public static int[] CardView = new int[] {
                    16843071,
                    16843072,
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
                    2130771984};
            
            public const int CardView_android_minHeight = 1;
            
            public const int CardView_android_minWidth = 0;
            
            public const int CardView_cardBackgroundColor = 2;
            
            public const int CardView_cardCornerRadius = 3;
            
            public const int CardView_cardElevation = 4;
            
            public const int CardView_cardMaxElevation = 5;
            
            public const int CardView_cardPreventCornerOverlap = 7;
            
            public const int CardView_cardUseCompatPadding = 6;
            
            public const int CardView_contentPadding = 8;
            
            public const int CardView_contentPaddingBottom = 12;
            
            public const int CardView_contentPaddingLeft = 9;
            
            public const int CardView_contentPaddingRight = 10;
            
            public const int CardView_contentPaddingTop = 11;
            
            public static int[] LoadingImageView = new int[] {
                    2130771968,
                    2130771969,
                    2130771970};
            
            public const int LoadingImageView_circleCrop = 2;
            
            public const int LoadingImageView_imageAspectRatio = 1;
            
            public const int LoadingImageView_imageAspectRatioAdjust = 0;
            
            public static int[] SignInButton = new int[] {
                    2130771971,
                    2130771972,
                    2130771973};
            
            public const int SignInButton_buttonSize = 0;
            
            public const int SignInButton_colorScheme = 1;
            
            public const int SignInButton_scopeUris = 2;
            
            public static int[] com_facebook_like_view = new int[] {
                    2130771985,
                    2130771986,
                    2130771987,
                    2130771988,
                    2130771989,
                    2130771990};
            
            public const int com_facebook_like_view_com_facebook_auxiliary_view_position = 4;
            
            public const int com_facebook_like_view_com_facebook_foreground_color = 0;
            
            public const int com_facebook_like_view_com_facebook_horizontal_alignment = 5;
            
            public const int com_facebook_like_view_com_facebook_object_id = 1;
            
            public const int com_facebook_like_view_com_facebook_object_type = 2;
            
            public const int com_facebook_like_view_com_facebook_style = 3;
            
            public static int[] com_facebook_login_view = new int[] {
                    2130771991,
                    2130771992,
                    2130771993,
                    2130771994};
            
            public const int com_facebook_login_view_com_facebook_confirm_logout = 0;
            
            public const int com_facebook_login_view_com_facebook_login_text = 1;
            
            public const int com_facebook_login_view_com_facebook_logout_text = 2;
            
            public const int com_facebook_login_view_com_facebook_tooltip_mode = 3;
            
            public static int[] com_facebook_profile_picture_view = new int[] {
                    2130771995,
                    2130771996};
            
            public const int com_facebook_profile_picture_view_com_facebook_is_cropped = 1;
            
            public const int com_facebook_profile_picture_view_com_facebook_preset_size = 0;
        }
    }
}
