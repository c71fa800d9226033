/*
 * Tests that lines logged through the project's Logger reach an NLog file target added for the
 * test, and that the target's level filters hold. Each test adds its target through AddFileTarget,
 * writes some lines, flushes and reads the file back. Dispose then takes the rule out again and
 * refreshes the Logger, so the next test starts from the shared configuration without it.
 */
using System;
using System.IO;
using NLog;
using NLog.Targets;
using Xunit;

namespace IT.Tests
{
    public sealed class LoggerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "it-log-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Holds the rule from the last AddFileTarget call, which is the one Dispose removes; each
        /// test adds at most one target.
        /// </summary>
        private NLog.Config.LoggingRule rule;

        public void Dispose()
        {
            // Flushes first so the target has finished writing before its rule is dropped and the
            // folder deleted.
            LogManager.Flush();
            LogManager.Configuration.LoggingRules.Remove(rule);
            Logger.RefreshConfig();
            Directory.Delete(dir, true);
        }

        private string AddFileTarget(string name)
        {
            var file = Path.Combine(dir, name + ".log");
            rule = Logger.AppendTarget(new FileTarget { Name = name, FileName = file, Layout = Logger.LAYOUT_FULL }, NLog.LogLevel.Info);
            return file;
        }

        [Fact]
        public void LogLines_ReachTheFileTarget_FromInfoUp()
        {
            var file = AddFileTarget("lines");
            Logger.Def.Info("hello {0}", 42);
            Logger.Def.Debug("below the level");
            Logger.Def.Error(new InvalidOperationException("boom"), "failed {0}", "x");
            // Without this flush, pending lines may not be in the file yet when it is read.
            LogManager.Flush();

            var text = File.ReadAllText(file);
            Assert.Contains(" : Info : hello 42", text);
            Assert.DoesNotContain("below the level", text);
            Assert.Contains(" : Error : failed x", text);
            Assert.Contains("InvalidOperationException: boom", text);
        }

        [Fact]
        public void SetMinLevel_OfFileTargets_HoldsBackLowerLines()
        {
            var file = AddFileTarget("levels");
            try
            {
                Logger.SetMinLevel(TargetType.File, Log.LogLevel.Warn);
                Logger.Def.Info("an info line");
                Logger.Def.Warn(null, "a warning");
                LogManager.Flush();

                var text = File.ReadAllText(file);
                Assert.DoesNotContain("an info line", text);
                Assert.Contains(" : Warn : a warning", text);
            }
            finally
            {
                // Puts the level back to Info so that raising file targets to Warn does not carry
                // into other tests.
                Logger.SetMinLevel(TargetType.File, Log.LogLevel.Info);
            }
        }
    }
}
