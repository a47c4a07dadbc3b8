using System;

namespace Facebook.Unity
{
    /// <summary>
    /// HTML Method for rest calls.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// HTML GET.
        /// </summary>
        GET,

        /// <summary>
        /// HTML POST.
        /// </summary>
        POST,

        /// <summary>
        /// HTML DELETE.
        /// </summary>
        DELETE,
    }

    /// <summary>
    /// Delegate for Unity pause events.
    /// </summary>
    /// <param name="isUnityShown">
    /// Whether Unity is shown.
    /// </param>
    public delegate void HideUnityDelegate(bool isUnityShown);

    /// <summary>
    /// Facebook delegate.
    /// </summary>
    /// <param name="result">
    /// Result.
    /// </param>
    /// <typeparam name="T">
    /// The 1st type parameter.
    /// </typeparam>
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;

    /// <summary>
    /// The values are explicit, so their numbers stay fixed if members are reordered. Unknown is 0,
    /// the enum's default.
    /// </summary>
    internal enum FacebookUnityPlatform
    {
        Unknown = 0,
        Android = 1,
        IOS = 2,
        WebGL = 3,
        WebPlayer = 4
    }
}
