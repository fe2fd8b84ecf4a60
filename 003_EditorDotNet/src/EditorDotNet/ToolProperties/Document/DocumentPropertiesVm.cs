/*
 * The host calls the interop setters (found categories, progress, pane visibility, blur type,
 * colour) to update the panel. User actions go the other way through the controller. Setters that
 * the host calls do not report back to it. SetSmartRedactBlurType suppresses the callback with a
 * flag, and SetSmartRedactColor only raises the property change. The user-facing paths
 * (SelectedBlurType, ToggleCategory, ChangeColor) do notify the controller. TotalMatches is
 * derived from Categories, so every change to a category's Enabled flag or to the list re-raises
 * it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EditorDotNet.ToolProperties.SmartRedact;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties.Document
{
    /// <summary>
    /// The document's own properties in the tool properties panel: smart redact (find sensitive text and faces, choose the
    /// categories to blur, the blur kind and colour). The host reports what it found through <see cref="IDocumentPropertiesInterop"/>;
    /// choices go back through <see cref="IDocumentPropertiesController"/>.
    /// </summary>
    public class DocumentPropertiesVm : ViewModelBase, IDocumentPropertiesInterop
    {
        private readonly IDocumentPropertiesController _controller;
        private bool _smartRedactInProgress;
        private bool _smartRedactPaneVisible;
        private SmartRedactBlurTypeVm _selectedBlurType;
        /// <summary>
        /// The starting colour is fully opaque (alpha 255) with the other channels zero. It stays
        /// that way until the host or the user sets one.
        /// </summary>
        private (int A, int R, int G, int B) _color = (255, 0, 0, 0);
        /// <summary>
        /// True only while SetSmartRedactBlurType runs. This keeps a host-driven selection from
        /// being sent back to the controller.
        /// </summary>
        private bool _updatingFromHost;

        public DocumentPropertiesVm(IDocumentPropertiesController controller)
        {
            _controller = controller;
            // The list order is the picker order, and the first entry is the initial selection.
            BlurTypes = new List<SmartRedactBlurTypeVm>
            {
                new SmartRedactBlurTypeVm { Type = BlurType.BlurTypePixelate, Description = "Pixelate" },
                new SmartRedactBlurTypeVm { Type = BlurType.BlurTypeSmooth, Description = "Smooth" },
            };
            _selectedBlurType = BlurTypes[0];
        }

        /// <summary>The categories found in the document, in the host's order.</summary>
        public ObservableCollection<SmartRedactCategoryVm> Categories { get; } = new ObservableCollection<SmartRedactCategoryVm>();

        public List<SmartRedactBlurTypeVm> BlurTypes { get; }

        public bool SmartRedactInProgress
        {
            get => _smartRedactInProgress;
            private set => SetProperty(ref _smartRedactInProgress, value);
        }

        public bool SmartRedactPaneVisible
        {
            get => _smartRedactPaneVisible;
            private set => SetProperty(ref _smartRedactPaneVisible, value);
        }

        /// <summary>
        /// Sums matches of enabled categories only. For example, with three categories of 3, 4 and
        /// 5 matches where the last is off, the total is 7.
        /// </summary>
        public int TotalMatches => Categories.Where(c => c.Enabled).Sum(c => c.NbMatches);

        public SmartRedactBlurTypeVm SelectedBlurType
        {
            get => _selectedBlurType;
            set
            {
                // A null value is ignored. The controller hears about a change only when
                // SetProperty reports the value actually changed and the host is not the one
                // setting it.
                if (value != null && SetProperty(ref _selectedBlurType, value) && !_updatingFromHost)
                {
                    _controller.OnSmartRedactTypeChanged(value.Type);
                }
            }
        }

        public (int A, int R, int G, int B) Color => _color;

        private ICommand _enableCommand;
        /// <summary>
        /// A new smart redact cannot be started while one is still in progress.
        /// </summary>
        public ICommand SmartRedactCommand => _enableCommand ?? (_enableCommand = new RelayCommand(() => _controller.OnSmartRedactEnabled(), () => !SmartRedactInProgress));

        private ICommand _clearCommand;
        public ICommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(() => _controller.OnSmartRedactClear()));

        private ICommand _doneCommand;
        public ICommand DoneCommand => _doneCommand ?? (_doneCommand = new RelayCommand(() => _controller.OnSmartRedactDone()));

        private ICommand _toggleCommand;

        /// <summary>Turns a category on or off and tells the host which categories are on now.</summary>
        public ICommand ToggleCategoryCommand => _toggleCommand ?? (_toggleCommand = new RelayCommand<SmartRedactCategoryVm>(ToggleCategory));

        public void ToggleCategory(SmartRedactCategoryVm category)
        {
            if (category == null)
            {
                return;
            }

            // TotalMatches depends on Enabled, so it is raised here by hand after the flip.
            category.Enabled = !category.Enabled;
            OnPropertyChanged(nameof(TotalMatches));
            // The controller gets the toggled category, its new state, and the full list of
            // enabled categories after the toggle.
            _controller.OnSmartRedactTogglesUpdated(category.Category, category.Enabled,
                Categories.Where(c => c.Enabled).Select(c => c.Category).ToList());
        }

        /// <summary>The user chose a colour; committed when the picker closes.</summary>
        public void ChangeColor(int a, int r, int g, int b, bool commit)
        {
            // Every change reaches the host, each with the caller's commit flag, so the host can
            // tell intermediate picks from the final one.
            _color = (a, r, g, b);
            OnPropertyChanged(nameof(Color));
            _controller.OnSmartRedactColorChanged(a, r, g, b, commit);
        }

        public void SetSmartRedactEnabled(List<SmartRedactCategoryItem> foundItems)
        {
            // The host's list replaces the current categories entirely. A null list is treated as
            // empty, and null items are skipped.
            Categories.Clear();
            foreach (var item in (foundItems ?? new List<SmartRedactCategoryItem>()).Where(i => i != null))
            {
                Categories.Add(new SmartRedactCategoryVm
                {
                    Category = item.Category,
                    Description = Describe(item.Category),
                    Enabled = item.Enabled,
                    NbMatches = item.NbMatches
                });
            }

            OnPropertyChanged(nameof(TotalMatches));
        }

        public void SetSmartRedactInProgress(bool inprogress) => SmartRedactInProgress = inprogress;

        public void SetSmartRedactPaneVisible(bool visible) => SmartRedactPaneVisible = visible;

        public void SetSmartRedactBlurType(BlurType type)
        {
            _updatingFromHost = true;
            // A type that is not in BlurTypes leaves the current selection unchanged.
            SelectedBlurType = BlurTypes.FirstOrDefault(b => b.Type == type) ?? SelectedBlurType;
            _updatingFromHost = false;
        }

        public void SetSmartRedactColor(int a, int r, int g, int b)
        {
            // Unlike ChangeColor, a colour set by the host is not sent back to the controller.
            _color = (a, r, g, b);
            OnPropertyChanged(nameof(Color));
        }

        /// <summary>A category's name as shown: its words split ("PostalAddress" → "Postal address").</summary>
        internal static string Describe(SmartRedactCategory category)
        {
            var name = category.ToString();
            var words = new System.Text.StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                // Each capital after the first character becomes a space plus its lower-case form.
                // The first character is kept as it is, so "EmailAddress" becomes "Email address".
                if (i > 0 && char.IsUpper(name[i]))
                {
                    words.Append(' ').Append(char.ToLowerInvariant(name[i]));
                }
                else
                {
                    words.Append(name[i]);
                }
            }

            return words.ToString();
        }
    }
}
