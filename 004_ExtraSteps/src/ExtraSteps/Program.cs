/*
 * Reads key=value command-line arguments. When ExtraStepsState=install, it removes earlier
 * versions, returning 1 if that fails and 0 otherwise.
 */
using System;

namespace ExtraSteps
{
    using SnagitBA;
    using System.Collections.Generic;
    using System.Linq;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            var argMap = new Dictionary<string, string>();

            args.ToList().ForEach(arg =>
            {
                var parts = arg.Split('=');
                // Arguments without exactly one '=' are ignored, and a repeated key makes Add
                // throw.
                if (parts.Length == 2)
                    argMap.Add(parts[0], parts[1]);
            });

            if (argMap.ContainsKey(Constants.ExtraStepsState) && argMap[Constants.ExtraStepsState] == Constants.ExtraStepsInstallState)
            {
                if (!PreviousSnagitDetection.DetectAndUninstallPreviousVersions())
                    return 1;
            }

            return 0;
        }
    }
}
