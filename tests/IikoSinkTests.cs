/*
 * Checks that the till sink hands each Serilog level to the matching till log call, with Debug,
 * Warning and Fatal all going to Warn, and renders values with the culture it is given.
 */
using System;
using System.Globalization;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
	public class IikoSinkTests
	{
		[Fact]
		public void EachLevelReachesItsTillLogCall_RenderedWithTheFormatProvider()
		{
			var log       = new TillLog();
			var exception = new InvalidOperationException();
			PluginContext.Log = log;
			using (var logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.IikoSink(new CultureInfo("ru-RU")).CreateLogger())
			{
				// With ru-RU the decimal 1.5 renders as "1,5", and the exception reaches the till
				// log line with it.
				logger.Error(exception, "error {Sum}", 1.5m);
				logger.Error("error");
				logger.Information("info");
				logger.Debug("debug");
				logger.Warning("warning");
				logger.Fatal("fatal");
			}

			Assert.Equal(new (string, string, Exception)[]
			             {
				             ("ERROR", "error 1,5", exception),
				             ("ERROR", "error",     null),
				             ("INFO",  "info",      null),
				             ("WARN",  "debug",     null),
				             ("WARN",  "warning",   null),
				             ("WARN",  "fatal",     null),
			             }, log.Lines);
		}
	}
}
