/// <summary>
/// Game-wide counts: 7 areas with 3 gems each, 21 gems in all.
/// </summary>
public class GameConst
{
	public const int c_AreaSuu = 7;
	public const int c_GemSuu_PerArea = 3;
	public const int c_GemSuu = c_AreaSuu * c_GemSuu_PerArea;

	public static readonly GameConst Instance = new GameConst();
}
