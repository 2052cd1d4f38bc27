/*
 * Two screen areas, each given as x1, y1, x2 and y2 int lists, each with its own ivent id string.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovieData
{
    public List<int> area1x1;
    public List<int> area1y1;
    public List<int> area1x2;
    public List<int> area1y2;
    public string iventId1;
    public List<int> area2x1;
    public List<int> area2y1;
    public List<int> area2x2;
    public List<int> area2y2;
    public string iventId2;
}
