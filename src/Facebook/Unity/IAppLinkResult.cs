using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    /// <summary>
    /// Result from deep linking into the app through Facebook.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets URL.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Gets target URL.
        /// </summary>
        string TargetUrl { get; }

        /// <summary>
        /// Gets `ref` parameter value.
        /// </summary>
        string Ref { get; }

        /// <summary>
        /// Gets extras parameters.
        /// </summary>
        IDictionary<string, object> Extras { get; }
    }
}
