/*
 * Plays rounds frame by frame and checks steering, animals joining balls, levelling, AI choices,
 * eating and rebirth, ranking, edge pointers, drowning, speed items, ruined buildings and pausing.
 * Most facts call Round with their own seed so the Random-driven setup repeats. They then move
 * entities directly with Put or transform writes, and advance one frame with Step or whole seconds
 * with GameRun.Run so the scene reacts. Feed is the usual way to give a ball followers, and
 * follower counts drive level, scale and who may eat whom; results are read back from
 * GameMain.Instance through Main.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round's play (issue 4). Each test seeds Random (the engine reset leaves it alone) and starts a
/// round; animals are still in the air for about six seconds, so no ball has followers until a
/// test drops animals on it.
/// </summary>
public class RoundTests
{
    /// <summary>
    /// Prefix for the in-round HUD under the canvas.
    /// </summary>
    const string Play = "Main/Canvas/UI_GamePlay/";
    static GameMain Main => GameMain.Instance;

    /// <summary>
    /// Seeding comes before the round starts so that setup drawing on Random is the same for a
    /// given seed.
    /// </summary>
    static void Round(int seed)
    {
        Random.InitState(seed);
        GameRun.Round();
    }

    /// <summary>
    /// Advances exactly one frame of GameRun.Frame seconds; used where a contact or state change is
    /// expected on the next frame.
    /// </summary>
    static void Step() => Engine.Step(GameRun.Frame);

    /// <summary>Live tweens, read from the DOTween stand-in's list.</summary>
    static int Tweens() => ((System.Collections.IList)typeof(DG.Tweening.DOTween).GetField("tweens", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Count;

    /// <summary>Drops n free animals on the ball; they join on the next frame.</summary>
    static void Feed(Ball b, int n)
    {
        // Only animals with IsEnabled false are free; ToList fixes the chosen set before any is
        // moved. If fewer than n are free, fewer are dropped.
        foreach (Animals a in Main.sceneManager.followerList.Where(a => !a.IsEnabled).Take(n).ToList())
            a.transform.position = b.transform.position;
        // The single Step lets the overlap register so the animals have joined before the caller
        // asserts.
        Step();
    }

    /// <summary>Places an entity at (x, 0, z) facing +z.</summary>
    static void Put(Component c, float x, float z)
    {
        c.transform.position = new Vector3(x, 0, z);
        c.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Signed yaw from +z about the up axis: positive means turned toward +x, negative toward -x.
    /// </summary>
    static float Turn(Ball b) => Vector3.SignedAngle(Vector3.forward, b.transform.forward, Vector3.up);

    [Fact]
    public void TapOnAScreenHalfTurnsThePlayerThatWay()
    {
        Round(1);
        Ball p = Main.Player;
        Put(p, 0, 0);
        // A press held at x 100 turns the player negative and one at x 1000 positive; 0.3 s of
        // each gives about 30 to 40 degrees.
        Input.SetMouse(true, new Vector3(100, 960, 0));
        GameRun.Run(0.3f);
        Assert.InRange(Turn(p), -40, -30);
        Put(p, 0, 0);
        Input.SetMouse(true, new Vector3(1000, 960, 0));
        GameRun.Run(0.3f);
        Assert.InRange(Turn(p), 30, 40);
        Put(p, 0, 0);
        // With the button released there is no turn, and the ball still moves about 3 units
        // forward in 0.3 s, near 10 units a second.
        Input.SetMouse(false, new Vector3(1000, 960, 0));
        GameRun.Run(0.3f);
        Assert.Equal(0, Turn(p), 3);
        Assert.InRange(p.transform.position.z, 2.9f, 3.5f);
    }

    [Fact]
    public void AnimalsFallAndAFreeOneJoinsTheBallThatTouchesIt()
    {
        // This fact reaches the round through lobby clicks so that it runs in Solo mode, which the
        // HUD checks at the end depend on.
        Random.InitState(2);
        GameRun.Lobby();
        GameRun.Click("Main/Canvas/UI_GameStart/Down/GameModel");
        GameRun.Run(1);
        GameRun.Click("Main/Canvas/UI_GameModel/Solo");
        GameRun.Run(1);
        GameRun.Click("Main/Canvas/UI_GameStart/Down/Start");
        GameRun.Run(3);
        var animals = Main.sceneManager.followerList;
        Assert.True(animals.Count > 10);
        // Every animal starts inside the square of half-width 50 around the origin, and more than
        // one mesh is in use.
        Assert.All(animals, a => Assert.True(Mathf.Abs(a.transform.position.x) <= 50 && Mathf.Abs(a.transform.position.z) <= 50));
        Assert.True(animals.Select(a => a.MF.sharedMesh.name).Distinct().Count() > 1);
        // Seven more seconds, ten in all, is past the fall time, so every animal has landed at y
        // 0.
        GameRun.Run(7);
        Assert.All(animals, a => Assert.Equal(0, a.transform.position.y));

        Ball p = Main.Player, ai = Main.balls[1];
        Animals joined = animals.First(a => !a.IsEnabled);
        joined.transform.position = p.transform.position;
        GameRun.Run(1);
        // Within one second the touched animal belongs to the player's follower container and
        // stays within 4 units of the ball.
        Assert.Same(p.FollowerTarget, joined.Container);
        Assert.True(Vector3.Distance(joined.transform.position, p.transform.position) < 4);
        // a follower is not free: another ball touching it does not take it
        ai.transform.position = joined.transform.position;
        Step();
        Assert.Same(p.FollowerTarget, joined.Container);

        // The score text is the follower count, and the solo counter shows that count as a share
        // of all animals with two digits on each side: 1 of 40 gives 2.5, shown as 02.50%.
        int n = p.FollowerTarget.FollowerDic.Count;
        Assert.Equal(n.ToString(), GameRun.Text(Play + "Score"));
        Assert.Equal((100f * n / animals.Count).ToString("00.00") + "%", GameRun.Text(Play + "SoloResult/Count"));
        Assert.Null(GameObject.Find(Play + "RankList"));
    }

    [Fact]
    public void FollowersRaiseTheLevelAndOnlyThePlayersLevelUpShows()
    {
        Round(3);
        Ball p = Main.Player, ai = Main.balls[1];
        // Five followers take a ball from level 1 to 2 and its scale to 3.2; the extra Step gives
        // the change a frame to apply. An AI ball's level-up shows no text and no score popup.
        Feed(ai, 5);
        Step();
        Assert.Equal(2, ai.Level);
        Assert.Equal(3.2f, ai.transform.localScale.x, 3);
        Assert.Null(GameObject.Find("Main/UpLevelManager/UpLevel"));
        Assert.Null(GameObject.Find(Play + "AddScore"));

        // Four followers leave the player at level 1 and the fifth raises it, so the step is at
        // five.
        Feed(p, 4);
        Assert.Equal(1, p.Level);
        int tweens = Tweens();
        Feed(p, 1);
        Step();
        Assert.Equal(2, p.Level);
        Assert.Equal(3.2f, p.transform.localScale.x, 3);
        // Only the player's level-up shows the level text and the score popup.
        Assert.Equal("升级 Lv2", GameRun.Text("Main/UpLevelManager/UpLevel"));
        Assert.Equal("+0.200米", GameRun.Text(Play + "AddScore"));
        // 1.5 s later the tween count is back to its value from before the fifth follower, so the
        // level-up's tweens have ended and been removed.
        GameRun.Run(1.5f);
        Assert.Equal(tweens, Tweens());

        UpLevelManager m = UpLevelManager.Instance;
        Heart heart = m.CreateHeart();
        Lose lose = m.CreateLose();
        // While one heart is in use, another CreateHeart returns a different object.
        Assert.NotSame(heart, m.CreateHeart());
        // Ending the round with the clock at 0 returns hearts and losses in use to their pools, so
        // the next Create calls hand back the same objects.
        UI_GamePlay.instance.timeCount = 0;
        Step();
        Assert.False(Main.IsGameing);
        Assert.Same(heart, m.CreateHeart());
        Assert.Same(lose, m.CreateLose());
        // recovered items are no longer in use, so Over does not pool them a second time
        m.RecoveryHeart(heart.transform);
        m.RecoveryLose(lose.transform);
        m.Over();
        // If Over had pooled the heart a second time, two of these three calls would return the
        // same object and the distinct count would be 2.
        Assert.Equal(3, new[] { m.CreateHeart(), m.CreateHeart(), m.CreateHeart() }.Distinct().Count());
        Assert.NotSame(m.CreateLose(), m.CreateLose());
    }

    [Fact]
    public void AIBallsChaseFoodAndSmallerBallsAndFleeBiggerOnes()
    {
        Round(4);
        // a gets 5 followers, b 10 and c none, giving levels 2, 3 and 1; ten followers reach level
        // 3.
        Ball a = Main.balls[1], b = Main.balls[2], c = Main.balls[3];
        Feed(a, 5);
        Feed(b, 10);
        Assert.Equal(new[] { 2, 3, 1 }, new[] { a.Level, b.Level, c.Level });
        Animals food = Main.sceneManager.followerList.First(x => !x.IsEnabled);

        // Each case is placed far from the other entities and given 0.2 s; a positive turn is
        // toward +x, where the target sits 8 units away.
        Put(a, 300, 300);
        Put(food, 308, 300);
        GameRun.Run(0.2f);
        Assert.True(Turn(a) > 5, "toward food: " + Turn(a));

        Put(a, 300, 300);
        // With a bigger ball 8 units to its +x and food 100 units ahead, a turns toward -x, away
        // from the threat.
        Put(b, 308, 300);
        Put(food, 300, 400);
        GameRun.Run(0.2f);
        Assert.True(Turn(a) < -5, "away from a bigger ball: " + Turn(a));

        // b at level 3 turns toward c at level 1, placed 8 units to its +x.
        Put(b, -300, 300);
        Put(c, -292, 300);
        GameRun.Run(0.2f);
        Assert.True(Turn(b) > 5, "toward a smaller ball: " + Turn(b));
    }

    [Fact]
    public void ABallTwoLevelsUpEatsOnContactWithEffectTipsAndRebirth()
    {
        Round(5);
        Ball p = Main.Player, k = Main.balls[1], v = Main.balls[2], x = Main.balls[3], y = Main.balls[4];
        string player = p.Name, tip = "Main/TipManager";
        // The player is level 1 with two followers and k level 3 with ten; on contact, being two
        // levels up lets k eat the player.
        Feed(p, 2);
        Animals freed = (Animals)p.FollowerTarget.GetContent()[0];
        Feed(k, 10);
        k.transform.position = p.transform.position;
        Step();
        // The eaten player's followers are released and its container emptied. The player comes
        // back at once, still in the ball list and more than 5 units from k, and its kill text
        // still reads 0.
        Assert.NotSame(p.FollowerTarget, freed.Container); // free (the killer on top may take it)
        Assert.Empty(p.FollowerTarget.FollowerDic);
        Assert.True(Main.IsGameing && Main.Player.gameObject.activeSelf);
        Assert.True(Vector3.Distance(Main.Player.transform.position, k.transform.position) > 5);
        Assert.Contains(Main.Player, Main.balls);
        Assert.Equal("击杀数 : 0", GameRun.Text(Play + "GameInfo/Kill"));
        // The kill tip appears a frame after the kill; here it joins two lines, one naming only k
        // and one naming k and the player.
        Step();
        Assert.Equal(k.Name + "拿下第一滴血\n" + k.Name + "击败了" + player, GameRun.Text(tip));
        Put(k, 500, 500); // out of the reborn player's way

        // the crash effect hides its chunks, then its particles, one a frame, then goes
        Transform vfx = EffectManager.Instance.transform.GetChild(0);
        GameObject fracture = vfx.Find("Fracture").gameObject, smoke = vfx.Find("Smoke").gameObject;
        Assert.True(vfx.gameObject.activeSelf && fracture.activeSelf && smoke.activeSelf);
        // The loop runs until Fracture hides, capped at 60 frames; Smoke stays for one more frame,
        // and the effect root for one after that.
        for (int i = 0; i < 60 && fracture.activeSelf; i++)
            Step();
        Assert.True(smoke.activeSelf);
        Step();
        Assert.False(smoke.activeSelf);
        Assert.True(vfx.gameObject.activeSelf);
        Step();
        Assert.False(vfx.gameObject.activeSelf);

        // Main.Player is read again after the rebirth. Ten followers put q at level 3; v at level
        // 2 is one level below and survives contact, while x and y at level 1 are eaten, one per
        // frame, and leave the ball list.
        Ball q = Main.Player;
        Feed(q, 10);
        Feed(v, 5);
        v.transform.position = q.transform.position; // one level apart: no meal
        Step();
        Assert.True(v.gameObject.activeSelf);
        foreach (Ball victim in new[] { x, y })
        {
            victim.transform.position = q.transform.position;
            Step();
            Assert.False(victim.gameObject.activeSelf);
            Assert.DoesNotContain(victim, Main.balls);
        }
        Assert.Equal(2, Main.playerKillCount);
        Assert.Equal("击杀数 : 2", GameRun.Text(Play + "GameInfo/Kill"));
        // Waits up to 150 frames for the tip text to change and returns the new text, so queued
        // tips are read one at a time; the second kill's tip adds a line naming only the player
        // above the defeat line.
        string Next()
        {
            string now = GameRun.Text(tip);
            for (int i = 0; i < 150 && GameRun.Text(tip) == now; i++)
                Step();
            return GameRun.Text(tip);
        }
        Assert.Equal(player + "击败了" + x.Name, Next());
        Assert.Equal(player + "双杀\n" + player + "击败了" + y.Name, Next());
    }

    [Fact]
    public void RankListsBallsByFollowersAndGameOverKeepsThePlayersPlace()
    {
        Round(6);
        Ball p = Main.Player, a = Main.balls[1];
        Feed(a, 3);
        Feed(p, 2);
        Step();
        // One row per ball, sorted by follower count, each holding rank, name and count separated
        // by two spaces: a with 3 ranks first, the player with 2 second.
        string[] rows = GameRun.Text(Play + "RankList").Split('\n');
        Assert.Equal(Main.balls.Count, rows.Length);
        Assert.Equal("1  " + a.Name + "  3", rows[0]);
        Assert.Equal("2  " + p.Name + "  2", rows[1]);

        // Ending the round stores the player's rank of 2 and opens the end screen; another second
        // of running leaves the player where it was.
        UI_GamePlay.instance.timeCount = 0;
        Step();
        Assert.Equal(2, Main.tempRank);
        Assert.True(UIManager.Instance.IsOpend("UI_GameEnd"));
        Vector3 at = p.transform.position;
        GameRun.Run(1);
        Assert.True(at == p.transform.position, "balls stop after the round");
    }

    [Fact]
    public void AIBallsOffScreenGetEdgePointersUntilTheyComeBack()
    {
        Random.InitState(7);
        GameRun.Lobby();
        GameRun.Click("Main/Canvas/UI_GameStart/Down/Start");
        // Steps one frame at a time until the round starts, instead of a fixed wait.
        while (!Main.IsGameing)
            Step();
        // the round places most balls off screen: they have pointers without ever having been seen
        Ball[] off = Main.balls.Skip(1).Where(b => Camera.main.WorldToViewportPoint(b.transform.position).x > 1 || Camera.main.WorldToViewportPoint(b.transform.position).x < 0).ToArray();
        Assert.NotEmpty(off);
        Assert.All(Main.balls.Skip(1), b => Assert.Equal(off.Contains(b), GameObject.Find("Main/MonsterIndicator/" + b.name) != null));

        Ball p = Main.Player, a = Main.balls[1];
        string path = "Main/MonsterIndicator/" + a.name;
        // Five units from the player is on screen, so the pointer is gone within one frame.
        a.transform.position = p.transform.position + new Vector3(5, 0, 0);
        Step();
        Assert.Null(GameObject.Find(path));
        a.transform.position = p.transform.position + new Vector3(300, 0, 0);
        // Two frames after the ball moves 300 units right, its pointer shows the ball's name on
        // the right side, pinned to the border of the box of half-width 480 and half-height 900:
        // the larger of |x|/480 and |y|/900 is 1.
        Step();
        Step();
        GameObject pointer = GameObject.Find(path);
        Assert.Equal(a.Name, pointer.GetComponent<Text>().text);
        Vector2 at = ((RectTransform)pointer.transform).anchoredPosition;
        Assert.True(at.x > 0);
        Assert.Equal(1, Mathf.Max(at.x / 480, Mathf.Abs(at.y) / 900), 2);

        a.transform.position = p.transform.position + new Vector3(5, 0, 0);
        Step();
        Assert.Null(GameObject.Find(path));
        a.transform.position = p.transform.position + new Vector3(-300, 0, 0);
        Step();
        Step();
        // When the ball leaves again, the same pointer object is reused, now on the left.
        Assert.Same(pointer, GameObject.Find(path));
        Assert.True(((RectTransform)pointer.transform).anchoredPosition.x < 0);
        // A point behind the camera still maps to the border, here on the right and in the lower
        // half.
        a.transform.position = p.transform.position + new Vector3(100, 0, -200); // behind the camera, right
        Step();
        at = ((RectTransform)pointer.transform).anchoredPosition;
        Assert.True(at.x > 0 && at.y < 0);
        Assert.Equal(1, Mathf.Max(at.x / 480, Mathf.Abs(at.y) / 900), 2);
    }

    [Fact]
    public void AnAnimalDrownsAfterDeadTimeInTheWater()
    {
        Round(8);
        var animals = Main.sceneManager.followerList;
        Animals a = animals.First(x => !x.IsEnabled);
        Vector3 water = GameObject.Find("Water").transform.position;
        // 1.5 s in the water, one frame out, then 1.5 s in again still leaves the animal alive, so
        // leaving resets the count. Another 0.6 s drowns it and removes it from the follower list,
        // so the limit lies between 1.5 and 2.1 s.
        a.transform.position = water;
        GameRun.Run(1.5f);
        a.transform.position = water + Vector3.right * 20; // out again: the count starts over
        Step();
        a.transform.position = water;
        GameRun.Run(1.5f);
        Assert.True(a.gameObject.activeSelf);
        GameRun.Run(0.6f);
        Assert.False(a.gameObject.activeSelf);
        Assert.DoesNotContain(a, animals);
    }

    [Fact]
    public void ASpeedUpItemSpeedsTheBallForAWhileAndGameOverClearsItems()
    {
        Round(9);
        // one item a spawner (an AI ball may have taken one already)
        Assert.Equal(4, ItemManager.Instance.GetComponentsInChildren<SpeedUpItem>(true).Length);
        SpeedUpItem item = ItemManager.Instance.GetComponentInChildren<SpeedUpItem>();
        Ball p = Main.Player;
        // The distance covered in one second of running is the ball's speed.
        float Speed()
        {
            Vector3 at = p.transform.position;
            GameRun.Run(1);
            return Vector3.Distance(at, p.transform.position);
        }
        // About 10 units a second normally and about 15 in the second after the pickup. After four
        // more seconds it is back to 10, so the boost lasts at least one second and ends within
        // about five.
        Assert.InRange(Speed(), 9.5f, 10.5f);
        p.transform.position = item.transform.position;
        Step();
        Assert.False(item.gameObject.activeSelf);
        Assert.InRange(Speed(), 14.5f, 15.5f);
        GameRun.Run(4);
        Assert.InRange(Speed(), 9.5f, 10.5f);

        UI_GamePlay.instance.timeCount = 0;
        Step();
        // Without the inactive flag only active items are found, so after the round ends none is
        // left active.
        Assert.Empty(ItemManager.Instance.GetComponentsInChildren<SpeedUpItem>());
    }

    [Fact]
    public void ABuildTiltedPast80DegreesStaysInRuinsUntilReset()
    {
        Round(10);
        Build house = GameObject.Find("House1").GetComponent<Build>();
        int build = LayerMask.NameToLayer("Build"), ruins = LayerMask.NameToLayer("Ruins");
        Vector3 at = house.transform.position;
        // A 70 degree tilt keeps the Build layer; 85 degrees moves the house to Ruins, and
        // standing it upright again does not undo that.
        house.transform.rotation = Quaternion.Euler(0, 0, 70);
        Step();
        Assert.Equal(build, house.gameObject.layer);
        house.transform.rotation = Quaternion.Euler(0, 0, 85);
        house.transform.position += Vector3.right;
        Step();
        Assert.Equal(ruins, house.gameObject.layer);
        house.transform.rotation = Quaternion.identity;
        Step();
        Assert.Equal(ruins, house.gameObject.layer);

        // Restarting puts the house back on the Build layer at its starting position; a tilt of 85
        // degrees about x ruins it too, so the rule is not tied to one axis.
        Main.GameRestart(); // a new round stands it up
        GameRun.Run(3);
        Assert.Equal(build, house.gameObject.layer);
        Assert.True(at == house.transform.position);
        house.transform.rotation = Quaternion.Euler(85, 0, 0);
        Step();
        Assert.Equal(ruins, house.gameObject.layer);
    }

    [Fact]
    public void PauseStopsTimeAndContinuesRestartsOrLeaves()
    {
        Round(11);
        string pause = Play + "PauseBtn", menu = "Main/Canvas/UI_Pause/";
        Ball p = Main.Player;
        // Pause freezes both the player and the round clock through a second of running.
        GameRun.Click(pause);
        Assert.True(UIManager.Instance.IsOpend("UI_Pause"));
        Vector3 at = p.transform.position;
        float left = UI_GamePlay.instance.timeCount;
        GameRun.Run(1);
        Assert.True(at == p.transform.position);
        Assert.Equal(left, UI_GamePlay.instance.timeCount);

        // After Continue the player covers 9 to 12 units in a second, its normal speed.
        GameRun.Click(menu + "ContinueBtn");
        Assert.False(UIManager.Instance.IsOpend("UI_Pause"));
        GameRun.Run(1);
        Assert.InRange(Vector3.Distance(at, p.transform.position), 9, 12);

        // The clock is set to 60 before Restart; once the new round runs it reads between 115 and
        // 120, so Restart starts a fresh clock rather than keeping the old one, and timeScale is
        // back at 1.
        UI_GamePlay.instance.timeCount = 60;
        GameRun.Click(pause);
        GameRun.Click(menu + "RestartBtn");
        GameRun.Run(3);
        Assert.True(Main.IsGameing);
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(UI_GamePlay.instance.timeCount, 115, 120);

        GameRun.Click(pause);
        // Return ends the round, closes the HUD and opens the start screen with timeScale at 1.
        GameRun.Click(menu + "ReturnBtn");
        Assert.False(Main.IsGameing);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(UIManager.Instance.IsOpend("UI_GameStart"));
        Assert.False(UIManager.Instance.IsOpend("UI_GamePlay"));
    }
}
