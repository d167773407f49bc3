using System.Diagnostics;

namespace SmartView.CustomLogic
{
    public static class RunServiceClientHelper
    {
        // Starts the service client program with the command as its argument, without waiting for it.
        public static void RunServiceClient(string command)
        {
            // Found by name through PATH; throws when no such program exists.
            Process.Start("ServiceClient", command);
        }
    }
}
