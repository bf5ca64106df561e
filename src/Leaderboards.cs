using UnityEngine;

public class Leaderboards : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void PostTime(int milliseconds,string idName)
    {
        Idnet.I.TimerLeaderboard = true;
        Idnet.I.PostHighscore(milliseconds,idName);
        Idnet.I.SubmitHighScore(milliseconds,idName);
    }
    public static void Leaderboard(string idName)
    {
        Idnet.I.Leaderboard(idName);
    }

}
