// Does the till host's part: fills the host context from the command line (terminal name,
// restaurant name, department code), loads the plug-in and unloads it.
using System;
using Resto.Front.Api;

PluginContext.Log        = new ConsoleLog();
PluginContext.Operations = new Operations(new Terminal(Guid.NewGuid(), args[0]), new Restaurant(args[1], args[2]));
new Plugin.EntryPoint().Dispose();

sealed class ConsoleLog : ILog
{
	public void Info(string message) => Console.WriteLine($"INFO  {message}");
	public void Warn(string message) => Console.WriteLine($"WARN  {message}");
	public void Error(string message) => Console.WriteLine($"ERROR {message}");
	public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message}{Environment.NewLine}{exception}");
}

sealed record Terminal(Guid Id, string Name) : ITerminal;

sealed record Restaurant(string Name, string DepartmentCode) : IRestaurant;

sealed record Operations(ITerminal Terminal, IRestaurant Restaurant) : IOperations
{
	public ITerminal GetHostTerminal() => Terminal;
	public IRestaurant GetHostRestaurant() => Restaurant;
}
