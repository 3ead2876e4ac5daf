/*
 * Declares an internal class whose constructor and static Prepare method are empty and are marked
 * never to be inlined.
 */
using System.Runtime.CompilerServices;

namespace Helpers
{
    internal class EmptyHelper
    {
        static bool prepared;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EmptyHelper()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Prepare()
        {
        }
    }
}
