/*
 * Framework enums for platform and view state, plus a parameterless initializer delegate.
 */
using System.Runtime.CompilerServices;
namespace galrerel
{
    public enum Platform
    {
        /// <summary>
        /// Later members count up from 0, so ALL equals 9.
        /// </summary>
        UNKNOWN = 0,
        ANDROID,
        IOS,
        WINDOWS_PHONE_8,
        WINDOWS_RT,
        LINUX,
        PS4,
        XBOX_ONE,
        EDITOR,
        ALL
    }
    public enum ViewState
    {
        VIEWSTATE_FULLSCREEN = 0,
        VIEWSTATE_FILLED,
        VIEWSTATE_SNAPPED
    }
    public delegate void initializerFunc();
}
