/*
 * Checks whether a program executable exists; the interface is marked SecurityCritical.
 */
using System.Security;

namespace SnagitCommonDotNet.ProgramOutput
{
    [SecurityCritical]
    public interface IProgramOutputManagerController
    {
        bool ProgramExists(string executable);
    }
}
