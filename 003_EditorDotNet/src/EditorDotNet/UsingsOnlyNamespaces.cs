// Namespaces that the editor's files name only in `using` lines (no type of theirs is used): declared empty here
// so those lines compile unchanged.
// (The common library's own such namespaces are declared in 007's Namespaces.cs, the stand-ins' in their own files.)
namespace SnagitCommonDotNet.Utilities.GenericMsg { }
namespace ToolsManager.VmTools { }
namespace EditorDotNet.Controllers { }
namespace EditorDotNet.Draw { }
namespace EditorDotNet.EditorPreferences { }
namespace EditorDotNet.TopPanel.ContextType { }
namespace WPFCommonViewModel.CommandWrappers { }
namespace EditorDotNet.EditorPreferences.EditorPreference { }
namespace Identity.Extensions { }
namespace Library.Interop { }
namespace EditorDotNet.PictureEditor.UnmanagedInterop { }
namespace SnagitFeature.EditorDotNet.SensitiveInformation { }
namespace Networking { }
namespace EditorDotNet.TopPanel.WindowMenu { }
namespace EditorDotNet.CombineImages.Models { }
namespace EditorDotNet.ViewModels { }
namespace Panels.Tray { }
