/*
 * Progress event data: how many items are completed out of a total.
 */
using System;
using CodeGeneration;

namespace EditorDotNet.TopPanel.LibraryConversion;

[GenerateInterop(GenerateWrappers.EventArgsWrapperOnly)]
public class LibraryConvertProgressEventArgs : EventArgs
{
    public int Completed { get; set; }
    public int Total { get; set; }
}
