/// <summary>
/// Shared constants for the combo and slow power-up timings.
/// </summary>
public class PowerUpsRepository {

    public const float comboPowerTimeDuration = 4f;

    public const float slowPowerTimeDuration = 4f;
    public const float slowPowerTimeValue = 0.5f;
}
