using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// App request result.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets request ID.
        /// </summary>
        string RequestID { get; }

        /// <summary>
        ///Gets the recipients of the app request.
        /// </summary>
        IEnumerable<string> To { get; }
    }
}
