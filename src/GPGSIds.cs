/// <summary>
/// Achievement IDs in eleven series, each with tiers i to x, for 110 constants in all. The entries
/// follow no set order, so find them by name, not by position.
/// </summary>
public static class GPGSIds {
	/// <summary>
	/// Each value is the constant's name upper-cased, with "achievement_" replaced by
	/// "ACHIEVEMENT_ID_". For example, achievement_critical_iv holds "ACHIEVEMENT_ID_CRITICAL_IV".
	/// New tiers follow the same pattern. These are const, so callers compile the value in, and a
	/// changed value needs every reading assembly rebuilt.
	/// </summary>
	public const string achievement_you_are_rich_vi = "ACHIEVEMENT_ID_YOU_ARE_RICH_VI"; // You are rich vi
	public const string achievement_unbeatable_ii = "ACHIEVEMENT_ID_UNBEATABLE_II"; // Unbeatable ii
	public const string achievement_kingdom_journey_v = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_V"; // Kingdom Journey v
	public const string achievement_kingdom_journey_x = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_X"; // Kingdom Journey x
	public const string achievement_you_are_rich_vii = "ACHIEVEMENT_ID_YOU_ARE_RICH_VII"; // You are rich vii
	public const string achievement_where_are_my_artifacts_iv = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_IV"; // Where are my artifacts iv
	public const string achievement_power_taper_iii = "ACHIEVEMENT_ID_POWER_TAPER_III"; // Power Taper iii
	public const string achievement_gather_them_all_vi = "ACHIEVEMENT_ID_GATHER_THEM_ALL_VI"; // Gather them all vi
	public const string achievement_where_are_my_artifacts_vi = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_VI"; // Where are my artifacts vi
	public const string achievement_critical_viii = "ACHIEVEMENT_ID_CRITICAL_VIII"; // Critical viii
	public const string achievement_unbeatable_ix = "ACHIEVEMENT_ID_UNBEATABLE_IX"; // Unbeatable ix
	public const string achievement_you_are_rich_viii = "ACHIEVEMENT_ID_YOU_ARE_RICH_VIII"; // You are rich viii
	public const string achievement_kingdom_journey_vi = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_VI"; // Kingdom Journey vi
	public const string achievement_unbeatable_iv = "ACHIEVEMENT_ID_UNBEATABLE_IV"; // Unbeatable iv
	public const string achievement_unbeatable_x = "ACHIEVEMENT_ID_UNBEATABLE_X"; // Unbeatable x
	public const string achievement_unbeatable_iii = "ACHIEVEMENT_ID_UNBEATABLE_III"; // Unbeatable iii
	public const string achievement_unbeatable_vii = "ACHIEVEMENT_ID_UNBEATABLE_VII"; // Unbeatable vii
	public const string achievement_good_enough_i = "ACHIEVEMENT_ID_GOOD_ENOUGH_I"; // Good enough i
	public const string achievement_skills_are_nice_ii = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_II"; // Skills are nice ii
	public const string achievement_profesional_warrior_vii = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_VII"; // Profesional warrior vii
	public const string achievement_where_are_my_artifacts_viii = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_VIII"; // Where are my artifacts viii
	public const string achievement_good_enough_vii = "ACHIEVEMENT_ID_GOOD_ENOUGH_VII"; // Good enough vii
	public const string achievement_collector_vi = "ACHIEVEMENT_ID_COLLECTOR_VI"; // Collector vi
	public const string achievement_profesional_warrior_vi = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_VI"; // Profesional warrior vi
	public const string achievement_gather_them_all_iii = "ACHIEVEMENT_ID_GATHER_THEM_ALL_III"; // Gather them all iii
	public const string achievement_good_enough_x = "ACHIEVEMENT_ID_GOOD_ENOUGH_X"; // Good enough x
	public const string achievement_skills_are_nice_vi = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_VI"; // Skills are nice vi
	public const string achievement_skills_are_nice_iv = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_IV"; // Skills are nice iv
	public const string achievement_skills_are_nice_ix = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_IX"; // Skills are nice ix
	public const string achievement_critical_vi = "ACHIEVEMENT_ID_CRITICAL_VI"; // Critical vi
	public const string achievement_good_enough_iv = "ACHIEVEMENT_ID_GOOD_ENOUGH_IV"; // Good enough iv
	public const string achievement_kingdom_journey_viii = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_VIII"; // Kingdom Journey viii
	public const string achievement_good_enough_v = "ACHIEVEMENT_ID_GOOD_ENOUGH_V"; // Good enough v
	public const string achievement_gather_them_all_x = "ACHIEVEMENT_ID_GATHER_THEM_ALL_X"; // Gather them all x
	public const string achievement_you_are_rich_iii = "ACHIEVEMENT_ID_YOU_ARE_RICH_III"; // You are rich iii
	public const string achievement_skills_are_nice_viii = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_VIII"; // Skills are nice viii
	public const string achievement_power_taper_vi = "ACHIEVEMENT_ID_POWER_TAPER_VI"; // Power Taper vi
	public const string achievement_good_enough_ix = "ACHIEVEMENT_ID_GOOD_ENOUGH_IX"; // Good enough ix
	public const string achievement_collector_viii = "ACHIEVEMENT_ID_COLLECTOR_VIII"; // Collector viii
	public const string achievement_collector_vii = "ACHIEVEMENT_ID_COLLECTOR_VII"; // Collector vii
	public const string achievement_good_enough_vi = "ACHIEVEMENT_ID_GOOD_ENOUGH_VI"; // Good enough vi
	public const string achievement_gather_them_all_v = "ACHIEVEMENT_ID_GATHER_THEM_ALL_V"; // Gather them all v
	public const string achievement_where_are_my_artifacts_vii = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_VII"; // Where are my artifacts vii
	public const string achievement_you_are_rich_ii = "ACHIEVEMENT_ID_YOU_ARE_RICH_II"; // You are rich ii
	public const string achievement_critical_i = "ACHIEVEMENT_ID_CRITICAL_I"; // Critical i
	public const string achievement_kingdom_journey_ii = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_II"; // Kingdom Journey ii
	public const string achievement_gather_them_all_ii = "ACHIEVEMENT_ID_GATHER_THEM_ALL_II"; // Gather them all ii
	public const string achievement_you_are_rich_iv = "ACHIEVEMENT_ID_YOU_ARE_RICH_IV"; // You are rich iv
	public const string achievement_where_are_my_artifacts_ii = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_II"; // Where are my artifacts ii
	public const string achievement_you_are_rich_ix = "ACHIEVEMENT_ID_YOU_ARE_RICH_IX"; // You are rich ix
	public const string achievement_good_enough_iii = "ACHIEVEMENT_ID_GOOD_ENOUGH_III"; // Good enough iii
	public const string achievement_critical_x = "ACHIEVEMENT_ID_CRITICAL_X"; // Critical x
	public const string achievement_gather_them_all_vii = "ACHIEVEMENT_ID_GATHER_THEM_ALL_VII"; // Gather them all vii
	public const string achievement_you_are_rich_i = "ACHIEVEMENT_ID_YOU_ARE_RICH_I"; // You are rich i
	public const string achievement_kingdom_journey_iv = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_IV"; // Kingdom Journey iv
	public const string achievement_gather_them_all_iv = "ACHIEVEMENT_ID_GATHER_THEM_ALL_IV"; // Gather them all iv
	public const string achievement_kingdom_journey_ix = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_IX"; // Kingdom Journey ix
	public const string achievement_collector_i = "ACHIEVEMENT_ID_COLLECTOR_I"; // Collector i
	public const string achievement_unbeatable_viii = "ACHIEVEMENT_ID_UNBEATABLE_VIII"; // Unbeatable viii
	public const string achievement_where_are_my_artifacts_ix = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_IX"; // Where are my artifacts ix
	public const string achievement_skills_are_nice_vii = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_VII"; // Skills are nice vii
	public const string achievement_profesional_warrior_viii = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_VIII"; // Profesional warrior viii
	public const string achievement_collector_ii = "ACHIEVEMENT_ID_COLLECTOR_II"; // Collector ii
	public const string achievement_you_are_rich_v = "ACHIEVEMENT_ID_YOU_ARE_RICH_V"; // You are rich v
	public const string achievement_you_are_rich_x = "ACHIEVEMENT_ID_YOU_ARE_RICH_X"; // You are rich x
	public const string achievement_where_are_my_artifacts_i = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_I"; // Where are my artifacts i
	public const string achievement_collector_v = "ACHIEVEMENT_ID_COLLECTOR_V"; // Collector v
	public const string achievement_collector_x = "ACHIEVEMENT_ID_COLLECTOR_X"; // Collector x
	public const string achievement_collector_iii = "ACHIEVEMENT_ID_COLLECTOR_III"; // Collector iii
	public const string achievement_critical_vii = "ACHIEVEMENT_ID_CRITICAL_VII"; // Critical vii
	public const string achievement_profesional_warrior_ii = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_II"; // Profesional warrior ii
	public const string achievement_collector_ix = "ACHIEVEMENT_ID_COLLECTOR_IX"; // Collector ix
	public const string achievement_where_are_my_artifacts_v = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_V"; // Where are my artifacts v
	public const string achievement_where_are_my_artifacts_x = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_X"; // Where are my artifacts x
	public const string achievement_where_are_my_artifacts_iii = "ACHIEVEMENT_ID_WHERE_ARE_MY_ARTIFACTS_III"; // Where are my artifacts iii
	public const string achievement_unbeatable_vi = "ACHIEVEMENT_ID_UNBEATABLE_VI"; // Unbeatable vi
	public const string achievement_critical_ii = "ACHIEVEMENT_ID_CRITICAL_II"; // Critical ii
	public const string achievement_gather_them_all_viii = "ACHIEVEMENT_ID_GATHER_THEM_ALL_VIII"; // Gather them all viii
	public const string achievement_profesional_warrior_iv = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_IV"; // Profesional warrior iv
	public const string achievement_profesional_warrior_ix = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_IX"; // Profesional warrior ix
	public const string achievement_power_taper_viii = "ACHIEVEMENT_ID_POWER_TAPER_VIII"; // Power Taper viii
	public const string achievement_power_taper_ii = "ACHIEVEMENT_ID_POWER_TAPER_II"; // Power Taper ii
	public const string achievement_critical_iv = "ACHIEVEMENT_ID_CRITICAL_IV"; // Critical iv
	public const string achievement_critical_ix = "ACHIEVEMENT_ID_CRITICAL_IX"; // Critical ix
	public const string achievement_good_enough_ii = "ACHIEVEMENT_ID_GOOD_ENOUGH_II"; // Good enough ii
	public const string achievement_kingdom_journey_vii = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_VII"; // Kingdom Journey vii
	public const string achievement_gather_them_all_ix = "ACHIEVEMENT_ID_GATHER_THEM_ALL_IX"; // Gather them all ix
	public const string achievement_skills_are_nice_iii = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_III"; // Skills are nice iii
	public const string achievement_power_taper_iv = "ACHIEVEMENT_ID_POWER_TAPER_IV"; // Power Taper iv
	public const string achievement_power_taper_ix = "ACHIEVEMENT_ID_POWER_TAPER_IX"; // Power Taper ix
	public const string achievement_gather_them_all_i = "ACHIEVEMENT_ID_GATHER_THEM_ALL_I"; // Gather them all i
	public const string achievement_power_taper_i = "ACHIEVEMENT_ID_POWER_TAPER_I"; // Power Taper i
	public const string achievement_critical_iii = "ACHIEVEMENT_ID_CRITICAL_III"; // Critical iii
	public const string achievement_power_taper_vii = "ACHIEVEMENT_ID_POWER_TAPER_VII"; // Power Taper vii
	public const string achievement_power_taper_v = "ACHIEVEMENT_ID_POWER_TAPER_V"; // Power Taper v
	public const string achievement_kingdom_journey_iii = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_III"; // Kingdom Journey iii
	public const string achievement_power_taper_x = "ACHIEVEMENT_ID_POWER_TAPER_X"; // Power Taper x
	public const string achievement_skills_are_nice_i = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_I"; // Skills are nice i
	public const string achievement_unbeatable_i = "ACHIEVEMENT_ID_UNBEATABLE_I"; // Unbeatable i
	public const string achievement_profesional_warrior_v = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_V"; // Profesional warrior v
	public const string achievement_profesional_warrior_x = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_X"; // Profesional warrior x
	public const string achievement_profesional_warrior_i = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_I"; // Profesional warrior i
	public const string achievement_skills_are_nice_v = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_V"; // Skills are nice v
	public const string achievement_skills_are_nice_x = "ACHIEVEMENT_ID_SKILLS_ARE_NICE_X"; // Skills are nice x
	public const string achievement_unbeatable_v = "ACHIEVEMENT_ID_UNBEATABLE_V"; // Unbeatable v
	public const string achievement_profesional_warrior_iii = "ACHIEVEMENT_ID_PROFESIONAL_WARRIOR_III"; // Profesional warrior iii
	public const string achievement_critical_v = "ACHIEVEMENT_ID_CRITICAL_V"; // Critical v
	public const string achievement_good_enough_viii = "ACHIEVEMENT_ID_GOOD_ENOUGH_VIII"; // Good enough viii
	public const string achievement_collector_iv = "ACHIEVEMENT_ID_COLLECTOR_IV"; // Collector iv
	public const string achievement_kingdom_journey_i = "ACHIEVEMENT_ID_KINGDOM_JOURNEY_I"; // Kingdom Journey i
}
