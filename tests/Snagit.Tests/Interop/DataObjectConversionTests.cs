/*
 * Round-trips managed data objects through Module1's conversions to native structures and back.
 * The checks cover every value, the order of a string list including empty strings, and null
 * handling. The class is unsafe because the native side is reached through pointers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SnagitCommonDotNet.Outputs;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>008's data-object conversions: a managed 007 object sent to the native layout and back keeps its values.</summary>
    public unsafe class DataObjectConversionTests
    {
        [Fact]
        public void DocumentInfoRoundTripKeepsEveryValue()
        {
            // Values include a path with a space, a fractional file size and a name with non-ASCII
            // characters, which the string conversion must keep.
            var source = new DocumentInfo
            {
                FilePath = @"C:\Users\me\Pictures\capture 1.png",
                Dimensions = new Size(1920, 1080),
                FileSize = 245760.5,
                IsImage = true,
                IsAnimatedGif = false,
                IsVideo = true,
                DurationInSeconds = 42,
                ShouldCleanupFile = true,
                ThumbnailHandle = new IntPtr(0x1234),
                DocumentName = "capture 1 – résumé"
            };

            GeneratedClasses.CDocumentInfo* native = Module1.ToNativeDocumentInfo(source);
            DocumentInfo back = Module1.ToManagedDocumentInfo(native);

            // The managed object coming back is a new instance, not the original.
            Assert.NotSame(source, back);
            Assert.Equal(source.FilePath, back.FilePath);
            Assert.Equal(source.Dimensions, back.Dimensions);
            Assert.Equal(source.FileSize, back.FileSize);
            Assert.Equal((source.IsImage, source.IsAnimatedGif, source.IsVideo, source.ShouldCleanupFile),
                         (back.IsImage, back.IsAnimatedGif, back.IsVideo, back.ShouldCleanupFile));
            Assert.Equal(source.DurationInSeconds, back.DurationInSeconds);
            Assert.Equal(source.ThumbnailHandle, back.ThumbnailHandle);
            Assert.Equal(source.DocumentName, back.DocumentName);
            // Reads the native FilePath directly and checks that its full length survived.
            Assert.Equal(source.FilePath.Length, Module1.CreateStringFromComString(&native->FilePath).Length);
        }

        [Fact]
        public void StringListContainerRoundTripKeepsOrderAndEmptyStrings()
        {
            var values = new List<string> { ".png", ".jpg", "", ".gif", ".bmp", ".tif", ".webp" };
            GeneratedClasses.CStringListContainer* native = Module1.ToNativeStringListContainer(new StringListContainer { Values = values });

            // The distance from First to Last equals the element count, so the native range holds
            // all seven strings, the empty one included.
            Assert.Equal(values.Count, (int)(native->Values.Last - native->Values.First));
            Assert.Equal(values, Module1.ToManagedStringListContainer(native).Values);

            // A container with no values set comes back as an empty list.
            GeneratedClasses.CStringListContainer* empty = Module1.ToNativeStringListContainer(new StringListContainer());
            Assert.Empty(Module1.ToManagedStringListContainer(empty).Values);
        }

        [Fact]
        public void NullStaysNullBothWays()
        {
            // Pointers cannot be boxed into the object that Assert.Null takes, so the native
            // results are compared with == instead.
            Assert.True(Module1.ToNativeDocumentInfo(null) == null);
            Assert.Null(Module1.ToManagedDocumentInfo(null));
            Assert.True(Module1.ToNativeStringListContainer(null) == null);
            Assert.Null(Module1.ToManagedStringListContainer(null));
            Assert.True(Module1.ToNativeEffectSettings(null) == null);
        }
    }
}
