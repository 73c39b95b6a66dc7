/*
 * Captures the screen to a file under persistentDataPath and reports the full path once the file
 * is ready. The coroutine runs on the host MonoBehaviour passed in. It removes any old file,
 * requests the capture, then polls every 0.05 s until the file exists and can be opened
 * exclusively, and only then calls the complete action.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class Screenshot
{
    private string filename = "screenshot.png";

    private MonoBehaviour monoBehaviour;
    private Action<string> completeAction;

    public Screenshot(MonoBehaviour monoBehaviour){
        this.monoBehaviour = monoBehaviour;
    }

    public void Capture(){
        monoBehaviour.StartCoroutine(CaptureScreenshot());
    }

    public Screenshot SetCompleteAction(Action<string> completeAction)
    {
        this.completeAction = completeAction;
        return this;
    }

    public Screenshot SetFileName(string filename){
        this.filename = filename;
        return this;
    }

    public IEnumerator CaptureScreenshot(){
        string fullPath = Application.persistentDataPath + "/" + filename;
        // An earlier capture's file is removed first, so the wait below ends only on the new one.
        File.Delete(fullPath);
        // The capture is not written immediately, which is why the path is polled below.
        ScreenCapture.CaptureScreenshot(filename);

        while (IsFileUnavailable(fullPath))
        {
            Debug.Log("---- file unavailable... wait!");
            yield return new WaitForSeconds(.05f);
        }

        if(completeAction != null){
         completeAction(fullPath);
        }
    }

    protected virtual bool IsFileUnavailable(string path)
    {
        if (!File.Exists(path))
        {
            Debug.Log("     file " + path + " NOT EXISTS!!!!!");
            return true;
        }

        FileInfo fileInfo = new FileInfo(path);
        FileStream fileStream = null;
        try
        {
            Debug.Log("     try open file");
            // Opening with FileShare.None fails with an IOException while another handle, such as
            // the writer's, is still open, so a successful open is taken as writing being
            // finished.
            fileStream = fileInfo.Open(
                FileMode.Open,
                FileAccess.Read,
                FileShare.None);
        }
        catch (IOException)
        {
            Debug.Log("     open exception: IOException");
            return true;
        }
        finally
        {
            Debug.Log("     open completed in finally");
            if (fileStream != null)
            {
                fileStream.Close();
            }
        }

        return false;
    }
}
