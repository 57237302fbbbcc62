/*
 * Copies every Unity log message, with its stack trace, into a numbered log file in the app's data
 * folder, and shows that file's name on screen. Start picks the first unused number, and OnEnable
 * and OnDisable add and remove the log callback. The sendlog coroutine can upload a chosen file as
 * a form post. The object survives scene loads, so one file covers the whole run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ConsoleLogger : MonoBehaviour {
    string logFile;
    int i;
	private bool butHidden;
	private bool logWinHidden = true;
    private string filename="0";

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);

        // Tries MM_NDRD_0.log, MM_NDRD_1.log and so on. After the loop, i is one past the chosen
        // number: if files 0 and 1 exist, logFile ends at _2, i is 3, and i-1 is 2.
        do {    
            logFile = GetDataPath() + "/MM_NDRD_" + i + ".log";
            i++;
        } while(File.Exists(logFile));
        // filename keeps the chosen number so that sendlog reads the same file.
        filename=(i-1).ToString();
        Debug.Log(logFile);
	}
    private string GetDataPath()
    {   
        string result = null;
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                // On iOS a fixed 20 characters are cut from the end of dataPath before Documents
                // is appended.
                result = Application.dataPath.Substring(0, Application.dataPath.Length - 20) + "Documents";
                break;
            default:
                result = Application.persistentDataPath;
                break;
        }
        return result;
    }
    
	// Update is called once per frame
	void Update () {
	}

    void OnEnable() {
        Application.RegisterLogCallback(HandleLog);
    }

    void OnGUI() {
        GUILayout.BeginVertical();
        
        GUILayout.BeginHorizontal();
        GUILayout.Space(100);
        // Shows the same number Start chose, recomputed as i-1.
        GUILayout.Label("LogFile: MM_NDRD_"+(i-1)+".log");
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Space(100);
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();

    }

    /// <summary>
    /// Reads the whole log file into memory and posts it as a text/plain file field; the yield
    /// waits for the request to finish before the server's reply is logged.
    /// </summary>
    IEnumerator sendlog() {
        WWWForm form = new WWWForm();
        form.AddBinaryData("logfile", File.ReadAllBytes(GetDataPath() +  "/MM_NDRD_" + filename + ".log"),"MM_NDRD_"+filename, "text/plain");
        WWW req = new WWW("http://logs.example/MMLog.php", form);
        yield return req;
        Debug.Log(req.text);
    }

    void OnDisable() {
        // Passing null removes the handler, so a disabled logger stops writing to the file.
        Application.RegisterLogCallback(null);
    }
    void HandleLog(string logString, string stackTrace, LogType type) {
        // Each message is appended in full with its stack trace; the file is never trimmed, so it
        // grows for the whole run. Messages before Start has chosen the file are not kept.
        if (logFile != null)
            File.AppendAllText(logFile, "----------------Log Message--------------\r\n" + logString + "\r\n----------------Stack Trace--------------\r\n" + stackTrace + "\r\n=====================================\r\n\r\n");
    }
}
