/*
 * Lets managed code create the shell's COM object and call its one method through the interface;
 * the runtime supplies the method body.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The Windows shell's "Set program associations" dialog (COM class ApplicationAssociationRegistrationUI).</summary>
    [ComImport]
    [Guid("1968106d-f3b5-44cf-890e-116fcb9ecef1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ApplicationAssociationRegistrationUI : IApplicationAssociationRegistrationUI
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as the int instead of throwing it, so callers must check
        /// it; zero means success.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int LaunchAdvancedAssociationUI([MarshalAs(UnmanagedType.LPWStr)] string pszAppRegName);
    }
}
