/*
 * Sets up and persists the editor's toolbox. It builds default toolbar items and per-tool
 * properties from quickstyle galleries, and restores saved tool state through an
 * IToolsDataSerializer. It also writes the current state back through the same serializer.
 * LoadToolsConfig must build the defaults first and then overlay what was saved: the global paint
 * properties, the per-mode properties and finally the toolbar items, filtered by the cursor-tool
 * feature switch. All methods share the injected ToolControlsVm and IPaintControlProperties as
 * live state. SetSelectedTool and the video-from-images toolbar change the active tool on that
 * same view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using EditorDotNet;
using EditorDotNet.TopPanel;
using EditorDotNet.VideoFromImages;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;
using SnagitCommonDotNet.Outputs;
using TechSmith.Logging;
using WPFCommonControls.ExtensionMethods;
using EditorDotNet.ToolThemes;
using EditorDotNet.ToolsManager;

namespace ToolsManager
{
    /// <summary>
    /// Holds all data of saveable tool information
    /// </summary>
    public sealed class ToolsData
    {
        /// <summary>
        /// Defaults to -1, so data that carries no version counts as older than the current version
        /// 2 and is upgraded by UpdateLegacyData.
        /// </summary>
        public int Version { get; set; } = -1;

        /// <summary>
        /// The current properties take precedence over the individual ones (done on load)
        /// </summary>
        public PaintPropertiesVm CurrentGlobalProperties { get; set; }

        public List<ToolBarItemVm> ToolBarItems { get; set; }

        public List<PaintPropertiesVm> Properties { get; set; }

        public List<ToolMode> PropertyToolModes { get; set; }

        public ToolMode CurrentToolMode { get; set; }
    }

    [CodeGeneration.Classification.DependencyResolution(typeof(IToolsManagerInterop))]
    internal sealed class DotNetToolsManager : IToolsManagerInterop
    {
        private const string _legacyToolXmlFileName = "Tools.xml";
        private const string _toolXmlFileName = "Tools2.xml";
        /// <summary>
        /// Saves always write this version; UpdateLegacyData upgrades any data whose Version is
        /// below it.
        /// </summary>
        private const int _currentToolsDataVersion = 2;

        private readonly IPaintControlProperties _paintControlProperties;
        private readonly ToolControlsVm _toolsVm;
        private readonly IStampGallery _stampGallery;
        private readonly IOutputManager _outputManager;
        private readonly IToolsDataSerializer _toolsDataSerializer;
        private SimpleToolbar _simpleToolbar;

        public DotNetToolsManager(IPaintControlProperties paintControlProperties, ToolControlsVm toolsVm, IStampGallery stampGallery, IOutputManager outputManager, IToolsDataSerializer toolsDataSerializer)
        {
            _paintControlProperties = paintControlProperties;
            _toolsVm = toolsVm;
            _stampGallery = stampGallery;
            _outputManager = outputManager;
            _toolsDataSerializer = toolsDataSerializer;

            // The "more" slot starts on the first extra tool, or null when there are no extra
            // tools.
            _toolsVm.MoreItem = _toolsVm.ExtraTools.FirstOrDefault();
        }

        public void SyncCurrentToolProperties()
        {
            _paintControlProperties.SyncGlobalProperties(_toolsVm.CurrentToolProperties, true);
        }

        public void SetSelectedTool(int index)
        {
            // Spacers are dropped first, so the index counts only selectable items: with [Tool A,
            // Spacer, Tool B, EditMore], index 1 is Tool B and index 2 is EditMore.
            var toolBarItems = _toolsVm.ToolBarItems.Where(item => item.ItemType != ToolBarItemType.Spacer).ToList();
            // An index at or past the end selects nothing.
            if (index >= toolBarItems.Count)
                return;
            var item = toolBarItems[index];
            // The EditMore button stands for whatever tool currently occupies the "more" slot, so
            // that tool is activated instead.
            if (item.ItemType == ToolBarItemType.EditMore)
                item = _toolsVm.MoreItem;
            _toolsVm.ActivateToolBarItemCommand.Execute(item);
            // Only real tools carry paint properties to push into the global paint state after
            // activation.
            if (item.ItemType == ToolBarItemType.Tool)
                SyncCurrentToolProperties();
        }

        public void SaveToolsConfig()
        {
            // Snapshot of the paint control's current global properties.
            var properties = new PaintPropertiesVm(_paintControlProperties);
            // Split into two lists from the same collection in the same enumeration order, so
            // position i in Properties matches position i in PropertyToolModes when
            // LoadToolsConfig reads them back.
            var propertyToolModes = _toolsVm.GetAllToolProperties();
            var data = new EditorDotNet.ToolsManager.ToolsData
            {
                Version = _currentToolsDataVersion,

                CurrentGlobalProperties = properties,
                ToolBarItems = new List<ToolBarItemVm>(_toolsVm.ToolBarItems),
                Properties = propertyToolModes.Select(x => x.Value).ToList(),
                PropertyToolModes = propertyToolModes.Select(x => x.Key).ToList(),
                CurrentToolMode = _toolsVm.CurrentToolMode
            };

            // Copies the toolbar's list of items, not the items themselves.
            _toolsDataSerializer.SaveData(data);
        }

        /// <summary>
        /// Replaces only the toolbar layout from the given XML; tool properties and the active tool
        /// are left as they are.
        /// </summary>
        public void LoadToolsConfig(string xml)
        {
            var data = _toolsDataSerializer.LoadDataFromXml(xml);
            // Missing or empty toolbar data keeps the current toolbar instead of clearing it.
            if (data?.ToolBarItems == null || data.ToolBarItems.Count == 0)
                return;
            _toolsVm.ToolBarItems.Clear();
            FilterCursorToolItems(data.ToolBarItems).ForEach(_toolsVm.ToolBarItems.Add);
        }

        public void LoadToolsConfig()
        {
            // Defaults come first, so every tool has properties and a toolbar exists even when the
            // saved data leaves some out.
            CreateDefaultTools();

            bool loadedActiveTool = false;

            var data = _toolsDataSerializer.LoadData();

            // With nothing saved, the defaults stay and the Arrow tool becomes active.
            if (data == null)
            {
                _toolsVm.SwitchToToolMode(ToolMode.Arrow, true, true);
                return;
            }

            // A saved Crop mode is not restored as the active tool; loadedActiveTool stays false
            // and Arrow is chosen at the end.
            if (data.CurrentGlobalProperties != null && data.CurrentGlobalProperties.ToolMode != ToolMode.Crop)
            {
                loadedActiveTool = true;
                // The tool switched to is CurrentToolMode, while the properties applied below come
                // from CurrentGlobalProperties.
                _toolsVm.SwitchToToolMode(data.CurrentToolMode, false, false);
                if (data.CurrentGlobalProperties.ToolMode == ToolMode.SimplifiedUI)
                {
                    // Derives opacity from the show-original flag: 50 when it is set, otherwise
                    // 100.
                    data.CurrentGlobalProperties.Opacity = data.CurrentGlobalProperties.SimplifyShowOriginal ? 50 : 100;
                }

                if (data.CurrentGlobalProperties.ToolMode == ToolMode.Callouts || data.CurrentGlobalProperties.ToolMode == ToolMode.Text)
                {
                    ThemeUtils.SetCalloutTailCountIfNotInitialized(data.CurrentGlobalProperties);
                }

                // Pushed after the tool switch, so the saved global values take precedence over
                // that tool's own properties.
                _paintControlProperties.SetProperties(data.CurrentGlobalProperties);
            }

            if (data.Properties.Count != data.PropertyToolModes.Count) // Create list in case it was lost earlier (e.g. XML Serializer failing)
                data.PropertyToolModes = data.Properties.Select(x => x.ToolMode).ToList();

            // Walks both lists by the same index, which relies on their counts matching.
            for (int i = 0; i < data.Properties.Count; ++i)
            {
                var lastToolMode = data.PropertyToolModes[i];
                var props = data.Properties[i];

                if (lastToolMode == ToolMode.Callouts || lastToolMode == ToolMode.Text)
                {
                    ThemeUtils.SetCalloutTailCountIfNotInitialized(props);
                }

                if (lastToolMode == ToolMode.VectorSelection) // This happens if the toolbox state was saved when a crop shape selection was active or the last time VectorSelection tool was used
                    props.ToolMode = ToolMode.VectorSelection; // restore properties for VectorSelection
                // Overlays the saved values onto the live property object held for that mode.
                _toolsVm.GetToolProperties(lastToolMode).CopyFrom(props, false, false);

                // For stamps, the saved folder's gallery is loaded and the thumbnail of the saved
                // stamp file is looked up; the thumbnail becomes null if the gallery or a matching
                // stamp is not found.
                if (lastToolMode == ToolMode.Stamp)
                {
                    _stampGallery.LoadStampGallery(props.StampFolder);
                    StampListVm stampGallery = _stampGallery.GetStampGallery(props.StampFolder, false);
                    var thumbnailSource = stampGallery?.Quickstyles.FirstOrDefault(s => s.StampFile == props.StampFile);
                    props.Thumbnail = thumbnailSource?.Thumbnail;
                    _toolsVm.ToolsPanelProperties.UnfilteredCurrentStampGallery = stampGallery;
                }
            }

            // The saved toolbar layout replaces the default one entirely.
            _toolsVm.ToolBarItems.Clear();
            FilterCursorToolItems(data.ToolBarItems).ForEach(_toolsVm.ToolBarItems.Add);

            if (!loadedActiveTool)
                _toolsVm.SwitchToToolMode(ToolMode.Arrow, true, true);
        }

        private void CreateDefaultTools()
        {
            _toolsVm.CreateDefaultToolBarItems();

            // Takes only Tool-type items from both the toolbar and the extra tools, so spacers,
            // outputs and similar entries get no properties.
            foreach (var toolMode in _toolsVm.ToolBarItems.Concat(_toolsVm.ExtraTools).Where(item => item.ItemType == ToolBarItemType.Tool).Select(item => item.ToolMode))
            {
                var props = _toolsVm.GetToolProperties(toolMode);

                QuickstyleListVm gallery;
                if (toolMode == ToolMode.Stamp)
                {
                    // Stamps use the default stamp category as their gallery and record its
                    // directory as the tool's stamp folder.
                    var categoryGallery = _stampGallery.GetDefaultCategory();

                    if (categoryGallery != null)
                    {
                        _stampGallery.LoadStampGallery(categoryGallery.StampDirectory);
                        gallery = categoryGallery;
                        props.StampFolder = categoryGallery.StampDirectory;
                        
                        _toolsVm.ToolsPanelProperties.UnfilteredCurrentStampGallery = categoryGallery;
                    }    
                    else
                    {
                        // this gallery only stores a list of quickstyles, props.StampFolder should be empty
                        gallery = new StampListVm(null, string.Empty);
                    }
                }
                else
                {
                    gallery = DependencyContainer.Resolve<IQuickstyleProvider>().GetGallery(toolMode);
                }

                // The first quickstyle of the gallery becomes the tool's default; an empty gallery
                // leaves the properties unchanged.
                if (gallery.Quickstyles.FirstOrDefault() != null)
                    props.CopyFrom(gallery.Quickstyles.FirstOrDefault(), false, false);

                if (toolMode == ToolMode.Eraser)
                {
                    // The eraser instead takes the first quickstyle with a stroke width of at
                    // least 7, overriding the default above when one exists.
                    var quickstyle = gallery.Quickstyles.FirstOrDefault(p => p.StrokeWidth >= 7);
                    if (quickstyle != null)
                        props.CopyFrom(quickstyle, false, false);
                }
            }
        }

        public void SetCantSnapSelectionMsgState(bool msgState)
        {
            _toolsVm.ToolsPanelProperties.CantSnapSelectionMsg = msgState;
        }

        public void SetCantFindSmartMoveObjectsMsgState(bool msgState)
        {
            _toolsVm.ToolsPanelProperties.ShowCantFindSmartMoveObjectsMsg = msgState;
        }

        public void ShowVideoFromImagesToolBar()
        {
            // A new toolbar is created on every call, and its default tool mode is activated right
            // away.
            _simpleToolbar = new SimpleToolbar(_toolsVm);
            _simpleToolbar.Create();
            _toolsVm.SwitchToToolMode(_simpleToolbar.DefaulToolMode, true, true);
        }

        public void HideVideoFromImagesToolBar()
        {
            // Does nothing if the toolbar was never shown.
            _simpleToolbar?.Destroy();
        }

        #region Privates

        /// <summary>
        /// Upgrades data older than the current version: it fills CurrentToolMode and
        /// PropertyToolModes from the stored properties, adds a Favorites tool when none exists and
        /// converts output item ids.
        /// </summary>
        private void UpdateLegacyData(ToolsData data)
        {
            if (data.Version < _currentToolsDataVersion)
            {
                if (data.CurrentGlobalProperties != null)
                    data.CurrentToolMode = data.CurrentGlobalProperties.ToolMode;
                if (data.Properties != null)
                    data.PropertyToolModes = data.Properties.Select(x => x.ToolMode).ToList();
                if (data.ToolBarItems != null)
                {
                    if (data.ToolBarItems.All(x => x.ToolMode != ToolMode.Favorites))
                    {
                        // Favorites goes right after the first spacer; with no spacer FindIndex
                        // gives -1, so the index becomes 0 and it goes first. With a spacer at 4,
                        // it is inserted at 5.
                        var index = data.ToolBarItems.FindIndex(0, x => x.ItemType == ToolBarItemType.Spacer) + 1;
                        data.ToolBarItems.Insert(index.Clamp(0, data.ToolBarItems.Count),
                            new ToolBarItemVm
                            {
                                ItemType = ToolBarItemType.Tool,
                                ToolMode = ToolMode.Favorites
                            });
                    }
                    data.ToolBarItems.Where(x => x.ItemType == ToolBarItemType.Output).ForEach(x => x.OutputId = _outputManager.ConvertIdToOutputId(x.OutputId));
                }
            }
        }

        private static List<ToolBarItemVm> FilterCursorToolItems(List<ToolBarItemVm> items)
        {
            // Cursor items are kept only when a feature switch is resolved and reports CursorTool
            // enabled; in that case the same list is returned. Otherwise a new list without Cursor
            // items is returned.
            return DependencyContainer.Resolve<SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch>()?.IsFeatureEnabled(SnagitCommonDotNet.FeatureSwitch.SwitchedFeature.CursorTool) ?? false
                ? items
                : items.Where(x => x.ToolMode != ToolMode.Cursor).ToList();
        }

        #endregion
    }
}
