using BepInEx;
using BepInEx.IL2CPP;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnhollowerRuntimeLib;

namespace ExplosiveWeapons
{
    [BepInPlugin(GUID, NAME, VERSION)]
    public class Plugin : BasePlugin
    {
        private Harmony m_Harmony = null;
        public const string GUID = "com.ixlevel.ExplosiveWeapons";
        public const string NAME = "ExplosiveWeapons";
        public const string VERSION = "1.0.0";

        public override void Load()
        {
            ClassInjector.RegisterTypeInIl2Cpp<ExplosionVFX>();
            ExplosionUtil.Initialize();
            m_Harmony = new Harmony(GUID);
            Patch_BulletWeapon.Inject(m_Harmony);
        }
    }

    internal class ExplosionUtil
    {
        public static String FilePath;
        public static String FileContent;
        public static List<BulletExplosionDatablock> Config = new List<BulletExplosionDatablock>();
        public static Dictionary<UInt32, BulletExplosionDatablock> Settings = new Dictionary<UInt32, BulletExplosionDatablock>();
        public static JsonSerializerOptions JsonSerializerOptions = new JsonSerializerOptions() { WriteIndented = true, AllowTrailingCommas = true };

        public static void Initialize()
        {
            ModLog.Verbose($"ExplosiveWeapons version {Plugin.VERSION} by Ixlevel | Setting up custom datablocks");

            FilePath = Path.Combine(MTFO.Managers.ConfigManager.CustomPath, "BulletExplosions.json");

            if (File.Exists(FilePath))
            {
                ModLog.Verbose("Reading the custom datablock");
                FileContent = File.ReadAllText(FilePath);
                Config = JsonSerializer.Deserialize<List<BulletExplosionDatablock>>(FileContent, JsonSerializerOptions);
            }
            else
            {
                ModLog.Verbose("First time setup | Writing the custom datablock");
                Config.Add(new BulletExplosionDatablock());
                FileContent = JsonSerializer.Serialize(Config, JsonSerializerOptions);
                File.WriteAllText(FilePath, FileContent);
            }

            if (Config == null)
            {
                ModLog.Verbose("Error reading custom datablock content!");
                return;
            }

            foreach (BulletExplosionDatablock datablock in Config)
            {
                Settings.Add(datablock.ArchetypeID, datablock);
            }
        }

        public static void Explode(UnityEngine.Vector3 position, uint archetype)
        {
            if (!Settings.TryGetValue(archetype, out var datablock))
            {
                return;
            }

            if (SNetwork.SNet.IsMaster)
            {
                DamageUtil.DoExplosionDamage(position, datablock.Radius, datablock.Damage, LayerManager.MASK_ENEMY_DAMAGABLE, LayerManager.MASK_EXPLOSION_BLOCKERS, true, datablock.RagdollForce);
            }

            var expObj = new UnityEngine.GameObject("explosionFX");
            expObj.transform.position = position;
            var expVFX = expObj.AddComponent<ExplosionVFX>();
            expVFX.Setup(datablock.VFX);
        }
    }

    internal static class ModLog
    {
        private static readonly BepInEx.Logging.ManualLogSource _logger;

        static ModLog()
        {
            _logger = new BepInEx.Logging.ManualLogSource(Plugin.NAME);
            BepInEx.Logging.Logger.Sources.Add(_logger);
        }

        private static String Format(object msg)
        {
            return msg.ToString();
        }

        public static void Info(object data)
        {
            _logger.LogMessage(Format(data));
        }

        public static void Verbose(object data)
        {
#if VERBOSE
            _logger.LogMessage(Format(data));
#endif
        }

        public static void Debug(object data)
        {
            _logger.LogDebug(Format(data));
        }

        public static void Error(object data)
        {
            _logger.LogError(Format(data));
        }
    }
}
