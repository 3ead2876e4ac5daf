using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Obfuscation
{
    internal partial class ObfuscatorHelpers
    {
        /// <summary>
        /// NoInlining keeps each wrapper a separate call frame. The casts throw
        /// InvalidCastException when the argument is not the expected type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static uint ToUInt32(int e)
        {
            // Convert.ToUInt32 throws OverflowException for a negative e, unlike an unchecked
            // cast.
            return Convert.ToUInt32(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFrameMethod(object e)
        {
            return ((System.Diagnostics.StackFrame)e).GetMethod();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetMetadataToken(object e)
        {
            return ((MemberInfo)e).MetadataToken;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSortedListItem(object e, object m)
        {
            // The SortedList indexer returns null when the key is absent and throws on a null key.
            return ((SortedList)e)[m];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeArray(object e, RuntimeFieldHandle m)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((Array)e, m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RemoveSortedListItem(object e, object m)
        {
            ((SortedList)e).Remove(m);
        }

        internal static bool ReturnTrue()
        {
            return true;
        }

        internal static bool ReturnFalse()
        {
            return false;
        }
    }
}
