using Resto.Front.Api;

namespace Plugin.SailPlayPlugin
{
	/// <summary>
	/// Контекст плагина: терминал и ресторан, на которых он запущен.
	/// </summary>
	public static class PluginContext
	{
		/// <summary>
		/// Терминал кассы, на которой запущен плагин.
		/// </summary>
		public static ITerminal Terminal { get; private set; }

		/// <summary>
		/// Ресторан, в котором запущен плагин.
		/// </summary>
		public static IRestaurant Restaurant { get; private set; }

		/// <summary>
		/// Запоминает терминал и ресторан кассы.
		/// </summary>
		public static void Initialize()
		{
			Terminal   = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
			Restaurant = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
		}
	}
}
