/*
 * Declares the footer popup operations, tagged with an attribute from the CodeGeneration
 * namespace, that an implementing class provides.
 */
using System;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;

using CodeGeneration;

using ComInterop;

using Microsoft.WindowsAPICodePack.Taskbar;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

using SnagitCommonDotNet;

using SnagitCommonDotNetRes;

using ToolsManager;

using WPFCommonControls;

using EditorDotNet;
using EditorDotNet.BottomPanel;

namespace EditorDotNet.BottomPanel.Footer
{
    [GenerateInteropInterface]
    public interface IFooterInterop
    {
        void ShowTrayOnboardingPopup();
        /// <summary>
        /// Only this member returns a value; the interface leaves the meaning of the Boolean to
        /// implementers.
        /// </summary>
        System.Boolean ShowEffectsOnboardingPopup();
        /// <summary>
        /// Only this warning has a matching hide member in the interface.
        /// </summary>
        void ShowScrollingCaptureWarningPopup();
        void HideScrollingCaptureWarningPopup();

    }
}
