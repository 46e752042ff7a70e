// Stand-in for the view session library (Awesome.Iiko.ViewSession), which no registry serves: it
// runs the plug-in's WPF views on the till, and these machines have no WPF. Does nothing.
namespace Awesome.Iiko.ViewSession
{
	public static class ViewSession
	{
		public static void Initialize()
		{
		}

		public static void Shutdown()
		{
		}
	}
}
