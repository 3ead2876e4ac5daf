using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Obfuscation
{
    /// <summary>
    /// AllowMultiple lets several instances sit on one target. Inherited = false keeps them off
    /// derived types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
    [ComVisible(true)]
    internal sealed class ObfuscationOptionsAttribute : Attribute
    {
        private bool applyToMembers;
        private bool exclude;
        private bool strip;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObfuscationOptionsAttribute()
        {
        }

        /// <summary>
        /// Runs ObfuscatorHelpers.Initialize once, before any member of this type is first used.
        /// </summary>
        static ObfuscationOptionsAttribute()
        {
            ObfuscatorHelpers.Initialize();
        }

        /// <summary>
        /// The getters here always return true whatever was assigned. The setters discard the
        /// value, so the private fields are never set or read.
        /// </summary>
        public bool ApplyToMembers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool Exclude
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool StripAfterObfuscation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
    }
}
