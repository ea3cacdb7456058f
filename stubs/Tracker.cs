// Stand-in for the type Tracker of the package GoogleAnalyticsTracker.Mvc4, which NuGet here does not
// serve. Program.cs only declares a field of it, so it is empty.
namespace GoogleAnalyticsTracker.Mvc4
{
    public class Tracker
    {
    }
}
