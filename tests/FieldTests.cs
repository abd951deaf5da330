using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Through the pad: walk, fly, gather and pollinate.
public class FieldTests : GameTest
{
    static Vector3 Bee => Levels.bee.transform.position;

    static PickUp PickUpOver(string flower) =>
        Object.FindObjectsOfType<PickUp>().FirstOrDefault(p => (p.transform.position - Object.FindObjectsOfType<SpawnerPickUp>().First(s => s.name == flower).transform.position).magnitude < 0.01f);

    static string Text(string name) => Object.FindObjectsOfType<Text>().First(t => t.name == name).text;

    [Fact]
    public void WalkMovesAndTurnsTheBeeSeenFromTheCamera()
    {
        Play(1, "100 Vertical=1");
        Assert.True(Bee.z > 3f && Mathf.Abs(Bee.x) < 0.1f);
        Assert.True(Levels.mainCamera.transform.position.z < Bee.z - 3f);

        Run("25 Horizontal=1");
        Assert.True(Levels.bee.transform.forward.x > 0.5f);
        Run("50 Vertical=1", "50");
        Assert.True(Vector3.Dot(Bee - Levels.mainCamera.transform.position, Levels.bee.transform.forward) > 3f);
    }

    [Fact]
    public void TriggerLiftsTheBeeIntoFlyAndDivingLandsItInWalk()
    {
        Play(1, "50 Horizontal=1", "200 Trigger=1");
        Assert.False(Levels.beeAnimator.GetBool("OnGround"));
        Assert.True(Bee.y > 3f);
        Assert.True(Levels.bee.GetComponent<AudioSource>().isPlaying);
        Assert.True(Levels.beeAnimator.GetFloat("Speed") > 0.5f);

        Run("100 Vertical=1 Trigger=1");
        Assert.True(Levels.beeAnimator.GetBool("OnGround"));
        Assert.True(Bee.y < 3f);
        Assert.False(Levels.bee.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GatheringFillsTheInventoriesUpToTheirCapacity()
    {
        Play(1, "300 Vertical=1");
        Assert.Equal(2, Levels.player._inventoryPollen.CountElement());
        Assert.Equal(1, Levels.player._inventoryNectar.CountElement());

        Run("300 Vertical=1");
        Assert.Equal(3, Levels.player._inventoryPollen.CountElement());
        Assert.Equal(1, Levels.player._inventoryNectar.CountElement());
        Assert.NotNull(PickUpOver("FlowerN2"));
        Assert.NotNull(PickUpOver("FlowerP4"));
        Assert.Null(PickUpOver("FlowerP1"));
        Assert.Equal("0/1", Text("FlowerP1Text"));
    }

    [Fact]
    public void PollenDroppedInAnAreaCountsAndOnBareGroundStays()
    {
        int destructs = 0;
        Play(1, "400 Vertical=1");
        MyEvent.AddAction(new MyAction(EnumEvent.DESTRUCT_POLLEN, OrderAction.EXECUTE, string.Empty, (ma, o, d) => destructs++));
        Run("1 Bomb", "50");
        Assert.Equal(2, Levels.player._inventoryPollen.CountElement());
        Assert.Equal(1, destructs);
        Assert.Single(Object.FindObjectsOfType<Pollen>(), p => p.transform.parent == null && p.transform.position.y < 0.5f);

        string screen = Run("150 Vertical=1", "30", "1 Bomb", "50");
        Assert.Equal("1 / 2", Text("AreaAText"));
        Assert.Contains("new: PollinationParticle(Clone)", screen);
        Assert.Single(Object.FindObjectsOfType<Pollen>(), p => p.transform.parent == null && p.transform.position.y < 0.5f);

        Run("1 Bomb", "50", "1 Bomb", "50");
        Assert.Equal("Wait one Day", Text("AreaAText"));
        Assert.Equal(0, Levels.player._inventoryPollen.CountElement());
        Assert.Equal(2, Object.FindObjectsOfType<Pollen>().Count(p => p.transform.parent == null && p.transform.position.y < 0.5f));
        Run("1 Bomb", "50");
        Assert.Equal(2, Object.FindObjectsOfType<Pollen>().Count(p => p.transform.parent == null && p.transform.position.y < 0.5f));
    }
}
