using System;
using Obfuscation;
using System.Security;
using System.Runtime.CompilerServices;

namespace MetadataResolution
{
    /// <summary>
    /// Turns metadata tokens into runtime type and field handles, resolved against the first module
    /// of this assembly.
    /// </summary>
    internal class MetadataTokenResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
            ObfuscatorInitializer.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            ObfuscatorHelpers.Initialize();
            ObfuscatorInitializer.Initialize();
            // Only the first module is used, so every token passed in must come from that module's
            // metadata tables.
            MetadataTokenResolver.moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;
        }

        internal static ModuleHandle moduleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            // A token that does not name a type in that module makes this call throw.
            return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
    }
}
