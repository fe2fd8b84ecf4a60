using System;
using System.IO;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.RenameTrayItem
{
    /// <summary>
    /// Dialog used for renaming a tray item.
    /// </summary>
    internal class RenameItemDialogVm : ViewModelBase
    {
        private string _name;

        /// <summary>
        /// New name for tray item
        /// </summary>
        public string NewName
        {
            get => _name;
            set
            {
                // IsValid and ValidationError are derived from the name, so bindings are told only
                // when the name actually changed.
                if (SetProperty(ref _name, value))
                {
                    OnPropertyChanged(nameof(IsValid));
                    OnPropertyChanged(nameof(ValidationError));
                }
            }
        }

        /// <summary>
        /// Device names: CON, PRN, AUX, NUL, COM1 to COM9 and LPT1 to LPT9, 22 in all.
        /// </summary>
        private static readonly string[] ReservedNames =
            new[] { "CON", "PRN", "AUX", "NUL" }
            .Concat(Enumerable.Range(1, 9).SelectMany(n => new[] { "COM" + n, "LPT" + n }))
            .ToArray();

        private const int MaxFileNameLength = 255;

        /// <summary>The extension the file keeps (with its dot); the name is entered without it.</summary>
        public string Extension { get; set; } = string.Empty;

        /// <summary>Why <see cref="NewName"/> cannot name a file, or null when it can.</summary>
        public string ValidationError
        {
            get
            {
                // Checks run on the trimmed name, which is also what NewFilePath saves; null
                // counts as empty.
                var name = _name?.Trim() ?? string.Empty;
                if (name.Length == 0)
                {
                    return "Enter a name.";
                }

                if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }) >= 0)
                {
                    return "A name cannot contain any of these characters: \\ / : * ? \" < > |";
                }

                // Only the part before the first dot is compared, ignoring case, so "con.txt" is
                // rejected too. A trailing dot is rejected as well.
                if (name.EndsWith(".") || ReservedNames.Contains(name.Split('.')[0], StringComparer.OrdinalIgnoreCase))
                {
                    return "This name is reserved by Windows.";
                }

                // The limit counts name plus extension. For example, 252 characters with ".png"
                // (4) gives 256, which is over 255.
                if (name.Length + Extension.Length > MaxFileNameLength)
                {
                    return "The name is too long.";
                }

                return null;
            }
        }

        public bool IsValid => ValidationError == null;

        /// <summary>The path <paramref name="originalPath"/> gets with <see cref="NewName"/> (same folder and extension).</summary>
        public string NewFilePath(string originalPath)
        {
            // The name is trimmed again to match validation. When the path has no folder part,
            // just the file name is returned.
            return Path.Combine(Path.GetDirectoryName(originalPath) ?? string.Empty, NewName.Trim() + Extension);
        }
    }
}
