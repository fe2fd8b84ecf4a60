/*
 * Starts, stops and throttles the library view on top of its view model. The interface's Task
 * methods let callers await them, but this implementation finishes its work synchronously and
 * returns completed tasks.
 */
using System.Threading.Tasks;

namespace Library.UI
{
    /// <summary>Runs the library view: starts and stops it and batches its refreshes.</summary>
    public interface ILibraryManager
    {
        LibraryViewModel ViewModel { get; }

        Task InitializeAsync();

        void Shutdown();

        /// <summary>Holds refreshes back until <see cref="EndDeferUpdateAsync"/> (the host changes many files at once).</summary>
        void BeginDeferUpdate();

        Task EndDeferUpdateAsync();
    }

    public sealed class LibraryManager : ILibraryManager
    {
        public LibraryManager(ILibraryStore store)
        {
            // The view model is created once per manager and survives Shutdown.
            ViewModel = new LibraryViewModel(store);
        }

        public LibraryViewModel ViewModel { get; }

        public bool IsInitialized { get; private set; }

        public Task InitializeAsync()
        {
            // The guard makes repeated calls do nothing until Shutdown resets the flag.
            if (!IsInitialized)
            {
                IsInitialized = true;
                // Initialization shows every file of the library.
                ViewModel.RefreshCategory(new AllFileTypeItemViewModel());
            }

            return Task.CompletedTask;
        }

        public void Shutdown()
        {
            // Clearing the flag lets a later InitializeAsync refresh again.
            IsInitialized = false;
            ViewModel.Clear();
        }

        public void BeginDeferUpdate()
        {
            ViewModel.BeginDeferUpdate();
        }

        public Task EndDeferUpdateAsync()
        {
            // The deferral bookkeeping lives in the view model; this method only forwards to it.
            ViewModel.EndDeferUpdate();
            return Task.CompletedTask;
        }
    }
}
