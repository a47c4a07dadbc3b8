namespace Facebook.Unity
{
    /// <summary>
    /// Result for refreshing current access token.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets access token.
        /// </summary>
        AccessToken AccessToken { get; }
    }
}
