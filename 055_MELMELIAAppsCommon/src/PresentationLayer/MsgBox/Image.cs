/*
 * Loads a message-box picture only when it is first needed: the first read of Width, Height or the
 * implicit conversion opens the project file through the IO context, copies it into memory and
 * decodes it with System.Drawing. If there is no image, or any read or decode step fails, the
 * result is null and both sizes read as 0. Dispose releases only the stream and bitmap that were
 * actually created.
 */
using System;
using System.Drawing;
using System.IO;
using Autofac.Features.OwnedInstances;
using MELMELIA.XJEase.Runtime;
using MELMELIA.AppsCommon.XJEase.IO;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
    [RegisterOwnedTypeAs(
        Lifetime = IoC.Lifetime.PerLifetimeScope,
        MinimumLifetimeScope = IoC.LifetimeScope.MessageBox)]
    public class Image : IDisposable
    {
        /// <summary>
        /// Its one parameter matches the constructor's second parameter, and the IProjectState
        /// argument is left for the container to supply.
        /// </summary>
        public delegate Image Factory(MessageBoxImageBase xjeaseImage);

        private readonly IIoContext m_ioContext;
        private readonly MessageBoxImageBase m_xjeaseImage;
        private readonly Lazy<System.Drawing.Image> m_image;
        /// <summary>
        /// The stream is kept as a field because an image made by Image.FromStream needs its stream
        /// to stay open for the image's whole lifetime.
        /// </summary>
        private readonly Lazy<Stream> m_stream;

        private bool m_isDisposed;

        /// <summary>
        /// Reading either size forces the lazy load; when Value is null, the size falls back to 0.
        /// </summary>
        public int Height => m_image.Value?.Height ?? 0;
        public int Width => m_image.Value?.Width ?? 0;

        // Allow this to be implicitly converted to an Image
        public static implicit operator System.Drawing.Image(Image image) => image.m_image.Value;

        public Image(IProjectState projectState, MessageBoxImageBase xjeaseImage)
        {
            m_ioContext = projectState.ProjectIo;
            m_xjeaseImage = xjeaseImage;
            m_stream = new Lazy<Stream>(CreateStream);
            m_image = new Lazy<System.Drawing.Image>(CreateImage);
        }

        /// <inheritdoc cref="IDisposable.Dispose" />
        protected virtual void Dispose(bool disposing)
        {
            // This guard skips a second call; m_isDisposed is set even when disposing is false.
            if (!m_isDisposed && disposing)
            {
                // Dispose the lazy values since we can't pass Lazy values as an IDisposable to ImageMessageBox
                if (m_stream.IsValueCreated)
                {
                    m_stream.Value?.Dispose();
                }

                // Checking IsValueCreated avoids reading and decoding the file just to dispose it.
                if (m_image.IsValueCreated)
                {
                    m_image.Value?.Dispose();
                }
            }

            m_isDisposed = true;
        }

        // Implements the dispose pattern so Autofac can dispose of the member variables
        // https://docs.microsoft.com/en-us/dotnet/api/system.idisposable.dispose?redirectedfrom=MSDN&view=net-5.0#System_IDisposable_Dispose
        public void Dispose()
        {
            Dispose(true);
        }

        private Stream CreateStream()
        {
            if (!m_xjeaseImage.HaveImage)
            {
                return null;
            }

            try
            {
                // The file is copied into a MemoryStream so the file handle closes when the using
                // block ends, while the image still has a stream to read; Position is reset to 0
                // so decoding starts at the first byte.
                using (Stream stream = m_ioContext.Open(m_xjeaseImage.ImagePath, FileAccess.Read, false))
                {
                    Stream memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                    return memoryStream;
                }
            }
            catch
            {
                // Any failure to open or copy the file is swallowed and treated like having no
                // image.
                return null;
            }
        }

        private System.Drawing.Image CreateImage()
        {
            try
            {
                // Reading m_stream here runs CreateStream at most once, however many times the
                // image is requested.
                Stream stream = m_stream.Value;
                if (stream != null)
                {
                    return System.Drawing.Image.FromStream(stream);
                }
            }
            catch
            {
                // A stream that cannot be decoded as an image also ends up as null.
                return null;
            }

            return null;
        }
    }
}
