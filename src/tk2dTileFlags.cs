/// <summary>
/// Combinable flags, each a single bit above the low 24 bits; None is zero.
/// </summary>
[System.FlagsAttribute]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 0x1000000,
	FlipY = 0x2000000,
	Rot90 = 0x4000000,
}
