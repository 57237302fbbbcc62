// Stand-in for the phone's microphone plug-in (AudioRecorderAndroid and its event manager). There
// is no microphone: a recording is a 16-bit mono PCM WAV of silence as long as the time it ran.
using System.Collections;
using System.Text;
using UnityEngine;

public static class AudioRecorderAndroidManager
{
    public static event Action<string> stopRecordingFinishedEvent;
    public static event Action<string> startRecordingFailedEvent;
    public static event Action<string> stopRecordingFailedEvent;

    internal static void Reset()
    {
        stopRecordingFinishedEvent = null;
        startRecordingFailedEvent = null;
        stopRecordingFailedEvent = null;
    }

    internal static void StopFinished(string path) { stopRecordingFinishedEvent?.Invoke(path); }
    internal static void StopFailed(string error) { stopRecordingFailedEvent?.Invoke(error); }
}

public static class AudioRecorderAndroid
{
    const int Rate = 8000;
    internal static string path;
    static float started;

    public static void startRecording(string path)
    {
        AudioRecorderAndroid.path = path;
        started = Time.time;
    }

    public static void stopRecording()
    {
        if (path == null)
        {
            AudioRecorderAndroidManager.StopFailed("not recording");
            return;
        }
        string file = path;
        path = null;
        int bytes = (int)((Time.time - started) * Rate) * 2;
        try
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write("RIFF"u8);
                writer.Write(36 + bytes);
                writer.Write("WAVEfmt "u8);
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(Rate);
                writer.Write(Rate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write("data"u8);
                writer.Write(bytes);
                writer.Write(new byte[bytes]);
            }
        }
        catch (Exception e)
        {
            AudioRecorderAndroidManager.StopFailed(e.Message);
            return;
        }
        AudioRecorderAndroidManager.StopFinished(file);
    }

    // Reads the WAV header before the first yield; the clip is as long as the header says.
    public static IEnumerator loadAudioFileAtPath(string path, Action<string> onFail, Action<AudioClip> onSuccess)
    {
        AudioClip clip = null;
        string error = null;
        try
        {
            byte[] header = new byte[44];
            using (FileStream file = File.OpenRead(path))
            {
                file.ReadExactly(header);
            }
            if (Encoding.ASCII.GetString(header, 0, 4) != "RIFF" || Encoding.ASCII.GetString(header, 8, 4) != "WAVE")
            {
                throw new InvalidDataException(path + " is not a WAV file");
            }
            clip = new AudioClip(Path.GetFileName(path), BitConverter.ToInt32(header, 40) / (float)BitConverter.ToInt32(header, 28));
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        if (clip == null)
        {
            onFail(error);
        }
        else
        {
            onSuccess(clip);
        }
        yield break;
    }
}
