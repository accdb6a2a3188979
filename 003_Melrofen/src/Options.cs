/// <summary>
/// Holds a two-value on/off mode enum; instances carry no state.
/// </summary>
internal sealed class Options {
	public Options() {
	}
	public enum Mode {
		Off,
		On,
	}
}
