using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;
using PartCatalog.Contracts;

namespace LibraryMigrator.Engine.Services
{
    /// <summary>
    /// PartCatalog 서비스 WCF 채널 객체 팩토리
    /// </summary>
    public class PartCatalogService : IDisposable
    {
        /// <summary>
        /// 팩토리 캐시
        /// </summary>
        private static readonly ConcurrentDictionary<string, ChannelFactory<IPartCatalogService>> CacheOfFactories = new ConcurrentDictionary<string, ChannelFactory<IPartCatalogService>>();

        /// <summary>
        /// URL 서버 주소
        /// </summary>
        private readonly string address;

        /// <summary>
        /// 전송 프로토콜 바인딩 객체
        /// </summary>
        private readonly Binding binding;

        /// <summary>
        /// 객체 해제 여부
        /// </summary>
        private bool disposed;

        /// <summary>
        /// communication channel for a service contract
        /// </summary>
        private IPartCatalogService channel;

        /// <summary>
        /// 단순 락킹을 위한 객체
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="urlAddress">URL 서버 주소</param>
        /// <param name="binding">전송 프로토콜 바인딩</param>
        public PartCatalogService(string urlAddress, Binding binding)
        {
            this.address = urlAddress;
            this.binding = binding;
        }

        /// <summary>
        /// communication channel for a service contract
        /// </summary>
        public IPartCatalogService Channel
        {
            get
            {
                if (this.disposed)
                {
                    // Checked before taking the lock, so a Dispose running on another thread at
                    // the same moment is not covered by this check.
                    throw new ObjectDisposedException(
                        "Resource ServiceWrapper<" + typeof(IPartCatalogService) + "> has been disposed");
                }

                lock (this.lockObject)
                {
                    if (this.channel == null)
                    {
                        // 팩토리 캐싱
                        ChannelFactory<IPartCatalogService> factory = CacheOfFactories.GetOrAdd(this.address, (string s) => { return this.CreateFactory(); });

                        // 팩토리로 부터 communication channel 생성
                        this.channel = factory.CreateChannel();
                    }
                }

                return this.channel;
            }
        }

        /// <summary>
        /// 통신 채널 팩토리 생성
        /// </summary>
        /// <returns>통신 채널</returns>
        private ChannelFactory<IPartCatalogService> CreateFactory()
        {
            // The static cache keeps these factories for the life of the process; Dispose closes
            // only the channel, never the factory.
            return new ChannelFactory<IPartCatalogService>(this.binding, address);
        }

        /// <summary>
        /// 객체를 초기화하고 모든 리소스를 해제 (Closes channel)
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 객체를 초기화하고 모든 리소스를 해제 (Closes channel)
        /// </summary>
        /// <param name="disposing">true - 명시적으로 호출됨</param>
        public void Dispose(bool disposing)
        {
            // A second Dispose does nothing. Dispose(false) neither closes the channel nor marks
            // the object as disposed.
            if (!this.disposed)
            {
                if (disposing)
                {
                    lock (this.lockObject)
                    {
                        if (this.channel != null)
                        {
                            IClientChannel clientChannel = (IClientChannel)this.channel;
                            try
                            {
                                if (clientChannel.State == CommunicationState.Faulted)
                                {
                                    clientChannel.Abort();
                                }
                                else
                                {
                                    clientChannel.Close();
                                }
                            }
                            catch (CommunicationException)
                            {
                                clientChannel.Abort();
                            }
                            catch (TimeoutException)
                            {
                                clientChannel.Abort();
                            }
                        }
                    }

                    this.channel = null;
                    this.disposed = true;
                }
            }
        }
    }
}
