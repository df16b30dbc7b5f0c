using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameMnrg.AnimalType;

// The jobs of shared/JOBS.md, one test each, then the rules they rest on: the example's scenes played
// by taps and frames as a player gives them. One class, as the engine stand-in is one for the process.
public class JobTests
{
    public JobTests()
    {
        Game.Register();
        Input.mouseHeld = false;
        SceneManager.LoadScene("InGame");
        AudioSource.played.Clear();
    }

    static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();
    static T[] All<T>() => Object.FindObjectsOfType<T>();
    static string Text(string path) => Find<TextMesh>(path).text;
    static GameMnrg Mnrg => Find<GameMnrg>("InputControler");
    static float Energy => Find<Meter>("Meter").EnergyMeter;

    static void Tap(float x, float z) => Hold(new Vector3(x, 0, z), Game.FrameTime);
    static void TapOn(string name) => HoldOn(name, Game.FrameTime);
    static void HoldOn(string name, float seconds) => Hold(GameObject.Find(name).transform.position, seconds);

    static void Hold(Vector3 world, float seconds)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Game.Hold(p.x, p.y, seconds);
    }

    // The finger held on an object, then slid to a screen point without letting go.
    static void Slide(string from, Vector3 to)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find(from).transform.position);
        Input.mouseHeld = true;
        Game.Wait(0.1f);
        Input.mousePosition = to;
        Game.Wait(Game.FrameTime);
    }

    static void WinRound()
    {
        Game.Wait(3);
        TapOn("MouseCard");
        Tap(-2, 2);
        Tap(0, 2);
        Tap(2, 2);
        Game.Wait(2.5f);
    }

    [Fact]
    public void TitleTapPlaysJingleThenLoadsTheGame()
    {
        SceneManager.LoadScene("Title");
        Game.Click(540, 960);
        Assert.Equal(new[] { "StartAndEnd0" }, AudioSource.played);
        Game.Wait(3.9f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Game.Wait(0.1f);
        Assert.Equal("InGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MeterFillsOneASecondUpToTen()
    {
        Game.Wait(3.5f);
        Assert.Equal("3", Text("CountNum/Text"));
        Assert.Equal("3.5", Text("LRButtonCard_3/Text"));
        Game.Wait(8);
        Assert.Equal("10", Text("CountNum/Text"));
        Assert.Equal("10", Text("LRButtonCard_3/Text"));
    }

    [Fact]
    public void TappedCardIsChosenWithWhiteEdgeOthersBlackOrRed()
    {
        Game.Wait(2.5f);
        TapOn("DogCard");
        Game.Wait(0.1f);
        Card dog = Find<Card>("DogCard"), mouse = Find<Card>("MouseCard"), cat = Find<Card>("CatCard");
        Assert.Equal(Dog, Find<InputControler>("InputControler").MyType);
        Assert.Equal(1.175f, dog.transform.localScale.x);
        Assert.True(dog.WhiteEdge.activeSelf && !dog.RedEdge.activeSelf);
        Assert.True(mouse.RedEdge.activeSelf && cat.BlackEdge.activeSelf);
        Assert.Equal(1f, cat.transform.localScale.x);
    }

    [Fact]
    public void TapOnNearFieldPlacesChosenKindForItsCost()
    {
        Game.Wait(4.5f);
        Tap(0, 2);
        Players cat = Assert.Single(All<Players>());
        Assert.Equal(Cat, cat.MyType);
        Assert.InRange(cat.transform.position.z, 1.9f, 2.1f);
        Assert.InRange(Energy, 0.4f, 0.6f);
        Assert.InRange(Find<Meter>("Meter").transform.localScale.x, 0.04f, 0.06f);
        Assert.Equal(new[] { "SetObj" }, AudioSource.played);
        Game.Wait(7);
        TapOn("ElephantCard");
        AudioSource.played.Clear();
        Tap(0, 2);
        Assert.Contains(All<Players>(), p => p.MyType == Elephant);
        Assert.Equal(new[] { "Elephant0", "SetObj" }, AudioSource.played);
    }

    [Fact]
    public void HeldButtonDrainsMeterUntilButtonsAreUnusable()
    {
        Game.Wait(3);
        HoldOn("Left", 0.5f);
        Assert.InRange(Energy, 1.9f, 2.1f);
        Assert.False(Find<MoveButton>("Left").UnusableButton.activeSelf);
        Assert.True(Find<MoveTimer>("MoveCard").OnCard.activeSelf);
        HoldOn("Left", 1.5f);
        Assert.True(Energy < 0.3f);
        Assert.True(Find<MoveButton>("Left").UnusableButton.activeSelf && Find<MoveButton>("Right").UnusableButton.activeSelf);
        Assert.True(Find<MoveTimer>("MoveCard").OffCard.activeSelf);
    }

    [Fact]
    public void StageLaysOutItsObjectsWingsTurnAndItsBackgroundIsOn()
    {
        Game.Wait(1);
        StageMng.StageObject[] plan = Find<StageMng>("InputControler").StageObjectId[0].Contents;
        ObjectDestroy[] laid = All<ObjectDestroy>();
        Assert.Equal(plan.Select(o => o.ObjType + "(Clone)"), laid.Select(o => o.gameObject.name));
        Assert.Equal(plan.Select(o => o.Pos), laid.Select(o => o.transform.position));
        Assert.True(Find<Transform>("WingLeft(Clone)").eulerAngles.y < -30);
        Assert.True(Find<Transform>("WingRight(Clone)").eulerAngles.y > 30);
        GameMnrg game = Mnrg;
        Assert.True(game.BG[0].activeSelf && !game.BG[1].activeSelf && !game.BG[2].activeSelf);
    }

    [Fact]
    public void EnemiesComeOntoFarFieldOneByOneAfterTheirWaits()
    {
        Game.Wait(2.9f);
        Assert.Empty(All<Enemys>());
        Game.Wait(0.2f);
        Enemys first = Assert.Single(All<Enemys>());
        Assert.Equal(Cat, first.MyType);
        Assert.InRange(first.transform.position.z, 11, 12);
        Assert.InRange(first.transform.position.x, -8, 8);
        Game.Wait(2);
        Assert.Equal(2, All<Enemys>().Length);
    }

    [Fact]
    public void AnimalsWalkWithTheirKindsSpeedMassFramesAndFootprints()
    {
        Game.Wait(3.1f);
        TapOn("MouseCard");
        Tap(0, 1);
        Game.Wait(0.1f);
        Players mouse = Assert.Single(All<Players>());
        Enemys cat = Assert.Single(All<Enemys>());
        float mouseZ = mouse.transform.position.z, catZ = cat.transform.position.z;
        var shown = new HashSet<int>();
        for (int i = 0; i < 50; i++)
        {
            Game.Wait(Game.FrameTime);
            shown.UnionWith(Enumerable.Range(0, 3).Where(k => mouse.transform.Find("Anim" + k).gameObject.activeSelf));
        }
        GameMnrg game = Mnrg;
        Assert.InRange(mouse.transform.position.z - mouseZ, 0.05f * game.Speed[3] - 0.01f, 0.05f * game.Speed[3] + 0.01f);
        Assert.InRange(catZ - cat.transform.position.z, 0.05f * game.Speed[0] - 0.01f, 0.05f * game.Speed[0] + 0.01f);
        Assert.Equal(game.Weight[3], mouse.GetComponent<Rigidbody>().mass);
        Assert.Equal(game.Weight[0], cat.GetComponent<Rigidbody>().mass);
        Assert.Equal(new[] { 0, 1, 2 }, shown.OrderBy(k => k));
        GameObject footprint = GameObject.Find("FootStep(Clone)");
        Game.Wait(1.6f);
        Assert.DoesNotContain(footprint.transform, All<Transform>());
    }

    [Fact]
    public void DogInHoleShrinksAndVanishesWhileCatCrosses()
    {
        Game.Wait(4.2f);
        Tap(-4, 1);
        Game.Wait(2);
        TapOn("DogCard");
        Tap(-4, 1);
        Players dog = All<Players>().Single(p => p.MyType == Dog);
        Game.Wait(1.6f);
        Assert.True(dog.transform.localScale.x < 1);
        Game.Wait(1);
        Players cat = Assert.Single(All<Players>());
        Assert.Equal(Cat, cat.MyType);
        Assert.True(cat.transform.position.z > 8 && cat.transform.localScale.x == 1);
    }

    [Fact]
    public void GoalsTakeLivesAndFarEndRemovesPushedEnemies()
    {
        Game.Wait(1);
        TapOn("MouseCard");
        Tap(0, 2);
        Game.Wait(2.5f);
        GameMnrg game = Mnrg;
        Assert.Equal(2, game.EnemyLife);
        Assert.Equal(game.mat_Life[2], game.rend_EnemyLife[0].sharedMaterial);
        Assert.Contains("GoalSound", AudioSource.played);
        Assert.NotNull(GameObject.Find("GoalEffect(Clone)"));
        Game.Wait(4);
        Assert.Equal(2, game.MyLife);
        Assert.Equal(game.mat_Life[2], game.rend_MyLife[0].sharedMaterial);
        Enemys pushed = All<Enemys>().Last();
        pushed.transform.position = new Vector3(0, 0, 17);  // pushed back past the far end: the stand-in does no pushing
        Game.Wait(2.1f);
        Assert.DoesNotContain(pushed, All<Enemys>());
    }

    [Fact]
    public void WonRoundsMoveToNextStageAndFinishPastTheLast()
    {
        WinRound();
        GameMnrg game = Mnrg;
        Assert.True(game._Text[0].activeSelf);
        Assert.Contains("StartAndEnd2", AudioSource.played);
        Assert.Empty(All<Players>());
        Assert.Empty(All<Enemys>());
        Assert.Empty(All<ObjectDestroy>());
        Assert.Single(Find<BG>("BG").BackGround, p => p.activeSelf);
        Game.Wait(2);
        Assert.Equal("1", Text("NowStageIDText"));
        Assert.All(game.rend_EnemyLife, r => Assert.Equal(game.mat_Life[1], r.sharedMaterial));
        Assert.True(game.BG[1].activeSelf && !game.BG[0].activeSelf);
        Assert.False(game._Text[0].activeSelf);
        WinRound();
        Game.Wait(2);
        Assert.True(game.Finish.activeSelf);
    }

    [Fact]
    public void CameraSizeFollowsScreenAspect()
    {
        Assert.Equal(16, Camera.main.orthographicSize);
        Screen.height = 2340;
        SceneManager.LoadScene("InGame");
        Assert.Equal(20, Camera.main.orthographicSize);
    }

    [Fact]
    public void NothingIsPlacedWhenMeterIsShortOrTapIsOnAnAnimal()
    {
        Game.Wait(3);
        Tap(0, 2);
        Assert.Empty(All<Players>());
        TapOn("MouseCard");
        Tap(0, 2);
        Tap(0, 2);
        Assert.Single(All<Players>());
        Assert.InRange(Energy, 1.9f, 2.1f);
    }

    [Fact]
    public void HolesTakeDogsAndMiceButNotCatsOrElephants()
    {
        Game.Wait(Game.FrameTime);
        Vector3 hole = GameObject.Find("Hole(Clone)").transform.position;
        foreach (GameObject enemy in Mnrg.EnemyPrefab) Object.Instantiate(enemy, hole, Quaternion.identity);
        Game.Wait(1.5f);
        Assert.Equal(new[] { Cat, Elephant }, All<Enemys>().Select(e => e.MyType));
    }

    [Fact]
    public void SteeringMovesOnlyTheChosenKind()
    {
        Game.Wait(4);
        TapOn("MouseCard");
        Tap(-2, 2);
        TapOn("DogCard");
        Tap(2, 2);
        Players mouse = All<Players>().Single(p => p.MyType == Mouse), dog = All<Players>().Single(p => p.MyType == Dog);
        float mouseX = mouse.transform.position.x;
        HoldOn("Left", 0.3f);
        Assert.Equal(mouseX, mouse.transform.position.x);
        Assert.True(dog.transform.position.x < 0);
        Game.Wait(1);
        Slide("Left", Camera.main.WorldToScreenPoint(GameObject.Find("DogCard").transform.position));  // off the button onto a card
        float dogX = dog.transform.position.x;
        Game.Wait(0.1f);
        Assert.Equal(dogX, dog.transform.position.x);
        Slide("Left", new Vector3(540, 120, 0));  // off the button onto nothing
        Assert.Equal(1f, Find<MoveButton>("Left").transform.localScale.x);
    }

    [Fact]
    public void LostRoundOnStageZeroStaysOnStageZero()
    {
        Game.Wait(13.5f);
        GameMnrg game = Mnrg;
        Assert.True(game._Text[1].activeSelf);
        Assert.Contains("StartAndEnd3", AudioSource.played);
        Game.Wait(2);
        Assert.Equal("0", Text("NowStageIDText"));
        Assert.Equal(3, game.MyLife);
        Assert.False(game._Text[1].activeSelf);
    }
}
