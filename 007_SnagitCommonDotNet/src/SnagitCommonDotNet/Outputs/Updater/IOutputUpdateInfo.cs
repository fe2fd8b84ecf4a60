/*
 * Describes an output's update status: the installed version is read-only, while the latest
 * available version and the UpdateState can be set.
 */
using System;

namespace SnagitCommonDotNet.Outputs.Updater
{
    public enum UpdateState
    {
        None,
        Available,
        InProgress,
        PendingRestart,
        UpToDate
    }

    public interface IOutputUpdateInfo
    {
        string PluginId { get; }
        Version CurrentVersion { get; }
        Version LatestAvailableVersion { get; set; }
        UpdateState CurrentUpdateState { get; set; }
    }
}
