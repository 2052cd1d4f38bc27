/*
 * A plain record of a name, message and voice for one scroll cell.
 */
using UnityEngine;

public class ScrollCellData
{
    public string name;
    public string message;
    public string voice;
}
