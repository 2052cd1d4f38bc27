/*
 * A ScriptableObject asset with the same columns as MovieData. Here the two ivent ids are lists
 * too, so each row has an id per area.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovieMasterTable : ScriptableObject
{
    public List<int> area1x1;
    public List<int> area1y1;
    public List<int> area1x2;
    public List<int> area1y2;
    public List<string> iventId1;
    public List<int> area2x1;
    public List<int> area2y1;
    public List<int> area2x2;
    public List<int> area2y2;
    public List<string> iventId2;
}
