using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Through the pad and the menus: tutorial, speed effects, sky, facing, editor menus.
public class ScreenTests : GameTest
{
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

    [Fact]
    public void TutorialPagesStopTimeUntilClosed()
    {
        string screen = Play(1, "10", "1 Pause");
        Assert.Contains("[TutoPage Page1] a=1.00", screen);
        float time = Time.time;
        Assert.Contains("[TutoPage Page2]", Run("1 Next", "50"));
        Assert.Equal(time, Time.time);
        Assert.Contains("[TutoPage Page3]", Run("1 Next"));
        Assert.DoesNotContain("TutoPage", Run("1 Next"));
        Assert.Equal(1f, Time.timeScale);

        Assert.Contains("[TutoPage Page1]", Run("1 Pause"));
        Assert.DoesNotContain("TutoPage", Run("1 Cancel"));
        Assert.True(Run("10").Contains("TutoPage") == false && Time.time > time);
        Run("1 Pause");
        Assert.DoesNotContain("TutoPage", Run("1 Pause"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SpeedWidensTheViewShakesAndVignettes()
    {
        Play(1, "10");
        Camera camera = Levels.mainCamera;
        Assert.Equal(50f, camera.fieldOfView, 1);
        Assert.Equal(0f, camera.transform.localPosition.magnitude, 3);

        Run("30 Horizontal=1", "150 Trigger=1");
        Assert.Equal(65f, camera.fieldOfView, 1);
        Assert.Equal(0.2f, camera.GetComponent<VignetteAndChromaticAberration>().intensity, 2);
        Assert.Equal(0.7f, camera.GetComponent<VignetteAndChromaticAberration>().blur, 2);
        Assert.True(camera.transform.localPosition.magnitude > 0.01f);
    }

    [Fact]
    public void ApplySetsTheSkyMaterial()
    {
        Play(1, "menu Sky Apply");
        Assert.Equal(0.37f, Levels.sky.GetColor("_SkyColor1").r);
        Assert.Equal(1f, Levels.sky.GetColor("_SunColor").a);
        Assert.Equal(550f, Levels.sky.GetFloat("_SunAlpha"));
        Assert.Equal(3f, Levels.sky.GetFloat("_SkyExponent2"));
    }

    [Fact]
    public void ObjectsFaceTheCameraSpinAndFollow()
    {
        Play(1, "50 Vertical=1");
        Transform sign = Find<Transform>("Signpost"), camera = Levels.mainCamera.transform;
        Assert.True(Vector3.Dot(sign.forward, (camera.position - sign.position).normalized) > 0.99f);
        Transform canvas = Find<LookAtCamera>("Canvas").transform;
        Assert.True(Vector3.Dot(canvas.forward, (camera.position - canvas.position).normalized) < -0.99f);
        Assert.Equal(90f, Find<Transform>("HiveSign").eulerAngles.y, 0);
        Assert.Equal(Levels.bee.transform.position.z, Find<Transform>("BeeShadow").position.z, 3);

        // In edit mode LookAt turns only when asked to, here to a target with an offset.
        Application.isPlaying = false;
        LookAt look = sign.GetComponent<LookAt>();
        look._type = LookAt.LookAtType.Target;
        look._target = Find<Transform>("Hive").gameObject;
        look.offset = new Vector3(0, 90, 0);
        Quaternion before = sign.rotation;
        Run("menu Signpost Look At Now");
        Assert.Equal(before.eulerAngles.y, sign.eulerAngles.y);
        look._executeInEditMode = true;
        Run("menu Signpost Look At Now");
        Assert.True(Vector3.Dot(sign.right, (look._target.transform.position - sign.position).normalized) < -0.99f);
    }

    [Fact]
    public void EditorMenusBuildAHudSetTheLightAndMoveTheCamera()
    {
        string screen = Play(1, "10", "menu FlowerP1 Add HUD");
        Assert.Contains("new: Canvas, Text", screen);
        Assert.Contains("Text: No text", screen);
        Assert.Equal(RenderMode.WorldSpace, Find<SpawnerPickUp>("FlowerP1").GetComponentInChildren<Canvas>().renderMode);

        Run("menu Sun GoToNight");
        Assert.Equal(0.1f, Levels.sun.intensity, 3);
        Run("menu Sun GoToEvening");
        Assert.Equal(0.5f, Levels.sun.intensity, 3);
        Run("menu Sun GoToDay");
        Assert.Equal(1f, Levels.sun.intensity, 3);
        Run("menu Sun SetInitialDaytime Night", "10");
        Assert.Equal(0.1f, Levels.sun.intensity, 3);

        Transform rig = Find<Transform>("CameraRig"), bee = Levels.bee.transform;
        Run("menu CameraRig A", "100");
        Assert.Equal(0f, (rig.position - bee.position).magnitude, 2);
        Run("menu CameraRig B", "100");
        Assert.Equal(0f, (rig.position - bee.TransformPoint(rig.GetComponent<CameraController>()._localPosition)).magnitude, 2);
        Run("menu CameraRig C", "50 Vertical=1");
        Assert.True(Vector3.Dot(bee.position - rig.position, bee.forward) > 3f);
    }
}
