using System;
using System.Collections.Generic;

namespace Plugin.SailPlayPlugin
{
	/// <summary>
	/// Модуль лояльности плагина.
	/// </summary>
	public static class Plugin
	{
		private static bool running;

		/// <summary>
		/// Запускает модуль лояльности; подписки его функций кладутся в subscriptions.
		/// </summary>
		public static void Run(Stack<IDisposable> subscriptions, string projectName, string releaseType, string releaseVersion)
		{
			running = true;
			Serilog.Log.Information("Loyalty part started: project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}, terminal:{TerminalName}, restaurant:{RestaurantName}",
			                        projectName, releaseVersion, releaseType, PluginContext.Terminal.Name, PluginContext.Restaurant.Name);
		}

		/// <summary>
		/// Останавливает модуль лояльности, если он запущен.
		/// </summary>
		public static void Stop()
		{
			if (!running)
				return;

			running = false;
			Serilog.Log.Information("Loyalty part stopped.");
		}
	}
}
