/*
 * Declares BuildInfo, whose constructor and static Initialize both have empty bodies and do
 * nothing.
 */
using System.Runtime.CompilerServices;

namespace BuildSupport
{
internal class BuildInfo
{
  private static bool _initialized;
  [MethodImpl(MethodImplOptions.NoInlining)] public BuildInfo()
  {
  }
  [MethodImpl(MethodImplOptions.NoInlining)] internal static void Initialize()
  {
  }
}
}
