/*
 * Checks small pieces one by one in loaded scenes: the timing of an explosion's light and decal,
 * the HP bar refilling on deactivation, track tiling, water scrolling, the TimeSaved console
 * message, the garage gun's baked mesh and a type check on a component.
 */
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Small parts (X2): effects, tracks, water, the HP bar reset, the baked gun and a type check.</summary>
public class SmallPartsTests : GameTest
{
    [Fact]
    public void X2_explosion_flashes_its_decal_goes_and_a_hidden_HP_bar_refills()
    {
        Load("TimeLevel0");
        GameObject fx = FastPoolManager.GetPool(104).FastInstantiate();
        GameObject decal = fx.GetComponentInChildren<DecalDestroyer>().gameObject;
        // With 0.1 s run the light is near full; by 1.2 s it has nearly faded out.
        Engine.Run(0.1f);
        Assert.InRange(fx.GetComponent<Light>().intensity, 0.8f, 1.2f);
        Engine.Run(1.1f);
        Assert.InRange(fx.GetComponent<Light>().intensity, 0f, 0.15f);
        // The decal still exists at 4.7 s and is gone by 5.2 s, which bounds its lifetime between
        // those two times.
        Engine.Run(3.5f);
        Assert.True(decal != null);
        Engine.Run(0.5f);
        Assert.True(decal == null);
        GameObject bar = FastPoolManager.GetPool(500).FastInstantiate();
        bar.GetComponent<Image>().fillAmount = 0.3f;
        bar.SetActive(false);
        // Only SetActive(false) ran after the fill was set to 0.3, so deactivating alone brings it
        // back to 1.
        Assert.Equal(1f, bar.GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void X2_Track_Controller_tiles_the_track_by_the_path_length()
    {
        Load("TimeLevel0", 0.5f);
        Transform tank = Object.FindObjectOfType<Track_Controller>().transform.parent;
        tank.position += Vector3.right * 2;
        Engine.Run(1f);
        tank.position += Vector3.right * 3;
        Engine.Run(1f);
        // The tank moved 2 and then 3 units, so the texture's x scale must match the 5-unit path,
        // to three decimals.
        Assert.Equal(5f, tank.GetComponentInChildren<LineRenderer>().material.mainTextureScale.x, 3);
    }

    [Fact]
    public void X2_Water_Controller_moves_the_texture_and_Time_Controller_saves()
    {
        Load("Level", 2f);
        // Two seconds into the Level scene, the water texture's x offset sits within 0.005 of 0.1.
        Assert.InRange(Object.FindObjectOfType<Water_Controller>().GetComponent<Renderer>().material.mainTextureOffset.x, 0.095f, 0.105f);
        StringWriter log = new StringWriter();
        TextWriter stdout = System.Console.Out;
        // Console output goes to log only for the SaveTime call and is then restored, so the
        // TimeSaved message can be searched for.
        System.Console.SetOut(log);
        Run("call Time_Controller.SaveTime");
        System.Console.SetOut(stdout);
        Assert.Contains("TimeSaved", log.ToString());
    }

    [Fact]
    public void X2_BakeToOnce_skins_hides_and_clears_the_garage_gun()
    {
        Garage();
        GameObject mesh = Hungar_Camera.init.currentGun.GetComponentInChildren<MB3_MeshBaker>().meshCombiner.resultSceneObject;
        // Choosing skin 2 retextures the baked mesh, ShowTank 0 hides it, and ClearMesh destroys
        // it.
        Run("call Hungar_Camera.SelectSkin 2");
        Assert.Equal("Skin0_2", mesh.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Run("call Hungar_Camera.ShowTank 0");
        Assert.False(mesh.activeSelf);
        Run("call BakeToOnce.ClearMesh");
        Assert.True(mesh == null);
    }

    [Fact]
    public void X2_IsSameOrSubclassOf_checks_the_components_type()
    {
        Button button = new GameObject("B").AddComponent<Button>();
        // Button derives from Selectable but not from Text, which gives one true case and one
        // false case.
        Assert.True(button.IsSameOrSubclassOf<Selectable>());
        Assert.False(button.IsSameOrSubclassOf<Text>());
    }
}
