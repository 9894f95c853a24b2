/*
 * A tree view that owner-draws each node's text and lets subscribers paint extra content just past
 * it. The constructor takes the base TreeView's private table of item handles to nodes by
 * reflection, so WndProc can map the item handle in a TVM_GETITEMRECT request back to its node and
 * set the reported right edge to the measured text width. OnDrawNode paints the background, the
 * highlight and the text, raises AnnotateNode with a point after the text, and then draws the
 * focus border. BoldFont is created on first use and disposed with the control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Win32;

namespace MELMELIA.Controls
{
	public class AnnotatedTreeView : MELMELIATreeView
	{
		public AnnotatedTreeView()
		{
			DrawMode = TreeViewDrawMode.OwnerDrawText;

			// If the private field cannot be found, an empty table is used instead, so no handle
			// lookup succeeds and item rectangles stay as the native control reports them.
			FieldInfo nodeTable = typeof( TreeView ).GetField( "nodeTable", BindingFlags.Instance | BindingFlags.NonPublic );
			if (nodeTable == null)
			{
				Trace.WriteLine( "Failed to get TreeView.nodeTable field" );
				m_nodes = new Hashtable();
			}
			else
				m_nodes = (Hashtable)nodeTable.GetValue( this );
		}

		protected override void Dispose( Boolean disposing )
		{
			if (disposing)
				m_boldFont?.Dispose();

			base.Dispose( disposing );
		}

		protected override unsafe void WndProc( ref Message m )
		{
			const int TVM_GETITEMRECT = 0x1104;

			if (m.Msg == TVM_GETITEMRECT)
			{
				// On entry the buffer at LParam holds the item handle, and the base call
				// overwrites that same buffer with the rectangle, so the handle must be read
				// first.
				IntPtr ptr = *(IntPtr*)m.LParam.ToPointer();

				TreeNode node = m_nodes[ptr] as TreeNode;
				base.WndProc( ref m );

				Rect* rect = (Rect*)m.LParam.ToPointer();
				// Only adjusts when the handle maps to a known node and the returned right edge is
				// positive.
				if (node != null && rect->Right > 0)
				{
					using (Graphics gr = CreateGraphics())
					{
						var extents = TextRenderer.MeasureText( gr,
																node.Text,
																node.NodeFont ?? Font,
																new Size( Int32.MaxValue, rect->Bottom - rect->Top ),
																NodeTextFormatFlags );
						// Example: Left 40, text width 60, TextPadding 2 gives Right = 40 + 60 + 4
						// = 104.
						rect->Right = rect->Left + extents.Width + TextPadding * 2;
					}
				}
			}
			else
				base.WndProc( ref m );
		}

		protected override void OnDrawNode( DrawTreeNodeEventArgs e )
		{
			base.OnDrawNode( e );

			// Nothing is drawn for a node with zero width or height.
			if (e.Bounds.Height < 1 || e.Bounds.Width < 1)
				return;

			Font font = e.Node.NodeFont ?? Font;
			// Grayed takes precedence over Focused, and both take precedence over the node's own
			// colour.
			Color foreColour = e.State.HasFlag( TreeNodeStates.Grayed ) ? SystemColors.GrayText
																	   : e.State.HasFlag( TreeNodeStates.Focused ) ? SystemColors.HighlightText
																												   : e.Node.ForeColor;

			Rectangle bounds = e.Node.Bounds;
			e.Graphics.FillRectangle( SystemBrushes.Window, bounds );
			if (e.State.HasFlag( TreeNodeStates.Focused ))
				e.Graphics.FillRectangle( SystemBrushes.Highlight, new Rectangle( bounds.X + 1, bounds.Y + 1, bounds.Width - 2, bounds.Height - 2 ) );

			// The text is offset by TextPadding to the right and upward inside the node bounds.
			Rectangle textRect = new Rectangle( bounds.X + TextPadding, bounds.Y - TextPadding, bounds.Width, bounds.Height );
			TextRenderer.DrawText( e.Graphics, e.Node.Text, font, textRect, foreColour, NodeTextFormatFlags );
			if (AnnotateNode != null)
			{
				// Example: bounds X 40 and width 64 give textRect.X 42, so the annotation point's
				// X is 42 + 64 + 4 = 110, just beyond the node's own rectangle.
				Point point = new Point( textRect.X + bounds.Width + TextPadding * 2, bounds.Y );
				AnnotateNode( this, new AnnotateNodeEventArgs( e.Node, point, e.Graphics ) );
			}


			// The dotted focus border is drawn last, so the fills and text beneath it cannot paint
			// over it.
			if (e.State.HasFlag( TreeNodeStates.Focused ))
			{
				using (Pen borderPen = new Pen( Color.Black ))
				{
					borderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					Rectangle borderRect = new Rectangle( bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1 );
					e.Graphics.DrawRectangle( borderPen, borderRect );
				}
			}
		}

		public event EventHandler<AnnotateNodeEventArgs> AnnotateNode;

		/// <summary>
		/// Hidden from the designer and not serialized; the bold font is derived from the control's
		/// Font when first read and is not rebuilt if Font later changes.
		/// </summary>
		[Browsable(false),
		 DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Font BoldFont => m_boldFont ?? (m_boldFont = new Font( Font, FontStyle.Bold ));

		const Int32 TextPadding = 2;
		/// <summary>
		/// WndProc measures with the same flags that OnDrawNode draws with, so the reported item
		/// width matches the drawn text.
		/// </summary>
		const TextFormatFlags NodeTextFormatFlags = TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding;

		readonly Hashtable m_nodes;
		Font m_boldFont;
	}
}
