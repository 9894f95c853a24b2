using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using MELMELIA.IO;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Image feature.
    /// </summary>
    public class ImageFeature : Feature {
        /// <summary>
        /// The stream source is kept as a delegate, so the image content is read only when
        /// OpenStream is called.
        /// </summary>
        private readonly Func<Stream> m_reader;
        /// <inheritdoc/>
        public override string Name => "Image";
        /// <summary>Overall size.</summary>
        public SizeF Size { get; }
        /// <summary>Affine transform array representing translation, reflection, rotation and scaling.</summary>
        public Matrix Transform { get; }
        /// <summary>Global bright and dark values.</summary>
        public Opacity Opacity { get; }
        /// <summary/>
        public ImageFeature(SizeF size, Matrix transform, Opacity opacity, Func<Stream> reader) : base(Symbols.Null, Orientation.None) {
            // Images have no symbol and no orientation; placement comes from Transform instead.
            Size = size;
            Transform = transform;
            Opacity = opacity;
            m_reader = reader;
        }
        /// <summary/>
        public ImageFeature(SizeF size, Matrix transform, Opacity opacity, string filename) : this(size, transform, opacity, () => ReadFile(filename)) { }
        /// <summary>
        /// Returns a stream to read bitmap content of image feature.
        /// </summary>
        /// <returns>Can throw if file does not exist.</returns>
        public Stream OpenStream() => m_reader();
        /// <summary>
        /// File errors occur at open time, not when the feature is built, and are routed through
        /// the shared IO wrapper.
        /// </summary>
        private static Stream ReadFile(string filename) => IoHelpers.WrapIoExceptions(() => File.OpenRead(filename), null);
    }
}
