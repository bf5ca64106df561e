/*
 * Wraps a player's award record as a string-keyed property bag. The constructor copies a decoded
 * data dictionary in, turning the epoch-seconds date into a DateTime and the nested awarded
 * dictionary into a PlayerAchievement. The typed properties then read and write those same keys.
 */
using System;
using System.Collections.Generic;

public class PlayerAward : PDictionary
{
    public PlayerAward() : base() { }

    public PlayerAward(Dictionary<string, object> data)
        : base()
    {
        foreach (string key in data.Keys)
        {
            if (key == "date")
            {
                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                // The date value must be a boxed double, because unboxing any other numeric type
                // throws; for example, 86400 gives midnight on 2 January 1970.
                date = start.AddSeconds((double)data[key]);
            }
            else if (key == "awarded")
            {
                awarded = new PlayerAchievement((Dictionary<string, object>)data[key]);
            }
            else
            {
                this[key] = data[key];
            }
        }
    }

    public string playerid
    {
        get { return this.GetString("playerid"); }
        set { this.SetProperty("playerid", value); }
    }

    public string playername
    {
        get { return this.GetString("playername"); }
        set { this.SetProperty("playername", value); }
    }

    public string source
    {
        get { return this.GetString("source"); }
        set { this.SetProperty("source", value); }
    }

    public PlayerAchievement awarded
    {
        get { return this.ContainsKey("awarded") ? (PlayerAchievement)this["awarded"] : null; }
        private set { this.SetProperty("awarded", value); }
    }

    public long awards
    {
        get { return this.GetLong("awards"); }
        set { this.SetProperty("awards", value); }
    }

    public DateTime date
    {
        // A missing date reads as the current local time instead of failing.
        get { return this.ContainsKey("date") ? (DateTime)this["date"] : DateTime.Now; }
        private set { this.SetProperty("date", value); }
    }

    public string rdate
    {
        get { return this.GetString("rdate"); }
    }

    public Dictionary<string, object> fields
    {
        // The empty dictionary returned for a missing key is not stored, so changes to it persist
        // only once it is assigned through the setter.
        get { return this.ContainsKey("fields") ? (Dictionary<string, object>)this["fields"] : new Dictionary<string, object>(); }
        set { this.SetProperty("fields", value); }
    }
}
