/*
 * Declares the calls a bottom-panel controller answers on top of IPanelController: page next,
 * previous, delete and go-to, matching enabled-state queries, finishing or cancelling a capture,
 * two help actions and a completion notice.
 */
using System;
using CodeGeneration;
using ComInterop;
using Panels;

using EditorDotNet;

namespace EditorDotNet.BottomPanel
{
    [GenerateInteropController]
    public interface IBottomPanelController : IPanelController
    {
        void FinishComCapture();
        void CancelComCapture();
        void OnNextPage();
        void OnPrevPage();
        void OnDeletePage();
        void GoToPage(System.Int32 pageNum );
        System.Boolean NextPageEnabled();
        System.Boolean PrevPageEnabled();
        System.Boolean DeletePageEnabled();
        void HelpLibrary();
        void HelpVideoEditing();
        void OnClosePanoramicCompleted();
    }
}
