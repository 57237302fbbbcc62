/*
 * Plays sound effects and records and plays back the user's voice through one AudioSource, acting
 * as a singleton set in Awake. Start indexes the effect clips by name and subscribes to the
 * Android recorder's events. StartRecording and StopRecording drive the recorder. The finished
 * event stores the file path and sends the Zombie to idle. PlayRecording loads that file and plays
 * it sped up while the Zombie talks. Output accumulates a text trace of each step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour {
    public static MusicController Instance = null;
    public AudioSource Source;
    public AudioClip[] Effects;
    public int ActiveSound;
    public bool IsRecording;
    public string SoundFileName;
    public string Output;
    
    /// <summary>
    /// Maps each clip name to its index in Effects; it is built once in Start, so two clips with
    /// the same name make Add throw.
    /// </summary>
    private Dictionary<string, int> EffectNamesCache = new Dictionary<string, int>();

	// Use this for initialization
    void Awake () {
        Instance = this;
    }

    void Start () {

        for (var i = 0; i < Effects.Length; i++)
        {
            EffectNamesCache.Add(Effects[i].name, i);
        }
        // Two handlers are attached to the same event: delegates run in subscription order, so the
        // lambda stores the path before FinishRecord runs.
        AudioRecorderAndroidManager.stopRecordingFinishedEvent += (file) => SoundFileName = file;
        AudioRecorderAndroidManager.stopRecordingFinishedEvent += FinishRecord;
        AudioRecorderAndroidManager.startRecordingFailedEvent += StartRecordFail;
        AudioRecorderAndroidManager.stopRecordingFailedEvent += StopRecordFail;
        Output = string.Empty;
    }

    public void DeleteRecording()
    {
        Debug.Log("Delete Rec");
        // SoundFileName is left unchanged, so a later PlayRecording still tries the deleted path
        // and reaches OnFail. Nothing is deleted before a recording has finished.
        if (!string.IsNullOrEmpty(SoundFileName))
            System.IO.File.Delete(SoundFileName);
        Output += "Deleting...\n";
    }
    public void StartRecording() 
    {

        IsRecording = true;
        // Random.value lies in [0,1], so fileNum runs from 0 to 100; for example, 0.537 gives
        // audioFile53.wav. Numbers can repeat between recordings.
        int fileNum = (int)(UnityEngine.Random.value * 100);
        string fileName = String.Format("audioFile{0}.wav", fileNum);
        Debug.Log("Start Rec: file = " + fileName);
        Output += "Start record. File: " + fileName + "\n";
        AudioRecorderAndroid.startRecording(GetDataPath() + "/" + fileName);
    }

    public void StopRecording()
    {
        Debug.Log("Stop Rec");
        Output += "Stop record\n";
        AudioRecorderAndroid.stopRecording();
    }

    public void FinishRecord(string _message)
    {
        Debug.Log("Finish Rec: "+_message);
        Output += "Finish record\n";
        IsRecording = false;
        // A finished recording returns the character to idle.
        Zombie.Instance.ChangeState(BasicState.ST_IDLE);
    }

    public void PlayRecording()
    {
        // With no finished recording, the play and stop buttons are reset to their not-playing
        // look instead of loading a file.
        if(string.IsNullOrEmpty(SoundFileName)) {
            Zombie.Instance.PlayButton.SetActiveRecursively(true);
            Zombie.Instance.StopButton.SetActiveRecursively(false);
            Debug.Log("Play Rec: No File!!");
            Output += "attempted to play a file that doesn't yet exist\n";
        }
        else 
        {
            Debug.Log(string.Format("Play Rec: flie = {0}", SoundFileName));
            Output += string.Format("Play record. file - {0}\n", SoundFileName);
            // The loader reports back through OnFail or OnSuccess, and each of these sets the
            // Zombie's state and clears IsRecording.
            StartCoroutine(AudioRecorderAndroid.loadAudioFileAtPath(SoundFileName, OnFail, OnSuccess));
        }
    }

    public void StopPlaying()
    {
        if(Source.isPlaying)
        {
            Source.Stop();
        }
    }
    public void OnFail(string _message)
    {
        Debug.Log("Fail After Rec: "+_message);
        Output+="Fail after record\n";
        Zombie.Instance.ChangeState(BasicState.ST_IDLE);
        IsRecording = false;
    }
    public void OnSuccess(AudioClip _clip)
    {
        Debug.Log("Success After Rec: "+_clip);
        Output+="Success after record\n";
        Source.clip = _clip;
        Source.loop = false;
        // A pitch of 1.4 raises the voice and speeds it up, so a 7 second recording plays in about
        // 5 seconds.
        Source.pitch = 1.4f;
        Source.Play();
        Zombie.Instance.ChangeState(BasicState.ST_TALKING);
        IsRecording = false;
    }

    public void StartRecordFail(string error) {
        Debug.Log("Start Rec Fail: " + error);
        Output += "StartRecord: " + error +"\n";
    }

    public void StopRecordFail(string error) {
        Debug.Log("Stop Rec Fail: " + error);
        Output += "StopRecord: " + error +"\n";
    }

    public void PlayEffect(int _num)
    {
        Source.loop = false;
        Source.pitch = 1.0f;
        // PlayOneShot layers the effect over whatever is playing and leaves Source.clip unchanged,
        // but the loop and pitch set here apply to the source as a whole.
        Source.PlayOneShot(Effects[_num]);
    }

    public void PlayEffectByName(string effectName)
    {
        // A name with no matching clip throws KeyNotFoundException from the dictionary.
        PlayEffect(EffectNamesCache[effectName]);
    }

    public void PlayEffectByNameLooped(string effectName)
    {
        // Unlike PlayEffect, this replaces the source's clip, so it cuts off a playing recording
        // and loops until StopPlaying or another Play call.
        Source.clip = Effects[EffectNamesCache[effectName]];
        Source.pitch = 1.0f;
        Source.loop = true;
        Source.Play();
    }
    
    /// <summary>
    /// Being static, it can be called without an instance. On iOS a fixed 23 characters are cut
    /// from the end of dataPath before Documents is appended.
    /// </summary>
    public static string GetDataPath()
    {   
        string result = null;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                result = Application.persistentDataPath; //Documents
                break;
            case RuntimePlatform.IPhonePlayer:
                result = Application.dataPath.Substring(0, Application.dataPath.Length - 23) + "Documents";
                break;
            default:
                // On other platforms, such as the editor, files go to a Sources folder under
                // dataPath.
                result = Application.dataPath + "/Sources";
                break;
        }
        return result;
    }
}
