/*
 * Enums for BType and WinTarget; their zero members are the unset defaults.
 */
namespace WelnoNix.Settings
{
    public enum BuildType
    {
        Standard = 0,
    }

    public enum OsTarget
    {
        x86 = 0,
        x64 = 1
    }
}
