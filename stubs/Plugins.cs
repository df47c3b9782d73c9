// Stand-in: empty namespaces of two plug-ins that the scripts name in a using line and call nothing in.
namespace JsonFx.Serialization { }
namespace UnityStandardAssets.CrossPlatformInput { }
