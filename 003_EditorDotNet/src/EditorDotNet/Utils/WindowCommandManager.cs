/*
 * Lets outside callers query and run the standard Cut, Copy, Paste, Undo and Redo commands against
 * whichever WPF element holds keyboard focus. Each public method names one command and delegates
 * to one of two private helpers, so the enabled check and the execution follow the same rules.
 */
using System.Windows;
using System.Windows.Input;

namespace EditorDotNet.Utils
{
    public class WindowCommandManager : IWindowCommandManagerInterop
    {
        public bool EditCutEnabled()
        {
            return KeyboardFocusCommandEnabled(ApplicationCommands.Cut);
        }

        public bool EditCopyEnabled()
        {
            return KeyboardFocusCommandEnabled(ApplicationCommands.Copy);
        }

        public bool EditPasteEnabled()
        {
            return KeyboardFocusCommandEnabled(ApplicationCommands.Paste);
        }

        public bool EditUndoEnabled()
        {
            return KeyboardFocusCommandEnabled(ApplicationCommands.Undo);
        }

        public bool EditRedoEnabled()
        {
            return KeyboardFocusCommandEnabled(ApplicationCommands.Redo);
        }

        public bool OnEditCut()
        {
            return OnKeyboardFocusCommand(ApplicationCommands.Cut);
        }

        public bool OnEditCopy()
        {
            return OnKeyboardFocusCommand(ApplicationCommands.Copy);
        }

        public bool OnEditPaste()
        {
            return OnKeyboardFocusCommand(ApplicationCommands.Paste);
        }

        public bool OnEditUndo()
        {
            return OnKeyboardFocusCommand(ApplicationCommands.Undo);
        }

        public bool OnEditRedo()
        {
            return OnKeyboardFocusCommand(ApplicationCommands.Redo);
        }

        private bool OnKeyboardFocusCommand(RoutedUICommand cmd)
        {
            // CanExecute and Execute route outward from the focused element, so the command is
            // handled by that element or by an ancestor with a binding. The method returns false,
            // without running anything, when no element has focus or the command cannot run there;
            // true means Execute was called.
            var focused = Keyboard.FocusedElement as IInputElement;
            if ((focused == null) || !cmd.CanExecute(null, focused))
            {
                return false;
            }

            cmd.Execute(null, focused);
            return true;
        }

        private bool KeyboardFocusCommandEnabled(RoutedUICommand cmd)
        {
            var focused = Keyboard.FocusedElement as IInputElement;
            return (focused != null) && (cmd.CanExecute(null, focused));
        }
    }
}
