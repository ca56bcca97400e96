/*
 * Checks helpers and world scripts at their edges. ColorHSV is reached through reflection, each
 * CustomRangePlugin step is called directly on a DOTween tweener, TreasureVisuals runs outside
 * free roam, and bl_RayHelper meets a hud not marked ShowDynamically. The plugin test needs only
 * the tween engine, so it starts from an empty engine; the visuals test plays the main scene.
 */
using System;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using DG.Tweening.Core.Enums;
using UnityEngine;
using Xunit;

public class WorldRuleTests
{
    /// <summary>
    /// ColorHSV is looked up by name in the game's assembly, so these tests need no compile-time
    /// reference to it.
    /// </summary>
    static readonly Type Hsv = typeof(PaintColorChanger).Assembly.GetType("ColorHSV");

    /// <summary>
    /// Builds a ColorHSV from the given constructor arguments (hue, saturation, value and an
    /// optional alpha, or a Color) and converts it back with ToColor.
    /// </summary>
    static Color ToColor(params object[] args) => (Color)Hsv.GetMethod("ToColor").Invoke(Activator.CreateInstance(Hsv, args), null);

    /// <summary>
    /// Builds from a Color and reads the private h, s and v fields in that order.
    /// </summary>
    static float[] FromColor(Color c)
    {
        object hsv = Activator.CreateInstance(Hsv, c);
        return new[] { "h", "s", "v" }.Select(f => (float)Hsv.GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(hsv)).ToArray();
    }

    // ColorHSV: a colour to hue in degrees, saturation and value (greys and black without hue, magenta wrapped to 300) and back.
    [Fact]
    public void ColorHSV_ConvertsBothWays()
    {
        // Blue gives 240, and magenta's hue of -60 is wrapped to 300.
        Assert.Equal(new[] { 240f, 1f, 1f }, FromColor(new Color(0, 0, 1)));
        Assert.Equal(new[] { 300f, 1f, 1f }, FromColor(new Color(1, 0, 1)));
        Assert.Equal(new[] { 30f, 1f, 1f }, FromColor(new Color(1, 0.5f, 0)));
        // For (0.4,0.8,0.4) the value is the max 0.8 and the saturation is (0.8 - 0.4) / 0.8 =
        // 0.5, with green's hue of 120.
        Assert.Equal(new[] { 120f, 0.5f, 0.8f }, FromColor(new Color(0.4f, 0.8f, 0.4f)));
        // Greys and black have no hue: h is -1 and s is 0.
        Assert.Equal(new[] { -1f, 0f, 0.4f }, FromColor(new Color(0.4f, 0.4f, 0.4f)));
        Assert.Equal(new[] { -1f, 0f, 0f }, FromColor(Color.black));
        // 150° at full s and v is green with half blue, an alpha of 0.5 is carried through, and
        // hue -1 with s 0 gives the grey of its value.
        Assert.Equal(new Color(0, 1, 0.5f), ToColor(150f, 1f, 1f));
        Assert.Equal(new Color(1, 0.5f, 1, 0.5f), ToColor(300f, 0.5f, 1f, 0.5f));
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), ToColor(-1f, 0f, 0.3f));
        // Arbitrary colours must survive the round trip within 1e-5 summed over r, g and b.
        foreach (var c in new[] { new Color(0.2f, 0.6f, 0.9f), new Color(0.9f, 0.1f, 0.3f), new Color(0.5f, 0.5f, 0.1f) })
        {
            Color back = ToColor(c);
            Assert.True(Math.Abs(back.r - c.r) + Math.Abs(back.g - c.g) + Math.Abs(back.b - c.b) < 1e-5f, back.ToString());
        }
    }

    // CustomRangePlugin: From swaps start and end (adding the current value when relative), change is end less start,
    // a relative end is start plus the given end, the speed is the duration, and each step adds change times the eased time.
    [Fact]
    public void CustomRangePlugin_FromRelativeChangeAndEvaluate()
    {
        // Only the tween engine is needed, so the scene stays empty.
        Play.Empty();
        var plugin = new CustomRangePlugin();
        var range = new CustomRange(0, 10);
        // A real tweener from (0,10) to (20,100) over 4 s gives the plugin calls a getter, a
        // setter and values to work on.
        var t = DOTween.To(plugin, () => range, x => range = x, new CustomRange(20, 100), 4);
        float[] Of(params CustomRange[] rs) => rs.SelectMany(r => new[] { r.min, r.max }).ToArray();
        // A plain From swaps the ends: the start takes (20,100), the end takes the current (0,10),
        // and the setter moves range to the start.
        plugin.SetFrom(t, false);
        Assert.Equal(new[] { 20f, 100f, 0f, 10f, 20f, 100f }, Of(t.startValue, t.endValue, range));
        range = new CustomRange(0, 10);
        t.endValue = new CustomRange(20, 100);
        // A relative From first adds the current (0,10) to the end, which gives (20,110) as start
        // and current.
        plugin.SetFrom(t, true);
        Assert.Equal(new[] { 20f, 110f, 0f, 10f, 20f, 110f }, Of(t.startValue, t.endValue, range));
        t.startValue = new CustomRange(0, 10);
        t.endValue = new CustomRange(20, 100);
        // The change is the end less the start: (20 - 0, 100 - 10) = (20, 90).
        plugin.SetChangeValue(t);
        Assert.Equal(new[] { 20f, 90f }, Of(t.changeValue));
        t.changeValue = new CustomRange(20, 100);
        // A relative end is the start plus the given end: (0 + 20, 10 + 100) = (20, 110).
        plugin.SetRelativeEndValue(t);
        Assert.Equal(new[] { 20f, 110f }, Of(t.endValue));
        Assert.Equal(3f, plugin.GetSpeedBasedDuration(default, 3, t.changeValue));
        Assert.Equal(new[] { 5f, 15f }, Of(plugin.ConvertToStartValue(t, new CustomRange(5, 15))));
        t.SetEase(Ease.InQuad);
        // At 2 of 4 s with InQuad the eased time is 0.5² = 0.25, so range = (0,10) + (20,90) ×
        // 0.25 = (5, 32.5), and startValue is left as it was.
        plugin.EvaluateAndApply(default, t, false, t.getter, t.setter, 2, t.startValue, new CustomRange(20, 90), 4, false, UpdateNotice.None);
        Assert.Equal(new[] { 5f, 32.5f, 0f, 10f }, Of(range, t.startValue));
        var moved = new CustomRange(0, 10);
        // Run through the engine, a relative tween ends at the start plus the end, (20,110).
        DOTween.To(plugin, () => moved, x => moved = x, new CustomRange(20, 100), 1).SetRelative();
        Play.Wait(1.1f);
        Assert.Equal(new[] { 20f, 110f }, Of(moved));
    }

    // TreasureVisuals change only in free roam; bl_RayHelper shows only huds marked ShowDynamically and hides the last one on another hit.
    [Fact]
    public void Visuals_OnlyInFreeRoam_HudsOnlyWhenDynamic()
    {
        var gm = Play.Start();
        // Cash is given before the garage buttons start a test drive.
        PlayerPrefsManager.ChangeCash(1000);
        Play.Press("BeginStateButton", 1);
        Play.Press("GarageStateButton", 1);
        Play.Press("GarageStateButton", 2);
        Assert.Equal(GameManager.GameState.TestDriveState, gm.CurrentState);
        var treasure = new GameObject("Treasure");
        treasure.transform.position = new Vector3(0, 0, -100);
        treasure.AddComponent<BoxCollider>().isTrigger = true;
        var visuals = treasure.AddComponent<TreasureVisuals>();
        visuals.VisualsGameObject = new GameObject("Glow");
        // In TestDriveState, entering the trigger leaves the glow off, and leaving it does not
        // hide a glow switched on by hand.
        Play.Wait(0.1f);
        Play.Car.transform.position = treasure.transform.position;
        Play.Wait(0.1f);
        Assert.False(visuals.VisualsGameObject.activeSelf);
        visuals.VisualsGameObject.SetActive(true);
        Play.Car.transform.position = new Vector3(0, 0, -150);
        Play.Wait(0.1f);
        Assert.True(visuals.VisualsGameObject.activeSelf);

        // The ray first meets Seen, which is shown. Once Seen is moved away it meets Label, which
        // is not dynamic: Label stays hidden, and the last shown hud is hidden on that other hit.
        new GameObject("Ray").AddComponent<bl_RayHelper>().transform.position = new Vector3(0, 50, 0);
        var seen = new GameObject("Seen").AddComponent<bl_Hud>();
        seen.transform.position = new Vector3(0, 50, 10);
        seen.gameObject.AddComponent<BoxCollider>();
        var label = new GameObject("Label").AddComponent<bl_Hud>();
        label.transform.position = new Vector3(0, 50, 20);
        label.gameObject.AddComponent<BoxCollider>();
        label.HudInfo.ShowDynamically = false;
        Play.Wait(0.1f);
        Assert.True(seen.shown);
        seen.transform.position = new Vector3(100, 50, 10);
        Play.Wait(0.1f);
        Assert.False(label.shown || seen.shown);
    }
}
