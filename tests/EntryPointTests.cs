/*
 * Loads the plug-in against the test host's context and checks, from the till log it writes, the
 * order of its start lines, how a failed start is reported, and what unloading writes.
 */
using System;
using Resto.Front.Api;
using Xunit;

namespace Plugin.Tests
{
	public class EntryPointTests
	{
		private readonly TillLog log = new();

		/// <summary>
		/// A non-null failure makes the host throw it when asked for the terminal, and the context
		/// must be set before the constructor runs.
		/// </summary>
		private EntryPoint Load(Exception failure = null)
		{
			PluginContext.Log        = log;
			PluginContext.Operations = new Operations(failure);
			return new EntryPoint();
		}

		[Fact]
		public void Load_StartsLoyaltyPartThenWarnsOfStart()
		{
			using (Load())
			{
				// Serilog renders string values in quotes, hence the escaped quotes; a missing
				// line gives -1, which InRange rejects.
				var started = log.Lines.IndexOf(("INFO", $"Loyalty part started: project:\"{Consts.ProjectName}\", version:\"{Consts.ReleaseVersion}\", env:\"{Consts.ReleaseType}\", terminal:\"Касса 1\", restaurant:\"Ресторан\"", null));
				var warned  = log.Lines.IndexOf(("WARN", $"Start project:\"{Consts.ProjectName}\", version:\"{Consts.ReleaseVersion}\", env:\"{Consts.ReleaseType}\"", null));
				Assert.InRange(started, 0, warned - 1);
				Assert.DoesNotContain(log.Lines, line => line.Level == "ERROR");
			}
		}

		[Fact]
		public void FailedStart_LogsOneErrorAndStillUnloads()
		{
			var failure = new InvalidOperationException("no terminal");
			var plugin  = Load(failure);

			Assert.Same(failure, Assert.Single(log.Lines, line => line.Level == "ERROR").Exception);
			Assert.DoesNotContain(log.Lines, line => line.Message.StartsWith("Start project"));
			plugin.Dispose();
			Assert.Equal(("INFO", "Plugin stopped.", null), log.Lines[^1]);
		}

		[Fact]
		public void Unload_StopsLoyaltyPartAndSerilog()
		{
			Load().Dispose();
			// This is written after unload, so it must not reach the till log, and the last two
			// lines stay the stop lines.
			Serilog.Log.Warning("after unload");

			Assert.Equal(new (string, string, Exception)[] { ("INFO", "Loyalty part stopped.", null), ("INFO", "Plugin stopped.", null) }, log.Lines.GetRange(log.Lines.Count - 2, 2));
		}
	}
}
