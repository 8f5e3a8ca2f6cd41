/// <summary>
/// The match-3 boosters, as Match3Manager names them.
/// </summary>
public enum BoostType
{
	ExtraMoves,
	Boomb,
	RandomColor,
	Hand,
	ColorfullBomb,
	Stripes,
	Packeg
}
