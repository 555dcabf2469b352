// Stand-in for the namespace of Unity's standard assets that FPSInputController names in a using
// directive; nothing from it is called, so it is empty.
namespace UnityStandardAssets.CrossPlatformInput {
}
