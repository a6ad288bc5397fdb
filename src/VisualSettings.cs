/// <summary>
/// The game's shared visual settings.
/// </summary>
public class VisualSettings : VisualSettingsBase<VisualSettings> {
}
