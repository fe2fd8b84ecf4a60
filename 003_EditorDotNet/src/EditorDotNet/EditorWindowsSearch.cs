using System.Collections.Generic;

namespace EditorDotNet
{
    /// <summary>
    /// Changing scope with IncludeFoldersInScope forces re-indexing; pass boostScopePriority to
    /// IsFolderScopeIndexing to detect that re-index.
    /// </summary>
    public interface IWindowsSearch
    {
        /// <summary>
        /// Applies the specified folders to the Windows Search Scope Folders.
        /// Note that this DOES NOT RESET Scope Folders until Snagit is relocated
        ///    or until Scope Folders are manually reset in Enable Windows Search
        /// Needed HRESULTs are RESULT_SUCCESS, S_OK
        /// </summary>
        /// <param name="foldersToInclude">The folders to include in the Scope</param>
        void IncludeFoldersInScope(List<string> foldersToInclude);

        /// <summary>
        /// Checks Windows Search' indexing status for the given folders and sees if any of them are in the 
        /// set of folders that are currently being indexed
        /// Needed HRESULTs are RESULT_SUCCESS, S_OK, WIN_E_INDEXINPROGRESS_INDEXING, WIN_E_INDEXINPROGRESS_RESCAN, 
        /// WIN_E_INDEXINPROGRESS_PAUSED
        /// </summary>
        /// <param name="folders">The folders to check the status of</param>
        /// <param name="boostScopePriority">If TRUE, this function checks to see if new scope folders being boosted 
        /// are in progress of re-indexing, which changing the scope folders forces. FALSE if not desired.</param>
        /// <returns>True if any of the folders are currently being indexed. False otherwise.</returns>
        bool IsFolderScopeIndexing(List<string> folders, bool boostScopePriority);
    }
}
