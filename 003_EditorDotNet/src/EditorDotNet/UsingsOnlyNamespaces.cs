// Namespaces that the editor's files name only in `using` lines (no type of theirs is used): declared empty here
// so those lines compile unchanged (shared/gaps/003-B.md §4, 003-C.md §3). Those of 007 (SnagitCommonDotNet.Redirect,
// .VisualProps, .VisualElements, .ExceptionReporter: 007's Namespaces.cs) and of the stand-ins (TechSmith.Logging) are not repeated here.
namespace SnagitCommonDotNet.Utilities.GenericMsg { }
namespace ToolsManager.VmTools { }
namespace EditorDotNet.Controllers { }
namespace EditorDotNet.Draw { }
namespace EditorDotNet.EditorPreferences { }
namespace EditorDotNet.Panels { }
namespace EditorDotNet.TopPanel.ContextType { }
namespace WPFCommonViewModel.CommandWrappers { }
namespace EditorDotNet.EditorPreferences.EditorPreference { }
namespace Identity.Extensions { }
namespace Library.Interop { }
