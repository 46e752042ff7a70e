// Stand-in for the till host's plug-in API (Resto.Front.Api), which no registry serves: only what
// the plug-in calls. The host fills PluginContext before it creates the plug-in.
using System;

namespace Resto.Front.Api
{
	public interface IFrontPlugin : IDisposable
	{
	}

	public interface ILog
	{
		void Info(string message);
		void Warn(string message);
		void Error(string message);
		void Error(string message, Exception exception);
	}

	public interface ITerminal
	{
		Guid Id { get; }
		string Name { get; }
	}

	public interface IRestaurant
	{
		string Name { get; }
		string DepartmentCode { get; }
	}

	public interface IOperations
	{
		ITerminal GetHostTerminal();
		IRestaurant GetHostRestaurant();
	}

	public static class PluginContext
	{
		public static ILog Log { get; set; }
		public static IOperations Operations { get; set; }
	}
}

namespace Resto.Front.Api.Attributes
{
	/// <summary>
	/// The host reads it for its own licence check; this stand-in checks nothing.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
		}
	}
}
