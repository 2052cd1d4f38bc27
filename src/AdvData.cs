/*
 * A plain holder of string fields with no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// Each field has the same name as one of the SceneMasterTable lists, so one AdvData can hold one
/// value from each of those lists. The select_message and select_destination fields come in three
/// numbered pairs. Each message is paired with the destination of the same number.
/// </summary>
public class AdvData
{
    public string f_label;
    
    public string f_effect;
    
    public string f_bg;
    
    public string f_bg_effect;
    
    public string f_movie;
    
    public string f_movie_effect;
    
    public string f_bg_spine;
    
    public string f_bg_spine_effect;
    
    public string f_bustup;
    
    public string f_bustup_face;
    
    public string f_bustup_effect;
    
    public string f_bgm;
    
    public string f_se;
    
    public string f_se_effect;
    
    public string f_voice;
    
    public string f_message_window;
    
    public string f_extra;
    
    public string name_text;
    
    public string message;
    
    public string select_message1;
    
    public string select_destination1;
    
    public string select_message2;
    
    public string select_destination2;
    
    public string select_message3;
    
    public string select_destination3;
    
    public string b_message_window;
    
    public string b_bustup_effect;
    
    public string b_bg_effect;
    
    public string b_extra;
    
    public string next_scene;
}
