namespace Selection.State
{
    /// <summary>
    /// One step of a region selection (auto-detect, dragging, fixed region, freehand). The provider
    /// enters a state when it becomes current and leaves it when the next one takes over.
    /// </summary>
    public abstract class SelectionState
    {
        protected SelectionState(RegionSelectionProvider context)
        {
            Context = context;
        }

        protected RegionSelectionProvider Context { get; }

        public abstract void EnterState();

        public abstract void LeaveState();
    }
}
