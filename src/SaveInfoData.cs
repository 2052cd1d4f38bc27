/*
 * A plain record for one save slot: whether it exists, its date, screenshot file name and message.
 */
using UnityEngine;

public class SaveInfoData
{
    public bool isExist;
    public string saveDate;
    public string screenShotFname;
    public string message;
}
