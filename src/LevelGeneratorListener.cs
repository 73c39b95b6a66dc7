/// <summary>
/// Told by the level generator when it has produced every egg of the level.
/// </summary>
public interface LevelGeneratorListener
{
    void OnLevelGenerationCompleted();
}
