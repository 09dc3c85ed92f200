/*
 * Contract for manager objects that release their resources through Dispose.
 */
using System.Runtime.CompilerServices;

namespace miberen
{
    public interface IManager
    {
        void Dispose();
    }
}
