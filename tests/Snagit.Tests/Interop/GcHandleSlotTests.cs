/*
 * Exercises the GC-handle slots through which native structures hold managed objects. A proxy slot
 * goes from empty through allocation with a null target, two target swaps and a free. An
 * auto-handle slot is reset to the object it already holds, then to a new one. Slots are passed by
 * address because the Module1 helpers take pointers to them.
 */
using System;
using System.Runtime.InteropServices;
using SnagitCommonDotNet;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The gcroot slots through which native objects hold managed ones.</summary>
    public unsafe class GcHandleSlotTests
    {
        private sealed class Toaster : IToasterInterop, IDisposable
        {
            public bool Disposed;
            public void ShowToaster(string title, string body, IntPtr iconHandle, string clipboardStr) { }
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void ProxySlotIsSetReplacedAndFreed()
        {
            ScreencastProxyHandle slot = default;
            var first = new SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type();
            var second = new SnagitCommonInterop.CScreencastInfoDialog.delegate_proxy_type();

            Module1.AllocateNullScreencastProxyHandle(&slot);
            Assert.NotEqual(IntPtr.Zero, slot.Handle);
            Assert.Null(Module1.GetScreencastProxyTarget(&slot));

            Module1.SetScreencastProxyTarget(&slot, first);
            Assert.Same(first, Module1.GetScreencastProxyTarget(&slot));
            // Setting again reuses the same slot, and the getter returns only the latest target.
            Module1.SetScreencastProxyTarget(&slot, second);
            Assert.Same(second, Module1.GetScreencastProxyTarget(&slot));

            Module1.FreeScreencastProxyHandle(&slot);
            Assert.Equal(IntPtr.Zero, slot.Handle);
        }

        [Fact]
        public void AutoHandleReplaceDisposesTheOldTarget()
        {
            var old = new Toaster();
            var replacement = new Toaster();
            msclr.ToasterAutoHandle slot = new msclr.ToasterAutoHandle { Handle = GCHandle.ToIntPtr(GCHandle.Alloc(old)) };

            // Resetting to the object the slot already holds leaves it undisposed; only a switch
            // to another object disposes the old one.
            Module1.ResetHandle(&slot, old);
            Assert.False(old.Disposed);

            Module1.ResetHandle(&slot, replacement);
            Assert.True(old.Disposed);
            // The auto-handle slot is read through a ToasterHandleData pointer, a reinterpretation
            // of the same memory.
            Assert.Same(replacement, Module1.GetHandleTarget((ToasterHandleData*)&slot));

            // The test allocated this handle itself, and a GCHandle stays alive until freed, so it
            // is released here.
            GCHandle.FromIntPtr(slot.Handle).Free();
        }
    }
}
