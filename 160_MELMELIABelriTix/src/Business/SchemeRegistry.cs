/*
 * Builds a map from scheme name to handler factory out of the container's metadata, and serves as
 * CEF's scheme handler factory for a browser once Register is called; disposing it unregisters it
 * again.
 */
using System;
using System.Collections.Generic;
using Autofac.Core;
using CefSharp;
using MELMELIA.Controls.Browser;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Help)]
  internal class SchemeRegistry : ISchemeHandlerFactory, IDisposable
  {
    public SchemeRegistry(IEnumerable<Autofac.Features.Metadata.Meta<Func<IResourceHandler>>> handlers)
    {
      foreach (var handler in handlers)
      {
        foreach (var scheme in handler.GetSchemes())
        {
          // A later handler that declares the same scheme replaces an earlier one.
          m_factories[scheme] = handler.Value;
        }
      }
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!m_isDisposed && disposing)
      {
        CefInitialisationManager.UnregisterBelriTixBrowserSchemes(this);
      }

      m_isDisposed = true;
    }

    public void Register(IBrowser browser)
    {
      CefInitialisationManager.RegisterBelriTixBrowserSchemes(browser, this);
    }

    IResourceHandler ISchemeHandlerFactory.Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
    {
      if (m_factories.TryGetValue(schemeName, out var handlerFactory))
      {
        try
        {
          // Each request gets a new handler from the factory; null is returned for an unknown
          // scheme or when creating the handler throws ObjectDisposedException.
          return handlerFactory();
        }
        catch (ObjectDisposedException)
        {
        }
      }

      return null;
    }

    private readonly Dictionary<string, Func<IResourceHandler>> m_factories = new Dictionary<string, Func<IResourceHandler>>();
    private bool m_isDisposed;
  }
}
