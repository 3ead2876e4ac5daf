using System.Runtime.CompilerServices;

namespace Obfuscation
{
    internal partial class ObfuscatorHelpers
    {
        /// <summary>
        /// The obfuscator's initialisation call: nothing to initialise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }

    internal static class ObfuscatorInitializer
    {
        /// <summary>
        /// The obfuscator's initialisation call: nothing to initialise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }
}
