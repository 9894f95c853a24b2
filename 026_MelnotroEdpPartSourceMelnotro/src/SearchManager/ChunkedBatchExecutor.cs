using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Alnevio.Exceptions;
using Melnotro.Alnevio.System;
using Melnotro.Edp.PartSource.Melnotro.Exceptions;

namespace Melnotro.Edp.PartSource.Melnotro.SearchManager
{
    /// <summary>
    /// Splits the descriptors into chunks, sends one request per chunk (all chunks at once) and
    /// joins the parsed answers. A chunk whose request does not validate is not sent.
    /// </summary>
    internal abstract class ChunkedBatchExecutor<TDescriptor, TResult, TRequest, TResponse>
    {
        protected virtual int ChunkSize => 50;

        public async Task<IDictionary<TDescriptor, TResult>> RunAsync(IEnumerable<TDescriptor> descriptors, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var chunks = descriptors.ToList().ChunkBy(ChunkSize);
            var answers = await Task.WhenAll(chunks.Select(chunk => RunChunkAsync(chunk, cancellationToken))).ConfigureAwait(false);

            var result = new Dictionary<TDescriptor, TResult>();
            foreach (var pair in answers.SelectMany(a => a))
            {
                result[pair.Key] = pair.Value;
            }
            return result;
        }

        private async Task<IEnumerable<KeyValuePair<TDescriptor, TResult>>> RunChunkAsync(List<TDescriptor> chunk, CancellationToken cancellationToken)
        {
            var request = MakeRequest(chunk);
            if (!ValidateRequest(request))
            {
                return Enumerable.Empty<KeyValuePair<TDescriptor, TResult>>();
            }

            TResponse response;
            try
            {
                response = await Task.Run(() => Execute(request), cancellationToken).ConfigureAwait(false);
            }
            catch (AlnevioRequestException exception)
            {
                throw new InvalidRequestException(exception.Message, exception);
            }

            return ParseResponse(chunk, response);
        }

        protected abstract TRequest MakeRequest(IEnumerable<TDescriptor> descriptors);

        protected virtual bool ValidateRequest(TRequest request)
        {
            return request != null;
        }

        protected abstract TResponse Execute(TRequest request);

        protected abstract IEnumerable<KeyValuePair<TDescriptor, TResult>> ParseResponse(IEnumerable<TDescriptor> descriptors, TResponse response);
    }
}
