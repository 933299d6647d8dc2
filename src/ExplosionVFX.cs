/*
 * Shows an explosion's flash. Setup takes a light from the effect manager, places it at the
 * object's position with the configured color, range and intensity, and posts the detonation
 * sound. Update then fades the light each frame and, after the lifetime, returns the light and
 * destroys the object. If no light can be allocated, the object destroys itself at once. Setup
 * must run right after the component is added, because Update reads the config it stores.
 */
using System;
using FX_EffectSystem;
using UnityEngine;

namespace ExplosiveWeapons
{
    internal class ExplosionVFX : MonoBehaviour
    {
        /// <summary>
        /// The pointer constructor lets the IL2CPP class injector wrap native instances of this
        /// type.
        /// </summary>
        public ExplosionVFX(IntPtr value) : base(value) { }

        public FX_PointLight m_light;
        public VFXConfig m_vfx;
        public Color m_color;
        public Single m_lifespan;
        public Single m_intensity;
        public Single m_radius;

        private void Awake()
        {
        }

        public void Setup(VFXConfig vfx)
        {
            if (!FX_Manager.TryAllocateFXLight(ref m_light, false))
            {
                Destroy(gameObject);
                return;
            }

            m_vfx = vfx;
            m_color = new Color(vfx.Red, vfx.Green, vfx.Blue, vfx.Alpha);
            // Stores the absolute end time rather than the duration.
            m_lifespan = Time.time + vfx.Lifetime;
            m_intensity = vfx.Intensity;
            m_radius = vfx.Radius;

            m_light.SetColor(m_color);
            m_light.m_intensity = m_intensity;
            m_light.SetRange(m_radius);
            m_light.m_position = transform.position;
            m_light.UpdateData();
            m_light.UpdateTransform();

            var audio = new CellSoundPlayer();
            audio.Post(vfx.AudioEventOnDetonate, transform.position);
        }

        private void Update()
        {
            if (Time.time > m_lifespan)
            {
                FX_Manager.DeallocateFXLight(m_light);
                Destroy(gameObject);
                return;
            }

            // Fades linearly from full to zero. With Lifetime 2, half a second after Setup, fade
            // is (2 − 0.5) / 2 = 0.75.
            var fade = (m_lifespan - Time.time) / m_vfx.Lifetime;

            m_intensity = m_vfx.Intensity * fade;
            m_light.m_intensity = m_intensity;
            m_light.UpdateData();
        }
    }
}
