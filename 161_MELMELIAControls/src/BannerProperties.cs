using System;
using System.Drawing;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Defines the appearance and content of a <see cref="BannerPanel"/>
	/// <para>Note that when <see cref="UseLinks"/> is enabled, <see cref="Text"/> has special syntax and
	/// should be created using <see cref="CreateForLinkableWarning"/>.</para>
	/// </summary>
	public readonly struct BannerProperties
	{
		public Font? Font { get; }
		public FormattableString? Text { get; }
		public Color BackColour { get; }
		public Color ForeColour { get; }
		public bool StartVisible { get; }
		public bool WrapText { get; }
		/// <summary>
		/// When true, <see cref="Text"/> should use <see cref="LinkFormatter"/> and have [n~link text] format syntax
		/// </summary>
		public bool UseLinks { get; init; }

		/// <summary>
		/// UseLinks is not a constructor parameter; it starts false unless it is set through the
		/// init accessor.
		/// </summary>
		public BannerProperties( FormattableString text, Color foreColour, Color backColour, Font? font , bool startVisible, bool wrapText )
		{
			BackColour = backColour;
			ForeColour = foreColour;
			Font = font;
			Text = text;
			StartVisible = startVisible;
			WrapText = wrapText;
		}

		/// <summary>
		/// Gets an empty set of banner panel propertiets
		/// </summary>
		public static BannerProperties Empty => default;

		/// <summary>
		/// Create properties for a <see cref="BannerPanel"/> to be used as a warning in a form, with default colours
		/// </summary>
		public static BannerProperties CreateForWarning( string text, bool wrapText = true, bool startVisible = false ) =>
			new( $"{text}",
				 SystemColors.ControlText,
				 SystemColors.Info,
				 new Font( "Microsoft Sans Serif", 9.75f ),
				 startVisible,
				 wrapText );

		/// <summary>
		/// Create properties for a <see cref="BannerPanel"/> to be used as a warning in a form that has [n~link text]
		/// links syntax enabled
		/// </summary>
		public static BannerProperties CreateForLinkableWarning( FormattableString text, bool wrapText = true, bool startVisible = false ) =>
			new( text,
				 SystemColors.ControlText,
				 SystemColors.Info,
				 new Font( "Microsoft Sans Serif", 9.75f ),
				 startVisible,
				 wrapText ) { UseLinks = true };
	}
}
