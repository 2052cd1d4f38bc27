/*
 * A serializable record of one history entry: a name, a message and a voice.
 */
using UnityEngine;

[System.Serializable]
public class HistoryData
{
    public string Name;
    public string Message;
    public string Voice;
}
