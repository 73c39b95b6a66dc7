/*
 * Opens the Android share sheet through JNI, so these calls work only in an Android player. Both
 * methods build an ACTION_SEND Intent carrying the title and a text of message and url on separate
 * lines, and start it from Unity's current activity; ShareImage also attaches the file as a
 * content URI from a FileProvider.
 */
using Firebase.Analytics;
using UnityEngine;

public class ShareUtils
{
    public static void ShareLink(string title, string message, string url)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the Intent itself, hence Call<AndroidJavaObject>.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Text Sharing " );
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "\n" + message + "\n\n" + url);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        unity.GetStatic<AndroidJavaObject>("currentActivity")
            .Call("startActivity", intentObject);
    }

    public static void ShareImage(string title, string message, string url, string filename)
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "\n" + message + "\n\n" + url);

        // This is the Android support library's FileProvider, so that library must be in the
        // build.
        AndroidJavaClass fileProviderClass = new AndroidJavaClass("android.support.v4.content.FileProvider");
        AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");

        // The FileProvider authority is the app's package name plus ".provider", which must match
        // a provider declared in the app manifest whose paths cover the file.
        var packageName = activity.Call<string>("getPackageName") + ".provider";
        var javaFile = new AndroidJavaObject("java.io.File", filename);
        var javaUri = fileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", activity, packageName, javaFile);
        // Lets the receiving app read the content URI without storage permission of its own.
        intentObject.Call<AndroidJavaObject>("addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));

        // If the file is missing, no stream is attached and only the text is shared.
        if (javaFile.Call<bool>("exists"))
        {
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), javaUri);
        }

        activity.Call("startActivity", intentObject);
    }
}
