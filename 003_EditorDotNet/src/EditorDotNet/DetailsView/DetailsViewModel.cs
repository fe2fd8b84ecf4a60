/*
 * Backs the document details window. On request it fetches the current document's details from the
 * controller, rebuilds the bound rows and shows one window owned by the parent window handle. The
 * open window is kept in a field so that a repeated request reactivates it instead of opening
 * another. Its Closed handler clears that field, so the next request builds a fresh window. The
 * show command is enabled only while the editor state reports a view.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using CodeGeneration;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DetailsView
{
	internal sealed class DetailsViewModel : ViewModelBase, IDetailsView
	{
		private DetailsWindow _window;

		private readonly IDetailsController _controller;
		private readonly IParentWindowWrapper _parentWindowWrapper;
		private readonly EditorStateManager _editorState;
		private string _documentTitle;

		#region Commands

		private RelayCommand _showDetailsCommand;

		#endregion

		#region Public Properties

		public string DocumentTitle
		{
			get => _documentTitle;
			set => SetProperty(ref _documentTitle, value);
		}

		public ObservableCollection<DetailItemViewModel> Details { get; } = new ObservableCollection<DetailItemViewModel>();

		public RelayCommand ShowDetailsCommand
		{
			get
			{
				// Created on first read and then reused, so every binding sees the same command
				// instance.
				return _showDetailsCommand
					   ?? (_showDetailsCommand = new RelayCommand(ShowCurrentDocumentDetails, () => _editorState.HasView));
			}
		}

		#endregion

		#region Constructor

		public DetailsViewModel(IDetailsController controller, EditorStateManager editorState, IParentWindowWrapper parentWindowWrapper)
		{
			_controller = controller;
			_editorState = editorState;
			_parentWindowWrapper = parentWindowWrapper;
		}

		#endregion

		#region Public Methods

		public void UpdateDetails(InteropDetailsList list)
		{
			DocumentTitle = list.DocumentTitle;
			// Cleared before refilling so that rows from a previous document never mix with the
			// new ones.
			Details.Clear();
			list.Details.ForEach(i => Details.Add(new DetailItemViewModel(i)));
		}

		public void RefreshDocumentTitle()
		{
			InteropDetailsList detailsList = _controller.GetDetailsForCurrentDocument();
			if (detailsList == null)
			{
				return;
			}
			DocumentTitle = detailsList.DocumentTitle;
		}

		#endregion

		#region Private Methods

		public void ShowCurrentDocumentDetails()
		{
			InteropDetailsList interopList = _controller.GetDetailsForCurrentDocument();
			// When there are no details, nothing is shown, and any open window keeps its old rows
			// and title.
			if (interopList == null)
			{
				return;
			}
			
			UpdateDetails(interopList);

			if (_window != null)
			{
				_window.RestoreAndActivate();
				return;
			}

			_window = new DetailsWindow
			{
				DataContext = this
			};
			_window.Closed += WindowOnClosed;
			_window.Show(_parentWindowWrapper.Handle);
		}

		private void WindowOnClosed(object sender, EventArgs eventArgs)
		{
			// Unsubscribing and clearing the field lets the next show request create and hook up a
			// new window.
			_window.Closed -= WindowOnClosed;
			_window = null;
		}
		#endregion


	}
}
