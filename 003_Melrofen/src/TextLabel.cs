/// <summary>
/// An ApplicationFailureException subtype that only passes its message to the base constructor.
/// </summary>
internal class TextLabel : ApplicationFailureException
{
	public TextLabel(string message) : base(message)
	{
	}
}
