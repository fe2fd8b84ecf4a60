using Dispatch;
using Dispatch.RogueValues;

namespace EditorDotNet
{
    /// <summary>
    /// Signatures here feed generated interop code, so changing a member changes the generated
    /// interface.
    /// </summary>
    [CodeGeneration.GenerateInteropInterface]
    public interface IGlobalPaintProperties : IPaintPropertiesInterop
    {
		void InitializeGlobalProps( IPaintPropertiesController controller );
		
		/// <summary>
		/// Begin and End bracket one sync pass.
		/// </summary>
		void SyncGlobalPropsWithCurrentPaintControlBegin();

		void SyncGlobalPropsWithCurrentPaintControlEnd();

		void CreateQuickstyle( ToolsManager.ToolMode mode );
		
		bool CanCreateQuickstyle( ToolsManager.ToolMode mode );

		/// <summary>
        /// Returns true if toolbar contrls were successfully updated to match global values.
        /// </summary>
        /// <returns>If the global paint control has an active tool and the current paint controller exists,it will match the global one</returns>
		bool SyncPaintControlWithCurrentGlobalProps();

    }
}
