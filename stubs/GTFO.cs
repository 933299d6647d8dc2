// Stand-in for GTFO (Gear, Weapon, the player, SNetwork, DamageUtil, LayerManager, CellSoundPlayer, FX_EffectSystem):
// only what src/ calls, keeping what the plug-in asked for.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnhollowerRuntimeLib;
using UnityEngine;

namespace Gear
{
    public class BulletWeapon : ItemEquippable
    {
        public ArchetypeDataBlock ArchetypeData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BulletHit(Weapon.WeaponHitData weaponRayData) { }
    }
}

namespace SNetwork
{
    public static class SNet
    {
        public static bool IsMaster = true;
    }
}

namespace FX_EffectSystem
{
    public class FX_PointLight
    {
        public float m_intensity;
        public Vector3 m_position;
        public Color Color;
        public float Range;
        public void SetColor(Color color) => Color = color;
        public void SetRange(float range) => Range = range;
        public void UpdateData() { }
        public void UpdateTransform() { }
    }

    public static class FX_Manager
    {
        private static readonly FX_PointLight[] Lights = Enumerable.Range(0, 4).Select(_ => new FX_PointLight()).ToArray();
        public static readonly List<FX_PointLight> InUse = new List<FX_PointLight>();

        public static bool TryAllocateFXLight(ref FX_PointLight light, bool important)
        {
            light = Lights.FirstOrDefault(free => !InUse.Contains(free));
            if (light != null)
            {
                InUse.Add(light);
            }
            return light != null;
        }

        public static void DeallocateFXLight(FX_PointLight light) => InUse.Remove(light);
    }
}

public class ArchetypeDataBlock
{
    public uint persistentID;
}

public class ItemEquippable : Il2CppObjectBase { }

public class PlayerInventory
{
    public ItemEquippable WieldedItem;
}

public class PlayerAgent
{
    public PlayerInventory Inventory;
}

public class Weapon
{
    public class WeaponHitData
    {
        public PlayerAgent owner;
        public RaycastHit rayHit;
    }
}

public static class DamageUtil
{
    public static readonly List<(Vector3, float, float, int, int, bool, float)> Calls = new();

    /// <summary>
    /// This only records each call for the host and tests to read, whereas the game's method
    /// applies the damage.
    /// </summary>
    public static void DoExplosionDamage(Vector3 position, float radius, float damage, int enemyMask, int blockerMask, bool addForce, float forceMultiplier)
        => Calls.Add((position, radius, damage, enemyMask, blockerMask, addForce, forceMultiplier));
}

public static class LayerManager
{
    public static int MASK_ENEMY_DAMAGABLE = 1 << 10, MASK_EXPLOSION_BLOCKERS = 1 << 11;
}

public class CellSoundPlayer
{
    public static readonly List<(uint eventID, Vector3 position)> Posted = new();
    /// <summary>
    /// This only records the event, whereas the game's player sends it to the sound engine.
    /// </summary>
    public void Post(uint eventID, Vector3 position) => Posted.Add((eventID, position));
}
