/*
 * Holds the fields of a sample-based recorder: a sample buffer, start and end positions, timers,
 * and playback and recording flags. Start resets the timers to zero and both flags to false, while
 * Update and PrepareData have empty bodies.
 */
using UnityEngine;

public class Recorder : MonoBehaviour {

    /** Get where to start the Read    ***/    
    private int offset;    
    private float[] samples;
     
    private int recordStartPosition;
    private int recordEndPosition;
    private float recordLimitTimer;
    private float recordStartTimer;
    private float recordEndTimer;

    private bool isPlayback;
    private bool isRecording;
 
    void Start () {
        recordLimitTimer = 0;
        recordStartTimer = 0;
        recordEndTimer = 0;

        isPlayback = false;
        isRecording = false;
    }
    
	// Update is called once per frame
	void Update () {

    }

    void PrepareData(float scale)
    {
    }
}
