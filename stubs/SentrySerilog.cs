// Replaces Serilog's Sentry sink (the package Sentry.Serilog), which no registry serves here, with
// only what the plug-in uses; the Sentry SDK does the sending.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
	public class SentrySerilogOptions : SentryOptions
	{
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }

		public LogEventLevel MinimumEventLevel { get; set; }
	}
}

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		/// <summary>
		/// Lets configure fill the options, starts the Sentry SDK with them and adds a sink that hands
		/// log events on to it.
		/// </summary>
		public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configure)
		{
			var options = new SentrySerilogOptions();
			configure(options);
			return loggerConfiguration.Sink(new SentrySink(options, SentrySdk.Init(options)));
		}

		private sealed class SentrySink : ILogEventSink, IDisposable
		{
			private readonly SentrySerilogOptions _options;
			private readonly IDisposable _sdk;

			public SentrySink(SentrySerilogOptions options, IDisposable sdk)
			{
				_options = options;
				_sdk     = sdk;
			}

			/// <summary>
			/// Events at or above MinimumEventLevel are sent; those below it but at or above
			/// MinimumBreadcrumbLevel are kept as breadcrumbs for the next event.
			/// </summary>
			public void Emit(LogEvent logEvent)
			{
				if (logEvent.Level < _options.MinimumBreadcrumbLevel)
					return;

				var message = logEvent.RenderMessage();
				var level   = ToSentryLevel(logEvent.Level);
				if (logEvent.Level >= _options.MinimumEventLevel)
					SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
				else
					// The two level types share their names.
					SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)Enum.Parse(typeof(BreadcrumbLevel), level.ToString()));
			}

			private static SentryLevel ToSentryLevel(LogEventLevel level)
				=> level <= LogEventLevel.Debug       ? SentryLevel.Debug
				 : level == LogEventLevel.Information ? SentryLevel.Info
				 : level == LogEventLevel.Warning     ? SentryLevel.Warning
				 : level == LogEventLevel.Error       ? SentryLevel.Error
				 : SentryLevel.Fatal;

			/// <summary>
			/// Called when Serilog is closed: flushes what is queued and closes the SDK.
			/// </summary>
			public void Dispose() => _sdk.Dispose();
		}
	}
}
