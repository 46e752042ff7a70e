/*
 * Lets a Serilog configuration chain add IikoSink with WriteTo.IikoSink(); the optional format
 * provider is passed to the sink unchanged.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;

namespace Plugin.Extensions
{
	public static class LoggerSinkConfigurationExtensions
	{
		public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration loggerConfiguration, IFormatProvider formatProvider = null)
			=> loggerConfiguration.Sink(new IikoSink(formatProvider));
	}
}
