using System;
using System.IO;
using UnityEngine;
using welvabex;

/// <summary>
/// NORNEREN's tests begin behind the licence check: they make the calls of the check's success branch through the
/// host, as a try in the player does.
/// </summary>
public abstract class NorTest : GameTest
{
    protected const string Ui = "uiroot(Clone)/Camera/";

    /// <summary>The calls of the check's success branch, host commands shared with the README.</summary>
    private static readonly string[] WayIn = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "NorWayIn.txt"));

    /// <summary>The start scene's menu, reached from the hub's scene through the way in.</summary>
    protected void StartBehindTheCheck()
    {
        Engine.LoadScene("MainScene");
        Play(WayIn);
        Play("frames 1");
    }

    protected static int Goods(int id) { return GameRank.getSelfGoods("norneren", id, 0); }
    protected static string Text(string path) { return Engine.FindPath(path).GetComponent<UILabel>().text; }
}
