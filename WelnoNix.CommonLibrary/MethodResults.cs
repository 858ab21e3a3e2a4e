/*
 * Defines integer result codes for reporting a method's outcome.
 */
namespace WelnoNix.CommonLibrary
{
    public enum MethodResults
    {
        Success = 1,
        /// <summary>
        /// Negative, unlike the positive success code.
        /// </summary>
        NoWritePermission = -100
    }
}
