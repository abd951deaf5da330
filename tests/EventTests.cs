using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests : GameTest
{
    [Fact]
    public void ActionsRunInOrderWithTheLauncherAndValues()
    {
        List<string> ran = new List<string>();
        object launcher = new object();
        Dictionary<string, object> values = new Dictionary<string, object> { { "Position", 3 } };
        foreach (OrderAction order in new[] { OrderAction.END, OrderAction.EXECUTE, OrderAction.AWAKE, OrderAction.AFTER_EXECUTE, OrderAction.START })
        {
            MyEvent.AddAction(new MyAction(EnumEvent.POLLINATION, order, string.Empty, (ma, o, d) =>
            {
                Assert.Same(launcher, o);
                Assert.Same(values, d);
                ran.Add(ma.GetOrderAction().ToString());
            }));
        }
        MyEvent.AddAction(new MyAction(EnumEvent.NEW_CYCLE, OrderAction.EXECUTE, string.Empty, (ma, o, d) => ran.Add("other event")));

        MyEvent.LaunchEvent(EnumEvent.POLLINATION, launcher, values);
        MyEvent.LaunchEvent(EnumEvent.FINISH_DAY, launcher, null);

        Assert.Equal(new[] { "AWAKE", "START", "EXECUTE", "AFTER_EXECUTE", "END" }, ran);
    }

    // After the level is loaded again, the old scene's components are destroyed and no longer answer: the next day starts.
    [Fact]
    public void ActionsOfDestroyedComponentsNoLongerRun()
    {
        Play(1, "1");
        Application.LoadLevel(1);
        Run("1");
        GameManager.instance.FinishDay();
        string screen = Run("150", "click NextDay", "1");
        Assert.Contains("CycleText: Cycle : 1", screen);
    }
}
