/*
 * Makes bullet hits explode. Inject registers BulletHit as a Harmony postfix on
 * BulletWeapon.BulletHit. The postfix passes the wielded weapon's archetype ID and the hit point
 * to ExplosionUtil.Explode, which ignores IDs that have no configured entry.
 */
using Gear;
using HarmonyLib;

namespace ExplosiveWeapons
{
    internal class Patch_BulletWeapon
    {
        public static void Inject(Harmony instance)
        {
            instance.Patch(typeof(BulletWeapon).GetMethod(nameof(BulletWeapon.BulletHit)), null, new HarmonyMethod(typeof(Patch_BulletWeapon), nameof(BulletHit)));
        }

        public static void BulletHit(Weapon.WeaponHitData weaponRayData)
        {
            if (weaponRayData == null)
            {
                return;
            }

            // Takes the archetype from the owner's currently held item. A null anywhere in the
            // chain, or an item that is not a bullet weapon, ends the hook.
            var weapon = weaponRayData.owner?.Inventory?.WieldedItem?.TryCast<BulletWeapon>();
            if (weapon == null)
            {
                return;
            }

            var ownerArchetype = weapon.ArchetypeData.persistentID;
            ExplosionUtil.Explode(weaponRayData.rayHit.point, ownerArchetype);
        }
    }
}
