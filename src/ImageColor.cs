/// <summary>
/// Letter tile colours. The names build sprite paths such as "LettersImages/Pink", so they must
/// stay exactly as written.
/// </summary>
public enum ImageColor
{
	Pink,
	Yellow,
	Green,
	Purple
}
