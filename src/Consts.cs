// ReSharper disable InconsistentNaming

namespace Plugin
{
	/// <summary>
	/// Системные константы плагина. 
	/// </summary>
	public static class Consts
	{
		/// <summary>
		/// Номер лицензии плагина. 
		/// </summary>
		public const int PluginLicenseModuleId = 21016318;

		/// <summary>
		/// DSN для отправки событий в Sentry 
		/// </summary>
		public const string SentryDsn = "https://<sentry-key>@sentry.vendor.example/15";

		/// <summary>
		/// URL сервера ELK 
		/// </summary>
		public const string ElkUrl = "https://elk.vendor.example";

		/// <summary>
		/// Текущая версия проекта 
		/// </summary>
		public const string ReleaseVersion = "5.3";

		/// <summary>
		/// Окружение проекта 
		/// </summary>
		public const string ReleaseType = "dev";

		/// <summary>
		/// Имя проекта 
		/// </summary>
		public const string ProjectName = "iiko-sailplay";

		/// <summary>
		/// Имя плагина 
		/// </summary>
		public const string SourceName = "plugin";

		/// <summary>
		/// Название плагина
		/// </summary>
		public const string PluginName = nameof(SailPlayPlugin);
	}
}
