using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The end of the day in the hive, its HUD and shop, the next day and the time of day.
public class DayTests : GameTest
{
    float entered = -1f;

    // Gathers one nectar and the first pollens, then flies into the hive.
    string EndTheDay()
    {
        MyEvent.AddAction(new MyAction(EnumEvent.PLAYER_ENTER_HIVE, OrderAction.EXECUTE, string.Empty, (ma, o, d) => entered = Time.time));
        return Play(1, "300 Vertical=1", "150 Trigger=1");
    }

    static bool NectarOver(string flower) =>
        Object.FindObjectsOfType<Nectar>().Any(n => (n.transform.position - Object.FindObjectsOfType<SpawnerPickUp>().First(s => s.name == flower).transform.position).magnitude < 0.01f);

    static void RunUntil(float time)
    {
        while (Time.time < time - 0.001f)
        {
            Game.Run("1");
        }
    }

    [Fact]
    public void EnteringTheHiveStocksTheCarriedNectarAndEndsTheDay()
    {
        EndTheDay();
        Assert.True(entered > 0);
        Assert.Equal(31, GameManager.instance.GetStockNectar());
        Assert.Equal(0, Levels.player._inventoryNectar.CountElement());
        Assert.Equal(0, Levels.player._inventoryPollen.CountElement());
        Assert.True(NectarOver("FlowerN2"));
        Assert.True(Levels.bee.isKinematic);

        RunUntil(entered + 1.5f);
        Assert.Equal(0f, (GameManager.instance.cameraPlayer.transform.position - Object.FindObjectsOfType<Transform>().First(t => t.name == "HiveView").position).magnitude, 2);
        RunUntil(entered + 2.75f);
        Assert.InRange(Levels.sun.intensity, 0.4f, 0.7f);
        RunUntil(entered + 4f);
        Assert.Equal(0.1f, Levels.sun.intensity, 3);
        Assert.Equal(31, GameManager.instance.GetStockNectar());
    }

    static Text Text(string name) => Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name);

    [Fact]
    public void TheHiveHudFadesInWithTheDaysFiguresAndTheNextDayStarts()
    {
        EndTheDay();
        HUDHive hud = Levels.hiveHud;
        RunUntil(entered + 3.5f);
        Assert.True(hud.gameObject.activeSelf);
        Assert.Equal(0f, hud.numberDay.color.a);
        Assert.Equal(0f, hud.textAllNectar.color.a);
        Run("click NextDay");
        Assert.Equal("Cycle : 0", Text("CycleText").text);
        RunUntil(entered + 3.76f);
        Assert.InRange(hud.numberDay.color.a, 0.4f, 0.6f);
        RunUntil(entered + 4.02f);
        Assert.Equal(1f, hud.numberDay.color.a);
        Assert.Equal("Day :1", hud.numberDay.text);
        Assert.Equal("31", hud.textAllNectar.text);

        Run("click NextDay");
        float click = Time.time;
        Assert.Equal("Cycle : 1", Text("CycleText").text);
        Assert.Equal(0f, (Levels.bee.transform.position - new Vector3(0, 0.5f, 0)).magnitude, 3);
        Assert.Equal("0/1", Text("FlowerP1Text").text);
        Assert.Contains(Object.FindObjectsOfType<Pollen>(), p => p.transform.position.z == 7f);
        RunUntil(click + 1f);
        Assert.False(hud.gameObject.activeSelf);
        RunUntil(click + 2.5f);
        Assert.InRange(Levels.sun.intensity, 0.5f, 0.6f);
        RunUntil(click + 6.4f);
        Assert.Equal(1f, Levels.sun.intensity, 3);
        Assert.True(Levels.bee.isKinematic);
        RunUntil(click + 6.52f);
        Assert.False(Levels.bee.isKinematic);
        Assert.True((GameManager.instance.cameraPlayer.transform.position - Levels.bee.transform.TransformPoint(new Vector3(0, 1.5f, -5))).magnitude < 1f);

        // The second evening reads its own figures; only the nectar carried that day is stocked.
        Run("300 Vertical=1", "150 Trigger=1");
        RunUntil(Time.time + 4.1f);
        Assert.Equal("Day :2", hud.numberDay.text);
        Assert.Equal("32", hud.textAllNectar.text);
        Assert.Equal(1f, hud.numberDay.color.a);
    }

    [Fact]
    public void ARegionBloomsOnTheDayAfterAllItsAreasArePollinated()
    {
        Play(1, "400 Vertical=1", "150 Vertical=1", "30", "1 Bomb", "50", "1 Bomb", "50", "100 Vertical=1", "1 Bomb", "50");
        Assert.Equal("Wait one Day", Text("AreaBText").text);
        Assert.NotNull(Text("BareSoilText"));
        Run("150 Trigger=1", "200", "click NextDay", "1");
        Assert.Equal("Flowers bloom", Text("BloomText").text);
        Assert.Null(Text("BareSoilText"));
        Transform view = Object.FindObjectsOfType<Transform>().First(t => t.name == "RegionView");
        Assert.Equal(0f, (GameManager.instance.cameraPlayer.transform.position - view.position).magnitude, 3);
    }

    [Fact]
    public void TheShopSpendsTheStockOnBiggerLoadsUpToTheTopLevel()
    {
        EndTheDay();
        RunUntil(entered + 4.1f);
        HUDHive hud = Levels.hiveHud;
        Inventory pollen = Levels.player._inventoryPollen, nectar = Levels.player._inventoryNectar;
        GameManager.instance.RemoveStockNectar(29);
        Run("click BuyPollen");
        Assert.Equal(3, pollen.GetMaxNumberElement());
        Assert.Equal(2, GameManager.instance.GetStockNectar());
        GameManager.instance.AddStockNectar(29);

        Run("click BuyNectar", "click BuyNectar", "click BuyNectar");
        Assert.Equal(4, nectar.GetMaxNumberElement());
        Assert.Equal("19", hud.textAllNectar.text);
        Assert.Equal(" - 6", hud.textCostNectar.text);
        Assert.Equal(new[] { true, true, true, false }, hud.listImageLevelNectar.Select(i => i.gameObject.activeSelf));
        Run("click BuyNectar");
        Assert.Equal(19, GameManager.instance.GetStockNectar());

        Run("click BuyPollen", "click BuyPollen");
        Assert.Equal(5, pollen.GetMaxNumberElement());
        Assert.Equal("12", hud.textAllNectar.text);
        Assert.Equal(" - 5", hud.textCostPollen.text);
        Run("click BuyPollen", "click BuyPollen");
        Assert.Equal(6, pollen.GetMaxNumberElement());
        Assert.Equal("7", hud.textAllNectar.text);
        Assert.Equal(new[] { true, true, true, false }, hud.listImageLevelPollen.Select(i => i.gameObject.activeSelf));
    }

    [Fact]
    public void TheTimeOfDayTextFollowsTheLightOverTwoDays()
    {
        EndTheDay();
        for (int day = 1; day <= 2; day++)
        {
            RunUntil(Time.time + 4.1f);
            Assert.Equal("Night", Text("DayTimeText").text);
            Assert.Equal(0.1f, Levels.sun.intensity, 3);
            Run("click NextDay");
            RunUntil(Time.time + 5f);
            Assert.Equal("Day", Text("DayTimeText").text);
            Assert.Equal(1f, Levels.sun.intensity, 3);
            Run("100", "300 Vertical=1", "150 Trigger=1");
        }
    }
}
