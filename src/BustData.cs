/*
 * A plain holder of parallel message, voice and fukidashi lists, plus a count and an id.
 */
using UnityEngine;
using System.Collections.Generic;

public class BustData
{
    public List<string> message;
    public List<string> voice;
    public List<int> fukidashi;
    public int iventCount;
    public string iventId;
}
