/// <summary>
/// Whether the highlighter forces a card face up, face down, or neither.
/// </summary>
public enum CardHighlighterState
{
	DONT_FORCE,
	FORCE_FACEUP,
	FORCE_FACEDOWN
}
