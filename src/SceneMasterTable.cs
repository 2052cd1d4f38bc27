/*
 * A ScriptableObject asset that keeps scene script columns as parallel string lists. Its lists
 * carry the same names as the AdvData fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneMasterTable : ScriptableObject
{
    /// <summary>
    /// The lists are meant to be read by a shared row index, so all lists should hold the same
    /// number of entries. A list shorter than the others would fail on a row index past its end.
    /// </summary>
    public List<string> f_label;
    public List<string> f_effect;
    public List<string> f_bg;
    public List<string> f_bg_effect;
    public List<string> f_movie;
    public List<string> f_movie_effect;
    public List<string> f_bg_spine;
    public List<string> f_bg_spine_effect;
    public List<string> f_bustup;
    public List<string> f_bustup_face;
    public List<string> f_bustup_effect;
    public List<string> f_bgm;
    public List<string> f_se;
    public List<string> f_se_effect;
    public List<string> f_voice;
    public List<string> f_message_window;
    public List<string> f_extra;
    public List<string> name_text;
    public List<string> message;
    /// <summary>
    /// There are three select choices. Each select_message list pairs with the select_destination
    /// list of the same number.
    /// </summary>
    public List<string> select_message1;
    public List<string> select_destination1;
    public List<string> select_message2;
    public List<string> select_destination2;
    public List<string> select_message3;
    public List<string> select_destination3;
    public List<string> b_message_window;
    public List<string> b_bustup_effect;
    public List<string> b_bg_effect;
    public List<string> b_extra;
    public List<string> next_scene;
}
