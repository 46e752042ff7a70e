using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Xunit;

// The tests share the host's context, Serilog's global logger and the loyalty part.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
	/// <summary>
	/// The host's till log: keeps each line with its level and exception.
	/// </summary>
	sealed class TillLog : ILog
	{
		public readonly List<(string Level, string Message, Exception Exception)> Lines = new();

		public void Info(string message) => Lines.Add(("INFO", message, null));
		public void Warn(string message) => Lines.Add(("WARN", message, null));
		public void Error(string message) => Lines.Add(("ERROR", message, null));
		public void Error(string message, Exception exception) => Lines.Add(("ERROR", message, exception));
	}

	sealed record Terminal(Guid Id, string Name) : ITerminal;

	sealed record Restaurant(string Name, string DepartmentCode) : IRestaurant;

	/// <summary>
	/// The host's operations; with a failure, asking for the terminal throws it.
	/// </summary>
	sealed class Operations(Exception failure = null) : IOperations
	{
		public ITerminal GetHostTerminal() => failure == null ? new Terminal(Guid.NewGuid(), "Касса 1") : throw failure;
		public IRestaurant GetHostRestaurant() => new Restaurant("Ресторан", "D01");
	}
}
