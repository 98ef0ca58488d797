/// <summary>
/// Lists seventeen named values; NONE comes first, so it equals zero and is the enum's default.
/// </summary>
public enum CharacterAnimEnum
{
	NONE,
	unarmed_idle_01,
	texting_while_standing,
	Girl_walk_inPlace,
	Girl_normal_run_inPlace,
	fast_run_inPlace_Girl,
	Alert_02,
	standing_death_forward_01,
	death_from_back_headshot,
	walking_inPlace,
	standard_run_inPlace,
	Suitcase_idle,
	Suitcase_walk,
	Suitcase_Run,
	Suitcase_death,
	bag_exchange,
	bage_exchange_L
}
