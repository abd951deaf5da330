using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 6 to 10: the end of the day in the hive, its HUD and shop, the next day and the time of day.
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
}
