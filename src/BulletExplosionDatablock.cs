/*
 * Holds one explosion entry as read from JSON. It pairs a weapon archetype ID with the blast's
 * radius, damage and ragdoll force, and with the color, size, intensity, lifetime and sound of its
 * flash.
 */
using System;

namespace ExplosiveWeapons
{
    internal class BulletExplosionDatablock
    {
        public UInt32 ArchetypeID { get; set; }
        public Single Radius { get; set; }
        public Single Damage { get; set; }
        public Single RagdollForce { get; set; }
        /// <summary>
        /// Starts as an empty config, so a newly constructed entry serializes with every VFX field
        /// at zero.
        /// </summary>
        public VFXConfig VFX { get; set; } = new VFXConfig();
    }

    internal class VFXConfig
    {
        public Single Red { get; set; }
        public Single Green { get; set; }
        public Single Blue { get; set; }
        public Single Alpha { get; set; }
        public Single Radius { get; set; }
        public Single Intensity { get; set; }
        public Single Lifetime { get; set; }
        public UInt32 AudioEventOnDetonate { get; set; }
    }
}
