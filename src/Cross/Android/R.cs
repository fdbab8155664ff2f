/*
 * Mirrors the Android platform's android.R.drawable set as a C# enum, so a system image can be
 * picked by name and used as its integer id. Members are sorted by name, not by value, and the
 * values have gaps. Code must not treat the enum as a range or step through it by adding one.
 * Every listed value is distinct, so Enum.ToString and Enum.Parse map each value to exactly one
 * name.
 */
namespace Cross.Android
{
    public static class R
    {
        /// <summary>
        /// The underlying type is int, and every value fits; the largest is 17301683, for
        /// dialog_holo_light_frame.
        /// </summary>
        public enum drawable
        {
            /// <summary>
            /// Each value has to equal the platform's own id, since an edited number would name a
            /// different resource.
            /// </summary>
            alert_dark_frame = 17301504,
            alert_light_frame = 17301505,
            arrow_down_float = 17301506,
            arrow_up_float = 17301507,
            /// <summary>
            /// bottom_bar comes between arrow_up_float (17301507) and btn_default (17301508) by
            /// name but carries 17301658, so name order and value order differ.
            /// </summary>
            bottom_bar = 17301658,
            btn_default = 17301508,
            btn_default_small = 17301509,
            /// <summary>
            /// btn_dialog (17301527) lies outside the run 17301508 to 17301514 that the other btn_
            /// members use.
            /// </summary>
            btn_dialog = 17301527,
            btn_dropdown = 17301510,
            btn_minus = 17301511,
            btn_plus = 17301512,
            btn_radio = 17301513,
            btn_star = 17301514,
            btn_star_big_off = 17301515,
            btn_star_big_on = 17301516,
            button_onoff_indicator_off = 17301518,
            /// <summary>
            /// The on indicator, 17301517, is one below the off indicator, 17301518, so neither can
            /// be derived from the other by assuming off comes first.
            /// </summary>
            button_onoff_indicator_on = 17301517,
            checkbox_off_background = 17301519,
            checkbox_on_background = 17301520,
            dark_header = 17301669,
            dialog_frame = 17301521,
            /// <summary>
            /// The two holo dialog frames, 17301682 and 17301683, hold the highest values in the
            /// enum.
            /// </summary>
            dialog_holo_dark_frame = 17301682,
            dialog_holo_light_frame = 17301683,
            divider_horizontal_bright = 17301522,
            /// <summary>
            /// By value the dividers run bright 17301522, textfield 17301523, dark 17301524,
            /// dim_dark 17301525, which differs from their order here.
            /// </summary>
            divider_horizontal_dark = 17301524,
            divider_horizontal_dim_dark = 17301525,
            divider_horizontal_textfield = 17301523,
            edit_text = 17301526,
            editbox_background = 17301528,
            editbox_background_normal = 17301529,
            editbox_dropdown_dark_frame = 17301530,
            editbox_dropdown_light_frame = 17301531,
            gallery_thumb = 17301532,
            /// <summary>
            /// ic_btn_speak_now at 17301668 follows a gap: no member holds 17301662 to 17301667.
            /// Casting one of those ints gives an unnamed value whose ToString is just the number,
            /// and Enum.IsDefined returns false for it.
            /// </summary>
            ic_btn_speak_now = 17301668,
            ic_delete = 17301533,
            ic_dialog_alert = 17301543,
            ic_dialog_dialer = 17301544,
            ic_dialog_email = 17301545,
            ic_dialog_info = 17301659,
            ic_dialog_map = 17301546,
            ic_input_add = 17301547,
            ic_input_delete = 17301548,
            ic_input_get = 17301549,
            ic_lock_idle_alarm = 17301550,
            /// <summary>
            /// ic_lock_idle_charging, ic_lock_idle_lock and ic_lock_idle_low_battery take 17301534
            /// to 17301536, far from ic_lock_idle_alarm at 17301550.
            /// </summary>
            ic_lock_idle_charging = 17301534,
            ic_lock_idle_lock = 17301535,
            ic_lock_idle_low_battery = 17301536,
            ic_lock_lock = 17301551,
            ic_lock_power_off = 17301552,
            ic_lock_silent_mode = 17301553,
            ic_lock_silent_mode_off = 17301554,
            ic_media_ff = 17301537,
            ic_media_next = 17301538,
            ic_media_pause = 17301539,
            ic_media_play = 17301540,
            ic_media_previous = 17301541,
            ic_media_rew = 17301542,
            /// <summary>
            /// From ic_menu_add at 17301555 the menu icons count up by one to ic_menu_zoom at
            /// 17301593, except the two sort icons.
            /// </summary>
            ic_menu_add = 17301555,
            ic_menu_agenda = 17301556,
            ic_menu_always_landscape_portrait = 17301557,
            ic_menu_call = 17301558,
            ic_menu_camera = 17301559,
            ic_menu_close_clear_cancel = 17301560,
            ic_menu_compass = 17301561,
            ic_menu_crop = 17301562,
            ic_menu_day = 17301563,
            ic_menu_delete = 17301564,
            ic_menu_directions = 17301565,
            ic_menu_edit = 17301566,
            ic_menu_gallery = 17301567,
            ic_menu_help = 17301568,
            ic_menu_info_details = 17301569,
            ic_menu_manage = 17301570,
            ic_menu_mapmode = 17301571,
            ic_menu_month = 17301572,
            ic_menu_more = 17301573,
            ic_menu_my_calendar = 17301574,
            ic_menu_mylocation = 17301575,
            ic_menu_myplaces = 17301576,
            ic_menu_preferences = 17301577,
            ic_menu_recent_history = 17301578,
            ic_menu_report_image = 17301579,
            ic_menu_revert = 17301580,
            ic_menu_rotate = 17301581,
            ic_menu_save = 17301582,
            ic_menu_search = 17301583,
            ic_menu_send = 17301584,
            ic_menu_set_as = 17301585,
            ic_menu_share = 17301586,
            ic_menu_slideshow = 17301587,
            /// <summary>
            /// Both sort icons sit at 17301660 and 17301661, outside the run of menu values around
            /// them.
            /// </summary>
            ic_menu_sort_alphabetically = 17301660,
            ic_menu_sort_by_size = 17301661,
            ic_menu_today = 17301588,
            ic_menu_upload = 17301589,
            ic_menu_upload_you_tube = 17301590,
            ic_menu_view = 17301591,
            ic_menu_week = 17301592,
            ic_menu_zoom = 17301593,
            ic_notification_clear_all = 17301594,
            ic_notification_overlay = 17301595,
            ic_partial_secure = 17301596,
            ic_popup_disk_full = 17301597,
            ic_popup_reminder = 17301598,
            ic_popup_sync = 17301599,
            ic_search_category_default = 17301600,
            ic_secure = 17301601,
            list_selector_background = 17301602,
            menu_frame = 17301603,
            menu_full_frame = 17301604,
            menuitem_background = 17301605,
            picture_frame = 17301606,
            /// <summary>
            /// Audio, video and plain presence icons use three separate runs: 17301679 to 17301681,
            /// 17301676 to 17301678, and 17301607 to 17301611.
            /// </summary>
            presence_audio_away = 17301679,
            presence_audio_busy = 17301680,
            presence_audio_online = 17301681,
            presence_away = 17301607,
            presence_busy = 17301608,
            presence_invisible = 17301609,
            presence_offline = 17301610,
            presence_online = 17301611,
            presence_video_away = 17301676,
            presence_video_busy = 17301677,
            presence_video_online = 17301678,
            progress_horizontal = 17301612,
            progress_indeterminate_horizontal = 17301613,
            radiobutton_off_background = 17301614,
            radiobutton_on_background = 17301615,
            screen_background_dark = 17301656,
            screen_background_dark_transparent = 17301673,
            screen_background_light = 17301657,
            screen_background_light_transparent = 17301674,
            spinner_background = 17301616,
            spinner_dropdown_background = 17301617,
            /// <summary>
            /// In each star pair the on value is one below the off value, for example star_big_on
            /// 17301618 and star_big_off 17301619.
            /// </summary>
            star_big_off = 17301619,
            star_big_on = 17301618,
            star_off = 17301621,
            star_on = 17301620,
            stat_notify_call_mute = 17301622,
            stat_notify_chat = 17301623,
            stat_notify_error = 17301624,
            stat_notify_missed_call = 17301631,
            stat_notify_more = 17301625,
            stat_notify_sdcard = 17301626,
            stat_notify_sdcard_prepare = 17301675,
            stat_notify_sdcard_usb = 17301627,
            stat_notify_sync = 17301628,
            stat_notify_sync_noanim = 17301629,
            stat_notify_voicemail = 17301630,
            stat_sys_data_bluetooth = 17301632,
            stat_sys_download = 17301633,
            stat_sys_download_done = 17301634,
            stat_sys_headset = 17301635,
            stat_sys_phone_call = 17301636,
            stat_sys_phone_call_forward = 17301637,
            stat_sys_phone_call_on_hold = 17301638,
            stat_sys_speakerphone = 17301639,
            stat_sys_upload = 17301640,
            stat_sys_upload_done = 17301641,
            stat_sys_vp_phone_call = 17301671,
            stat_sys_vp_phone_call_on_hold = 17301672,
            stat_sys_warning = 17301642,
            status_bar_item_app_background = 17301643,
            status_bar_item_background = 17301644,
            sym_action_call = 17301645,
            sym_action_chat = 17301646,
            sym_action_email = 17301647,
            sym_call_incoming = 17301648,
            sym_call_missed = 17301649,
            sym_call_outgoing = 17301650,
            sym_contact_card = 17301652,
            sym_def_app_icon = 17301651,
            title_bar = 17301653,
            title_bar_tall = 17301670,
            toast_frame = 17301654,
            zoom_plate = 17301655,

            /// <summary>
            /// 0 matches no other member and is also default(drawable), so an unassigned field of
            /// this type reads as none.
            /// </summary>
            none = 0
        }
    }
}
