/// <summary>
/// The size of meteor a Generator spawns.
/// </summary>
public enum MeteoritType {
	small,
	middle,
	big
}
