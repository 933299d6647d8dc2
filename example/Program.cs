// The host's part: BepInEx loads the plug-in; GTFO lands a bullet of each archetype ID and runs frames.
using System;
using System.Linq;
using FX_EffectSystem;
using UnityEngine;

// The first argument is the config folder, set before Load. Every later argument is parsed as an
// archetype ID, and uint.Parse throws on anything else.
MTFO.Managers.ConfigManager.CustomPath = args[0];
new ExplosiveWeapons.Plugin().Load();

for (int i = 1; i < args.Length; i++)
{
    // Each hit wields a fresh BulletWeapon with that ID and lands at x = 10·i, so the printed
    // points tell the hits apart.
    var weapon = new Gear.BulletWeapon { ArchetypeData = new ArchetypeDataBlock { persistentID = uint.Parse(args[i]) } };
    var hit = new Weapon.WeaponHitData { owner = new PlayerAgent { Inventory = new PlayerInventory { WieldedItem = weapon } } };
    hit.rayHit.point = new Vector3(10 * i, 0, 5);
    // Counts taken before the hit let the output show only the damage call and sounds this hit
    // added.
    int damages = DamageUtil.Calls.Count, sounds = CellSoundPlayer.Posted.Count;
    Gear.BulletWeapon.BulletHit(hit);
    Console.WriteLine($"Archetype {args[i]} hits {hit.rayHit.point}: " + (DamageUtil.Calls.Count > damages ? $"explosion damage {DamageUtil.Calls[^1]}" : "no explosion damage"));
    foreach (var sound in CellSoundPlayer.Posted.Skip(sounds))
    {
        Console.WriteLine($"  sound event {sound.eventID} at {sound.position}");
    }
}

// Runs 0.1 s frames until every light is freed, capped at 600 frames, or 60 s of game time.
for (int frame = 0; frame < 600 && FX_Manager.InUse.Count > 0; frame++)
{
    Time.RunFrame(0.1f);
    Console.WriteLine($"t={Time.time:F1}s " + (FX_Manager.InUse.Count == 0 ? "no light in use" : string.Join(" | ", FX_Manager.InUse.Select(light =>
        $"light at {light.m_position}: intensity {light.m_intensity:F2}, colour {light.Color}, range {light.Range:F2}"))));
}
