/*
 * COM interface based on IUnknown with one method; PreserveSig hands back the HRESULT as an int
 * instead of throwing, and the name marshals as a wide string.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace SnagitCommonDotNet.Utilities
{
    [Guid("1f76a169-f994-40ac-8fc8-0959e8874710")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IApplicationAssociationRegistrationUI
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int LaunchAdvancedAssociationUI([MarshalAs(UnmanagedType.LPWStr)]string pszAppRegName);
    }
}
