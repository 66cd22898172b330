/*
 * The explicit values equal the Win32 ShowWindow command codes, so casting a member to int gives
 * that code.
 */
namespace Genesis.Utility
{
    public enum ShowWindowCommand
    {
        Hide = 0,
        Normal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        ShowNoActivate = 4,
        ShowActivate = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNA = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimize = 11
    }
}
