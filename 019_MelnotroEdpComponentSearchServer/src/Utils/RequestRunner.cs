/*
 * Starts delegates on the default task scheduler through Task.Factory.StartNew and returns tasks
 * for their results.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
 /// <inheritdoc />
 public class RequestRunner
 {
  /// <inheritdoc />
  public Task<TResult> ExecuteAsync<TParam, TResult>(Func<TParam, CancellationToken, TResult> func, TParam parameter, CancellationToken cancellationToken)
  {
   // The token only stops a task that has not started yet; work already running must check the
   // token itself.
   return Task.Factory.StartNew(o => 
    func((TParam)o, cancellationToken), parameter, cancellationToken);
  }

  /// <inheritdoc />
  public Task<TResult> ExecuteAsync<TResult>(Func<TResult> func)
  {
   return Task.Factory.StartNew(func);
  }
 }
}
