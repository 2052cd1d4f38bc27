/*
 * A Unity ScriptableObject asset holding four groups of parallel lists, prefixed head, lip, bust
 * and hip.
 */
using UnityEngine;
using System.Collections.Generic;

public class BustupMasterTable : ScriptableObject
{
    /// <summary>
    /// Every group has the same five columns: mes, voice, fukidashi, count and scene. This matches
    /// the list and int fields of BustData.
    /// </summary>
    public List<string> head_mes;
    public List<string> head_voice;
    public List<int> head_fukidashi;
    public List<int> head_count;
    public List<string> head_scene;
    public List<string> lip_mes;
    public List<string> lip_voice;
    public List<int> lip_fukidashi;
    public List<int> lip_count;
    public List<string> lip_scene;
    public List<string> bust_mes;
    public List<string> bust_voice;
    public List<int> bust_fukidashi;
    public List<int> bust_count;
    public List<string> bust_scene;
    public List<string> hip_mes;
    public List<string> hip_voice;
    public List<int> hip_fukidashi;
    public List<int> hip_count;
    public List<string> hip_scene;
}
