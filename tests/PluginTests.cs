/*
 * Runs the explosion plug-in against the stubs. The plug-in is loaded once for the whole class.
 * The constructor then gives each test a clean start: it lets leftover effects expire, clears the
 * recorded damage calls and sounds, and reads the rundown folder again. State lives in static
 * lists that all the tests share, so each test relies on that reset.
 */
using System.IO;
using System.Linq;
using ExplosiveWeapons;
using FX_EffectSystem;
using MTFO.Managers;
using UnityEngine;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// Two archetypes. Archetype 8 sets only Damage. The trailing comma in the array still loads,
    /// as the test reading keys 7 and 8 confirms.
    /// </summary>
    static readonly string Rundown = Folder(@"[{""ArchetypeID"":7,""Radius"":3,""Damage"":50,""RagdollForce"":2,""VFX"":
        {""Red"":1,""Green"":0.5,""Alpha"":1,""Radius"":6,""Intensity"":4,""Lifetime"":1,""AudioEventOnDetonate"":99}},{""ArchetypeID"":8,""Damage"":9},]");
    static readonly Vector3 Point = new Vector3(1, 2, 3);

    static PluginTests()
    {
        ConfigManager.CustomPath = Rundown;
        new Plugin().Load();
    }

    public PluginTests()
    {
        // Advancing 100 s lets any effect left by an earlier test outlive its 1 s lifetime, so it
        // frees its light and GameObject first.
        Time.RunFrame(100);
        DamageUtil.Calls.Clear();
        CellSoundPlayer.Posted.Clear();
        SNetwork.SNet.IsMaster = true;
        Read(Rundown);
    }

    static string Folder(string json)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "BulletExplosions.json"), json);
        return folder;
    }

    static void Read(string folder)
    {
        ExplosionUtil.Config = new();
        ExplosionUtil.Settings.Clear();
        ConfigManager.CustomPath = folder;
        ExplosionUtil.Initialize();
    }

    static void Hit(ItemEquippable item)
    {
        var hit = new Weapon.WeaponHitData { owner = new PlayerAgent { Inventory = new PlayerInventory { WieldedItem = item } } };
        hit.rayHit.point = Point;
        Gear.BulletWeapon.BulletHit(hit);
    }

    static void Hit(uint archetype) => Hit(new Gear.BulletWeapon { ArchetypeData = new ArchetypeDataBlock { persistentID = archetype } });

    [Fact]
    public void FirstRunWritesOneDefaultDatablockThatReadsBack()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        Read(folder);
        // The second read finds the file the first one wrote, so the single key 0 comes from
        // reading that default back.
        Read(folder);
        Assert.Contains("\n  {", File.ReadAllText(Path.Combine(folder, "BulletExplosions.json")));
        Assert.Equal(0u, ExplosionUtil.Settings.Keys.Single());
    }

    [Fact]
    public void EachArchetypeGetsItsOwnSetting()
    {
        Assert.Equal(new uint[] { 7, 8 }, ExplosionUtil.Settings.Keys);
        Assert.Equal(9f, ExplosionUtil.Settings[8].Damage);
    }

    [Fact]
    public void LoadedPluginExplodesAHitAtThePoint()
    {
        Hit(7);
        Assert.Equal((Point, 3f, 50f, LayerManager.MASK_ENEMY_DAMAGABLE, LayerManager.MASK_EXPLOSION_BLOCKERS, true, 2f), DamageUtil.Calls.Single());
        Assert.IsType<ExplosionVFX>(Assert.Single(MonoBehaviour.Live));
    }

    [Fact]
    public void LightAndSoundFadeOverLifetime()
    {
        Hit(7);
        var light = FX_Manager.InUse.Single();
        // The JSON gives no Blue, so blue comes out as 0.
        Assert.Equal((new Color(1, 0.5f, 0, 1), 4f, 6f, Point), (light.Color, light.m_intensity, light.Range, light.m_position));
        Assert.Equal((99u, Point), CellSoundPlayer.Posted.Single());
        Time.RunFrame(0.75f);
        // After 0.75 of the 1 s lifetime, intensity has gone from 4 to 1, which is what a linear
        // fade gives.
        Assert.Equal(1f, light.m_intensity, 0.01f);
        // The total of 1.25 s passes the lifetime, so the light is freed and the object destroyed.
        Time.RunFrame(0.5f);
        Assert.Empty(FX_Manager.InUse);
        Assert.Empty(GameObject.Scene);
    }

    [Fact]
    public void NothingHappensWithoutAnExplosiveBulletWeapon()
    {
        Hit(5);
        Hit(new ItemEquippable());
        Gear.BulletWeapon.BulletHit(null);
        Assert.Empty(DamageUtil.Calls);
        Assert.Empty(MonoBehaviour.Live);
    }

    [Fact]
    public void ClientShowsTheLightButDealsNoDamage()
    {
        SNetwork.SNet.IsMaster = false;
        Hit(7);
        Assert.Empty(DamageUtil.Calls);
        Assert.Single(FX_Manager.InUse);
    }

    [Fact]
    public void EffectRemovesItselfWithNoLightFree()
    {
        FX_PointLight light = null;
        // This takes all four lights in the stub's pool, so the hit finds none free.
        while (FX_Manager.TryAllocateFXLight(ref light, false)) { }
        Hit(7);
        // The pool is freed before the asserts, so later tests still get lights even if an assert
        // here fails.
        FX_Manager.InUse.Clear();
        Assert.Empty(GameObject.Scene);
        Assert.Empty(CellSoundPlayer.Posted);
    }

    [Fact]
    public void NullFileLeavesNoSettings()
    {
        Read(Folder("null"));
        Assert.Empty(ExplosionUtil.Settings);
    }
}
