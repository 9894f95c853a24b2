/*
 * Runs an action on each control of type T in the collection and skips the others.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls;

public static class ControlCollectionExtensions
{
	public static void ForEach<T>( this Control.ControlCollection collection, Action<T> doThis ) where T : Control
	{
		foreach( var one in collection )
		{
			if( one is T c )
			{
				doThis( c );
			}
		}
	}
}
