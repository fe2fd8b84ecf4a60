// Namespaces that the editor's files name only in `using` lines (no type of theirs is used): declared empty here
// so those lines compile unchanged (shared/gaps/003-B.md §4, 003-C.md §3).
namespace SnagitCommonDotNet.Redirect { }
namespace SnagitCommonDotNet.VisualProps { }
namespace SnagitCommonDotNet.VisualElements { }
namespace SnagitCommonDotNet.ExceptionReporter { }
namespace SnagitCommonDotNet.Utilities.GenericMsg { }
namespace ToolsManager.VmTools { }
namespace EditorDotNet.Controllers { }
namespace EditorDotNet.Draw { }
namespace EditorDotNet.EditorPreferences { }
namespace EditorDotNet.Panels { }
namespace EditorDotNet.TopPanel.ContextType { }
namespace WPFCommonViewModel.CommandWrappers { }
namespace EditorDotNet.EditorPreferences.EditorPreference { }
namespace TechSmith.Logging { }
namespace Identity.Extensions { }
namespace Library.Interop { }
