/// <summary>
/// A single read-only static property returning a fixed play-now web address.
/// </summary>
public class ShareRepository
{

    public static string PlayNowUrl
    {
        get
        {
            return "https://www.samplestudio.example/monstereggs-invasion/play-now";
        }
    }
}
