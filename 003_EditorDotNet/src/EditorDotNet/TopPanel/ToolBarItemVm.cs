using System;
using System.Xml.Serialization;
using SnagitCommonDotNet.EffectVms;
using ToolsManager;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel
{
    /// <summary>
    /// One item of the editor's toolbar: a tool, an effect, an output, a command, a spacer or the "more" item.
    /// The toolbar's order is saved with the tools (XML), so the identifying values are plain settable properties.
    /// </summary>
    public class ToolBarItemVm : ViewModelBase, ICloneable
    {
        private string _hotkeyToolTipText;
        private bool _isDragging;
        private bool _visibleInMainPanel = true;

        public ToolBarItemType ItemType { get; set; }

        public ToolMode ToolMode { get; set; }

        public EffectType EffectType { get; set; }

        public string OutputId { get; set; }

        public ToolBarCommandType CommandId { get; set; }

        [XmlIgnore]
        public string HotkeyToolTipText
        {
            get => _hotkeyToolTipText;
            set => SetProperty(ref _hotkeyToolTipText, value);
        }

        [XmlIgnore]
        public bool IsDragging
        {
            get => _isDragging;
            set => SetProperty(ref _isDragging, value);
        }

        [XmlIgnore]
        public bool VisibleInMainPanel
        {
            get => _visibleInMainPanel;
            set => SetProperty(ref _visibleInMainPanel, value);
        }

        public object Clone() => new ToolBarItemVm
        {
            ItemType = ItemType,
            ToolMode = ToolMode,
            EffectType = EffectType,
            OutputId = OutputId,
            CommandId = CommandId,
            HotkeyToolTipText = HotkeyToolTipText,
            VisibleInMainPanel = VisibleInMainPanel
        };

        /// <summary>
        /// The same toolbar entry: the same tool, effect, output or command (a copy counts). Each spacer is its own entry.
        /// </summary>
        public bool IsConsistent(ToolBarItemVm other)
        {
            if (other == null || other.ItemType != ItemType)
            {
                return false;
            }

            switch (ItemType)
            {
                case ToolBarItemType.Tool:
                    return ToolMode == other.ToolMode;
                case ToolBarItemType.Effect:
                    return EffectType == other.EffectType;
                case ToolBarItemType.Output:
                    return string.Equals(OutputId, other.OutputId, StringComparison.OrdinalIgnoreCase);
                case ToolBarItemType.Command:
                    return CommandId == other.CommandId;
                case ToolBarItemType.Spacer:
                    return ReferenceEquals(this, other);
                default:
                    return true;
            }
        }
    }
}
