using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities.Wrappers;
using Unity.Interception.Utilities;
using EditorDotNet.TopPanel;
using SnagitCommonDotNet.VisualElements;
using SnagitCommonDotNet.VisualProps;
using ToolsManager;
using ToolsManager.VmTools;



namespace EditorDotNet.ToolsManager
{
    interface IToolsDataSerializer
    {
        void SaveData(ToolsData data);
        ToolsData LoadData();
        ToolsData LoadDataFromXml(string xml);
    }

    
    [CodeGeneration.Classification.DependencyResolution(typeof(IToolsDataSerializer))]
    internal sealed class ToolsDataSerializer : IToolsDataSerializer
    {
        public ToolsDataSerializer(ISnagitPaths snagitPaths, IFileAccessor fileAccessor, IOutputManager outputManager, IXmlSerializer<ToolsData> serializer)
        {
            _legacyToolsXmlFilePath = Path.Combine(snagitPaths.UserSettingsDirectory, "Tools.xml");
            _toolsXmlFilePath = Path.Combine(snagitPaths.UserSettingsDirectory, "Tools2.xml");
            _fileAccessor = fileAccessor;
            _outputManager = outputManager;
            _serializer = serializer;
        }


        public void SaveData(ToolsData data)
        {
            try
            {
                _serializer.Serialize(_toolsXmlFilePath, false, data);
            }
            catch (UnauthorizedAccessException)
            {
                
            }
        }


        public ToolsData LoadData()
        {
            ToolsData data = null;
            if (_fileAccessor.Exists(_toolsXmlFilePath))
            {
                data = DeserializeData(_toolsXmlFilePath);
            }
            else if (_fileAccessor.Exists(_legacyToolsXmlFilePath))
            {
                data = DeserializeData(_legacyToolsXmlFilePath);
                if (data != null)
                    UpdateLegacyData(data);
            }
            return data;
        }


        /// <summary>Tools data given as XML text (the host's toolbar presets); null when the text is not tools data.</summary>
        public ToolsData LoadDataFromXml(string xml)
        {
            try
            {
                using (var reader = new StringReader(xml ?? string.Empty))
                {
                    return (ToolsData)new System.Xml.Serialization.XmlSerializer(typeof(ToolsData)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private ToolsData DeserializeData(string filePath)
        {
            ToolsData data = null;
            try
            {
                data = _serializer.Deserialize(filePath);
            }
            catch (InvalidOperationException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            return data;
        }

        private void UpdateLegacyData(ToolsData data)
        {
            // Original data does not store each tool's Mode, so copy it from the current global one.
            if (data.CurrentGlobalProperties != null)
            {
                data.CurrentToolMode = data.CurrentGlobalProperties.ToolMode;
            }

            // At the time, data was held in a list of PaintPropertiesVm objects where the mode was contained
            // as a type-specific indexer (now on ToolProps).
            if (data.Properties != null)
            {
                data.PropertyToolModes = data.Properties.Select(x => x.ToolMode).ToList();
            }

            // The Favorite item didn't exist in 9.x when this tools data was used, so create one. 
            // Place it after the Spacer, or else at the front of the list.
            if (data.ToolBarItems != null)
            {
                int spacerIndex = data.ToolBarItems.FindIndex(0, x => x.ItemType == ToolBarItemType.Spacer);
                data.ToolBarItems.Insert(spacerIndex + 1, new ToolBarItemVm() { ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Favorites });

                // Local output toolbar items originally held an Editor plugin ID rather than an output ID.
                data.ToolBarItems.Where(x => x.ItemType == ToolBarItemType.Output).ForEach(x => x.OutputId = _outputManager.ConvertPluginIdToOutputId(x.OutputId));
            }
        }

        private readonly string _legacyToolsXmlFilePath;
        private readonly string _toolsXmlFilePath;
        private readonly IFileAccessor _fileAccessor;
        private readonly IOutputManager _outputManager;
        private readonly IXmlSerializer<ToolsData> _serializer;
    }
}
