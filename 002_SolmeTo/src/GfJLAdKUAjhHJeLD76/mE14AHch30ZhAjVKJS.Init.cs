using System.Runtime.CompilerServices;

namespace GfJLAdKUAjhHJeLD76
{
    internal partial class mE14AHch30ZhAjVKJS
    {
        /// <summary>
        /// The obfuscator's initialisation call: nothing to initialise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void nHBsu0lme()
        {
        }
    }
}

namespace a
{
    internal static class h
    {
        /// <summary>
        /// The obfuscator's initialisation call: nothing to initialise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SLV0fFIsptsZtjvFft17()
        {
        }
    }
}
