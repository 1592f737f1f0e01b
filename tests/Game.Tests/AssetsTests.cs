/*
 * Reads the game's config and design-table assets from disk through its own managers and row
 * parsers, then checks the values they yield. Each fact resets the engine host in the constructor.
 * Asynchronous loads are driven to completion by stepping simulated frames in RunUntil, and one
 * fact swaps Application.dataPath to a temporary copy of the config folder to exercise the error
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Game.Conf;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Form.Row;
using Game.Form.Table;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Configs and design tables read from the asset files under Game/Assets, through the
    // game's ConfigManager and DesignTableManager and the tables' own row parsing.
    [Collection("Engine")]
    public class AssetsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so each test starts from a freshly reset
        /// host with these runtime flags.
        /// </summary>
        public AssetsTests()
        {
            Host.Reset();
            GameRuntime.Mode = GameRuntimeMode.Editor;
            GameRuntime.LoadFromAbd = false;
        }

        private static void RunUntil(Func<bool> done)
        {
            // At most 300 steps of 1/30 s, which is about ten simulated seconds, before the
            // assertion reports a timeout.
            for (int i = 0; i < 300 && !done(); ++i)
            {
                Host.Step(1f / 30f);
            }
            Assert.True(done(), "timed out");
        }

        [Fact]
        public void ConfigsLoadAndPointAtTheLocalServer()
        {
            ConfigManager mgr = ConfigManager.Instance;
            mgr.LoadAllConfigs();
            RunUntil(() => !mgr.IsLoading);

            Assert.Null(mgr.Error);
            ConfigSetup setup = mgr.GetConfig<ConfigSetup>();
            Assert.True(setup.Askable);
            Assert.StartsWith("http://127.0.0.1:18080/", setup.AskUris[0]);
            Assert.Equal("1.11.1", mgr.GetConfig<ConfigGeneral>().bundleVersion);

            ConfigWebApis apis = mgr.GetConfig<ConfigWebApis>();
            Assert.Equal("http://127.0.0.1:18080/", setup.Default.WebUrl);
            Assert.Equal("local", apis.GetApiChecksumKey(ConfigWebApis.WebModule.Game, ConfigWebApis.WebApiID.GameGetServerList));
        }

        [Fact]
        public void ABrokenConfigFileIsReportedAsTheError()
        {
            string oldDataPath = Application.dataPath;
            // A unique folder name keeps runs from colliding with each other or with leftovers
            // from an earlier run.
            string tmp = Path.Combine(Path.GetTempPath(), "assets-tests-" + Guid.NewGuid().ToString("N"));
            string configDir = Path.Combine(tmp, "Game", "Resources", "config");
            Directory.CreateDirectory(configDir);
            foreach (string file in Directory.GetFiles(Path.Combine(oldDataPath, "Game", "Resources", "config")))
            {
                File.Copy(file, Path.Combine(configDir, Path.GetFileName(file)));
            }
            // Overwrites the copied patch config with truncated JSON, so only this one file fails
            // to parse.
            File.WriteAllText(Path.Combine(configDir, "patch_config.asset"), "{ \"_patchServers\": [ { \"_name\": ");

            try
            {
                Application.dataPath = tmp;
                ConfigManager mgr = ConfigManager.Instance;
                mgr.LoadAllConfigs();
                RunUntil(() => !mgr.IsLoading);

                Assert.NotNull(mgr.Error);
                Assert.Contains("patch_config", mgr.Error.ToString());
                // ConfigGeneral is still present while ConfigSetup is null, so the broken file
                // does not block every other config from loading.
                Assert.NotNull(mgr.GetConfig<ConfigGeneral>());
                Assert.Null(mgr.GetConfig<ConfigSetup>());
            }
            finally
            {
                // Restored in finally so later facts in the Engine collection read the real assets
                // even when an assertion above fails.
                Application.dataPath = oldDataPath;
                Directory.Delete(tmp, true);
            }
        }

        [Fact]
        public void ADesignTableIsParsedByItsOwnRowCode()
        {
            TextAsset file = UnityEditor.AssetDatabase.LoadAssetAtPath<TextAsset>("Assets/Game/design/name_auto.json");
            var rows = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(file.text);

            NameAutoDesignTable table = ScriptableObject.CreateInstance<NameAutoDesignTable>();
            table.PackDesignData(rows);
            // The IDs are sorted first, so the comparison does not depend on the order the table
            // returns them in.
            Assert.Equal(new[] { 1, 2, 3 }, SortedIds(table.GetAllIDinEditor()));

            NameAutoDesignData row = new NameAutoDesignData();
            row.ParseDesignData(rows["2"], table.GetFileName());
            Assert.Equal(2, row.id);
            Assert.Equal(1, row.type);
            Assert.Equal("Golden", row.arg1);
            Assert.Equal("Dragon", row.arg2);

            // a column that is not a number keeps the row's default
            row.ParseDesignData(new Dictionary<string, string> { { "id", "x" }, { "arg1", "A" } }, table.GetFileName());
            // The id was 2 from the previous parse, so 0 here shows that a failed number goes back
            // to the default rather than keeping the old value.
            Assert.Equal(0, row.id);
            Assert.Equal("A", row.arg1);
        }

        private static int[] SortedIds(int[] ids)
        {
            Array.Sort(ids);
            return ids;
        }
    }
}
