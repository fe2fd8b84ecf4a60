/*
 * Each member names a registry value through its ConfigItem attribute. Changing a name string
 * changes where that flag is read and stored. All members are DWord values, and each has false as
 * the attribute's third argument.
 */
using Microsoft.Win32;
using SnagitCommonDotNet.Registry;

namespace EditorDotNet.Commands
{
    public enum CommandItem
    {
        [ConfigItem("Command.Ran.CreateImageFromTemplate", RegistryValueKind.DWord, false)]
        FileCreateImageFromTemplateCommand,
        [ConfigItem("Command.Ran.NewVideoFromImages", RegistryValueKind.DWord, false)]
        FileNewVideoFromImagesCommand,
        [ConfigItem("Command.Ran.CombineImages", RegistryValueKind.DWord, false)]
        ImageCombineImagesCommand,
        [ConfigItem("Command.Ran.FileImportToLibrary", RegistryValueKind.DWord, false)]
        FileImportToLibraryCommand,
        [ConfigItem("Command.Ran.CombineVideos", RegistryValueKind.DWord, false)]
        CombineVideosCommand,
    }
}
