/*
 * Hosts the plugin's lifetime in the iiko Front host. The constructor builds a Serilog logger that
 * writes to Sentry and to the host log, initializes the plugin context and the view session, then
 * starts the plugin with a shared stack of disposables. Dispose reverses this: it stops the
 * plugin, drains the stack newest first, shuts down the view session and closes the logger,
 * logging each failure instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;
// ReSharper disable UnusedMember.Global

namespace Plugin
{
    /// <summary>
    /// Точка входа в плагин.
    /// </summary>
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Handed to SailPlayPlugin.Plugin.Run; whatever it holds is disposed in Dispose last-in,
        /// first-out, so later registrations are released before earlier ones.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            // Any exception skips the remaining start-up steps and is only logged, so the host
            // still gets a constructed plugin.
            try
            {
                // Runs first so the logger and plugin context exist before the view session and
                // plugin start; until Log.Logger is assigned, Serilog's static logger drops
                // events.
                InitializeComponents();

                ViewSession.Initialize();

                SailPlayPlugin.Plugin.Run(subscriptions, Consts.ProjectName, Consts.ReleaseType, Consts.ReleaseVersion);
                // At Warning this record reaches Sentry as an event, because MinimumEventLevel is
                // Warning; at Information it would only be kept as a breadcrumb.
                Serilog.Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception e)
            {
                // Goes to the host log directly, since Serilog may not be configured if
                // InitializeLogger itself failed.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            SailPlayPlugin.PluginContext.Initialize();
        }

        /// <summary>
        /// Each event carries the four release properties, which are repeated as Sentry tags. No
        /// minimum level is set, so Serilog's default of Information applies and Debug or Verbose
        /// events reach neither sink.
        /// </summary>
        private static void InitializeLogger() => Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                                                                                  .Enrich.WithProperty(nameof(Consts.ProjectName), Consts.ProjectName)
                                                                                  .Enrich.WithProperty(nameof(Consts.SourceName), Consts.SourceName)
                                                                                  .Enrich.WithProperty(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion)
                                                                                  .Enrich.WithProperty(nameof(Consts.ReleaseType), Consts.ReleaseType)
                                                                                  .WriteTo.Sentry(item =>
                                                                                                  {
                                                                                                      item.Dsn                     = Consts.SentryDsn;
                                                                                                      item.SendDefaultPii          = true;
                                                                                                      item.StackTraceMode          = Sentry.StackTraceMode.Enhanced;
                                                                                                      item.MaxBreadcrumbs          = 100;
                                                                                                      item.Environment             = Consts.ReleaseType;
                                                                                                      item.Release                 = Consts.ReleaseVersion;
                                                                                                      // Information events are kept as breadcrumbs, at
                                                                                                      // most 100, attached to the next sent event; only
                                                                                                      // Warning and above are sent to Sentry as events.
                                                                                                      item.MinimumBreadcrumbLevel  = Serilog.Events.LogEventLevel.Information;
                                                                                                      item.MinimumEventLevel       = Serilog.Events.LogEventLevel.Warning;
                                                                                                      item.DefaultTags.Add("ProjectName",    Consts.ProjectName);
                                                                                                      item.DefaultTags.Add("SourceName",     Consts.SourceName);
                                                                                                      item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                                                                                                      item.DefaultTags.Add("ReleaseType",    Consts.ReleaseType);
                                                                                                      
                                                                                                      // Queries the host terminal and restaurant while the
                                                                                                      // logger is built, so the host Operations API must
                                                                                                      // already be usable here.
                                                                                                      AddIikoTags(item);
                                                                                                  })
                                                                                  .WriteTo.IikoSink()
                                                                                  .CreateLogger();

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            var                hostTerminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId",       hostTerminal.Id.ToString());
            item.DefaultTags.Add("TerminalName",     hostTerminal.Name);
            var                restaurant   = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName",   restaurant.Name);
            item.DefaultTags.Add("DepartmentCode",   restaurant.DepartmentCode);
        }

        public void Dispose()
        {
            try
            {
                // The plugin is stopped before its subscriptions are disposed;
                // InvalidComObjectException is swallowed unlogged, other exceptions are logged and
                // shutdown continues.
                SailPlayPlugin.Plugin.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
                //ignore this exceptions.
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Pop removes the entry before Dispose runs, so a throwing entry is not retried and
            // the loop still empties the stack; errors are caught per entry.
            while (subscriptions.Any())
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                    //ignore this exceptions.
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushes pending events, including those queued for Sentry, and releases the sinks.
            Serilog.Log.CloseAndFlush();
            
            // Written to the host log because the Serilog pipeline is already closed here.
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
