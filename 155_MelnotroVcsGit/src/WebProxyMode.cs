/*
 * Lists the proxy choices: a direct connection, a proxy without credentials, or a proxy with
 * credentials.
 */
namespace Melnotro.Vcs.Git
{
    internal enum WebProxyMode
    {
        NoProxy,
        ProxyNoAuth,
        ProxyWithAuth,
    }
}
