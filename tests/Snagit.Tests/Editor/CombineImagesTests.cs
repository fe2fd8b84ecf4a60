/*
 * Resolves CombineImagesInterop from the editor test container, with host interfaces replaced by
 * HostFake recorders. It checks the stored combine settings, the template gallery rules and the
 * section popups. The constructor points every ISnagitPaths directory at a per-test temp folder,
 * so settings JSON written through the container's ISettingsSerializer lands where the interop
 * reads it. Tests then inspect the recorded host calls and the files in that folder, and Dispose
 * removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using EditorDotNet.CombineImages;
using EditorDotNet.CombineImages.ViewModels;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>
    /// Combine images into a template: the host's ICombineImagesInterop, the stored settings JSON, the gallery rules and
    /// the section popups. Template files (.snagt) are not read here: Newtonsoft reflects over the template view models,
    /// whose ThumbnailSource is a WPF BitmapSource, and Mono crashes loading that signature.
    /// </summary>
    [Collection(EditorContainerCollection.Name)]
    public sealed class CombineImagesTests : IDisposable
    {
        /// <summary>
        /// The body section's id in braced form, matching Guid.ToString("B") so it can be compared
        /// with SelectedSectionId.
        /// </summary>
        private const string Body = "{22222222-2222-2222-2222-222222222222}";

        private readonly string _root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));
        private readonly SnagitDependencyContainerAdapter _container;
        private readonly HostFake _messageBoxes;
        private readonly HostFake _combineHost;
        private readonly HostFake _sectionHost;

        public CombineImagesTests()
        {
            Directory.CreateDirectory(_root);
            _container = EditorTestHost.Start();
            // Members whose names end in Directory return the temp root; all others return null.
            _container.RegisterInstance(HostFake.Of<ISnagitPaths>(out _, (m, a) => m.Name.EndsWith("Directory") ? _root : null));
            _container.RegisterInstance(HostFake.Of<IMessageBoxFactory>(out _messageBoxes));
            _container.RegisterInstance(HostFake.Of<ICombineImagesController>(out _combineHost));
            _container.RegisterInstance(HostFake.Of<ITemplateSectionController>(out _sectionHost));
        }

        /// <summary>
        /// Cast to the concrete type to reach members such as StoredSettings that the tests call.
        /// </summary>
        private CombineImagesInterop Interop => (CombineImagesInterop)_container.Resolve<ICombineImagesInterop>();

        public void Dispose()
        {
            // An IOException during cleanup is swallowed so it cannot fail a passed test.
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        [Fact]
        public void ShippedSettingsServeUntilTheUserSavesThenTheSavedOnesReachTheHost()
        {
            // The container hands back the same instance each time, so settings written later
            // reach this interop.
            Assert.Same(Interop, _container.Resolve<ICombineImagesInterop>());
            var shipped = Interop.StoredSettings();
            // With no saved file, the shipped values are Arial, steps on and fill-the-drop-zone
            // scaling.
            Assert.Equal(("Arial", true, DropZoneImageScaleType.FillEntireDropZone), (shipped.FontFamily, shipped.AddSteps, shipped.DropZoneImageScale));

            var settings = CombineImagesInterop.DefaultSettings();
            settings.FontFamily = "Verdana";
            settings.DropZoneImageScale = DropZoneImageScaleType.FitEntireImage;
            // Writes CombineDialogProperties.json into the temp root through the serializer whose
            // output the interop then reads.
            _container.Resolve<ISettingsSerializer<CombineImagesLayoutParameters>>().Serialize(CombineImagesLayoutParameters.CombineJsonFileName, settings);
            // Pushes the stored scale to the host, producing exactly one recorded call that
            // carries FitEntireImage.
            Interop.InitializeDropZoneImageScale();

            Assert.Equal("Verdana", Interop.StoredSettings().FontFamily);
            Assert.True(File.Exists(Path.Combine(_root, "CombineDialogProperties.json")));
            Assert.Equal(new object[] { DropZoneImageScaleType.FitEntireImage }, _combineHost.Calls.Single().Args);
        }

        [Theory]
        [InlineData("absent.snagt")]
        [InlineData("")]
        public void TemplateThatCannotBeFoundLoadsNothing(string name)
        {
            // Both a missing file and an empty name give null rather than an exception.
            Assert.Null(Interop.LoadTemplate(name));
        }

        [Theory]
        [InlineData("{\"FontFamily\":\"Arial\",\"DropZoneImageScale\":\"FromANewerVersion\"}")]
        [InlineData("{\"FontFamily\":\"Arial\"}")]
        public void UnknownOrMissingDropZoneScaleFillsTheDropZone(string json)
        {
            // An unrecognized enum string and an absent field both fall back to
            // FillEntireDropZone.
            Assert.Equal(DropZoneImageScaleType.FillEntireDropZone, JsonConvert.DeserializeObject<CombineImagesLayoutParameters>(json).DropZoneImageScale);
        }

        [Fact]
        public void InvalidStoredSettingsAreIgnored()
        {
            // An empty FontFamily makes the file invalid, so StoredSettings returns null and no
            // scale is sent to the host.
            File.WriteAllText(Path.Combine(_root, "CombineDialogProperties.json"), "{\"FontFamily\":\"\",\"Layout\":\"Landscape\"}");

            Assert.Null(Interop.StoredSettings());
            Interop.InitializeDropZoneImageScale();
            Assert.Empty(_combineHost.Calls);
        }

        [Fact]
        public void DialogJsonPropertiesTakeTheTemplateParametersAndWriteBack()
        {
            var parameters = new CombineImagesTemplateParameters { Layout = CanvasLayout.Landscape, FontFamily = "Arial", FontARGBColor = "#FF000000", CanvasARGBColor = "#FFFFFFFF", StepARGBColor = "#FFFF0000", AddSteps = true };

            // Round-trips through JSON: layout, step colour and the steps flag must survive, and
            // properties built from null parameters are invalid.
            var json = JsonConvert.SerializeObject(new CombineDialogJsonProperties(parameters));
            var read = JsonConvert.DeserializeObject<CombineDialogJsonProperties>(json);

            Assert.True(read.IsValid());
            Assert.Equal((CanvasLayout.Landscape, "#FFFF0000", true), (read.Layout, read.StepARGBColor, read.AddSteps));
            Assert.False(new CombineDialogJsonProperties(null).IsValid());
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("1.0", true)]
        [InlineData("7.0", true)]
        [InlineData("7.1", false)]
        [InlineData("8.0", false)]
        public void TemplatesNewerThanTheSupportedVersionAreNotCompatible(string version, bool compatible)
        {
            // Null and versions up to 7.0 are compatible; 7.1 and above are not.
            var template = new TemplateGalleryItemVm { TemplateVersion = version == null ? null : Version.Parse(version) };

            Assert.Equal(compatible, template.IsCompatible);
        }

        [Fact]
        public void LayoutTemplatesWithoutADropZoneCountTakeAnyNumberOfImages()
        {
            // A layout-era template with no count accepts int.MaxValue images, a 1.0 template
            // reports 0, and an explicit count of 3 is kept.
            Assert.Equal(int.MaxValue, new TemplateGalleryItemVm { TemplateVersion = TemplateVersions.LayoutsIntroduced }.NumberOfSupportedImages);
            Assert.Equal(0, new TemplateGalleryItemVm { TemplateVersion = new Version(1, 0) }.NumberOfSupportedImages);
            Assert.Equal(3, new TemplateGalleryItemVm { TemplateVersion = new Version(3, 0), NumberOfSupportedImages = 3 }.NumberOfSupportedImages);
        }

        [Fact]
        public void GalleryOrderSortsByTitleAndPutsTheSubFilterCategoryLast()
        {
            var items = new[] { ("b", "Fun"), ("c", "Steps"), ("A", "Fun"), ("a", "Frames") }
                .Select(t => new TemplateGalleryItemVm { Title = t.Item1, Category = t.Item2 }).ToList();

            items.Sort(new TemplateGalleryItemVmComparer("Fun"));

            // Trace: a (Frames) and c (Steps) sort first by title, then the Fun category comes
            // last, with A before b.
            Assert.Equal(new[] { "a", "c", "A", "b" }, items.Select(t => t.Title));
            // Comparing with null yields 0.
            Assert.Equal(0, new TemplateGalleryItemVmComparer("Fun").Compare(items[0], null));
        }

        [Fact]
        public void TemplateErrorsAreShownToTheUser()
        {
            Interop.ShowTemplateError(new List<string> { "One", "Two" });
            Interop.ShowTemplateObjectError("Three");

            // Only the first argument of each CreateMessageBox call is checked, which is the
            // formatted message text.
            Assert.Equal(new[] { "These templates could not be read: One, Two.", "Some objects of the template \"Three\" could not be added." },
                _messageBoxes.Calls.Where(c => c.Method == nameof(IMessageBoxFactory.CreateMessageBox)).Select(c => (string)c.Args[0]));
        }

        [Fact]
        public void AddingASectionPicksTheClickedSection()
        {
            // This section has no graphics, so its DropZoneCount stays 0, while the body's single
            // DropZone graphic gives 1.
            var header = new TemplateSectionVm { SectionId = "{11111111-1111-1111-1111-111111111111}", SectionType = "SectionTypeHeader" };
            var body = new TemplateSectionVm
            {
                SectionId = Body,
                SectionType = "SectionTypeBody",
                SectionGraphics = new List<TemplateSectionGraphicVm> { new TemplateSectionGraphicVm { ToolMode = ToolsManager.ToolMode.DropZone } }
            };
            var popup = new AddSectionPopupVm(new ObservableCollection<TemplateSectionVm> { header, body });
            var selected = 0;
            popup.SectionSelected += (s, e) => selected++;

            popup.SectionClickedCommand.Execute(body);
            // A null parameter raises no SectionSelected, so the count stays 1 and the body
            // remains selected.
            popup.SectionClickedCommand.Execute(null);

            Assert.Equal((1, Body), (selected, popup.SelectedSectionId.ToString("B")));
            Assert.Equal((0, 1), (header.DropZoneCount, body.DropZoneCount));
        }

        [Fact]
        public void MovingAndDuplicatingASectionReachTheHost()
        {
            // Built with the body id and the resolved section controller fake, whose calls are
            // recorded in order.
            var popup = new MoreSectionPopupVm(Body, _container.Resolve<ITemplateSectionController>());

            popup.MoveUpCommand.Execute(null);
            popup.MoveDownCommand.Execute(null);
            popup.DuplicateCommand.Execute(null);
            // Reading IsBottommostSection queries the host, which records it as IsBottomSection.
            _ = popup.IsBottommostSection;

            Assert.Equal(new[] { "MoveSection", "MoveSection", "DuplicateSection", "IsBottomSection" }, _sectionHost.Calls.Select(c => c.Method));
            // The flag after the id is true for move up and false for move down.
            Assert.Equal(new object[] { Body, true }, _sectionHost.Calls[0].Args);
            Assert.Equal(new object[] { Body, false }, _sectionHost.Calls[1].Args);
        }
    }
}
