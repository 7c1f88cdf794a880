/// <summary>
/// Screen shape by width / height: Tall up to 1.5 (4:3, 3:2), Wide from 1.7 (16:9 and wider),
/// Normal between (16:10).
/// </summary>
public enum ScreenType
{
	Normal,
	Tall,
	Wide
}
