/*
 * Spawns rows of eggs over a level's game time. Start records the start time and spawns a first
 * row; each Update turns elapsed time into GameModel.Progress, derives the current spawn interval
 * from it and spawns another row once that interval has passed. A row tries each of four columns
 * with its own random chance, taking eggs from getEggObject.
 */
using UnityEngine;

public class LevelGeneratorRow : BaseLevelGenerator
{
    public float lineGenerationTime = 0f;
    public float lineGenerationTimeElapsed = 0f;
    
    /// <summary>
    /// X positions of the four columns, left to right.
    /// </summary>
    private float[] columnPosition = new float[] {-6, -2, 2, 6};
    private float startTime;

    public LevelGeneratorRow(LevelModel level, LevelGeneratorListener listener): base(level, listener) {}

    public override void Start()
    {
        startTime = Time.time;
        lineGenerationTimeElapsed = 0f;
        generateLine();
    }

    public override void Update()
    {
        float localTime = Time.time - startTime;
        if (localTime <= levelModel.GameTime) {
            // calculate progress
            GameModel.Progress = localTime / levelModel.GameTime;
            // calculate line generation time
            lineGenerationTime = Mathf.Lerp(ApplicationRepository.LineGenerationTimeStart, ApplicationRepository.LineGenerationTimeEnd, GameModel.Progress) / GameModel.slowPowerValue;
            // calculate timing
            lineGenerationTimeElapsed += Time.deltaTime;
            // Example: with a start interval of 2, an end of 1 and progress 0.5 the lerp gives 1.5
            // seconds; a slowPowerValue of 2 halves that to 0.75.
            if (lineGenerationTimeElapsed > lineGenerationTime) {
                generateLine();
            }
        } else {
            // Once GameTime has passed this branch runs on every Update, so the listener is
            // notified on each later call.
            listener.OnLevelGenerationCompleted();
            GameModel.Progress = 1f;
        }
    }

    private void generateLine() {
        Vector3 direction = new Vector3(0, 0, -1);
        // Outer columns spawn when Random.value exceeds 0.5, about half the time, inner ones above
        // 0.6, about 40 percent; a null egg skips that column.
        if (Random.value > 0.5f)
        {
            GameObject egg = getEggObject();
            if (egg != null)
            {
                egg.SetActive(true);
                egg.GetComponent<EggController>().StartRunning(columnPosition[0], direction);
            }
        }
        if (Random.value > 0.6f)
        {
            GameObject egg = getEggObject();
            if (egg != null)
            {
                egg.SetActive(true);
                egg.GetComponent<EggController>().StartRunning(columnPosition[1], direction);
            }
        }
        if (Random.value > 0.5f)
        {
            GameObject egg = getEggObject();
            if (egg != null)
            {
                egg.SetActive(true);
                egg.GetComponent<EggController>().StartRunning(columnPosition[2], direction);
            }
        }
        if (Random.value > 0.6f)
        {
            GameObject egg = getEggObject();
            if (egg != null)
            {
                egg.SetActive(true);
                egg.GetComponent<EggController>().StartRunning(columnPosition[3], direction);
            }
        }

        // Resetting here makes the interval count from the latest row.
        lineGenerationTimeElapsed = 0f;
    }
}
