using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Handles the potentially slow suggestion logic on a text box in the form of adding some autocomplete-esque inline suggestion during text
	/// input.
	/// </summary>
	public class AsyncSuggestionTextBoxAdapter
	{
		private readonly TextBoxBase m_textbox;

		private bool m_suppressTextChangedEvent;
		private bool m_lastKeyWasBackspace;

		private CancellationTokenSource? m_cts;
		private Task? m_currentSearch;

		public AsyncSuggestionSource SuggestionSource { get; set; } = static (_, _) => Task.FromResult<string?>(null);

		public AsyncSuggestionTextBoxAdapter(TextBoxBase textbox)
		{
			m_textbox = textbox;
			textbox.TextChanged += OnTextChanged;
			textbox.KeyDown += OnKeyDown;
		}

		private async void OnTextChanged(object? sender, EventArgs e)
		{
			string text = m_textbox.Text;
			if (m_suppressTextChangedEvent || text.Length == 0 )
			{
				return;
			}

			// Any search still running is cancelled and awaited first, so two searches can never
			// both write into the box.
			await CancelCurrentSearch();

			// A newer keystroke arrived while waiting; its own handler will do the search.
			if (text != m_textbox.Text)
			{
				return;
			}

			// Don't do suggestions if backspace was pressed (and momentarily text is going to be shorter)
			if (m_lastKeyWasBackspace )
			{
				return;
			}

			// A fresh token source per search; the earlier one is cancelled, as another handler may
			// have started a search while this one waited, and is not reused.
			m_cts?.Cancel();
			m_cts = new();
			m_currentSearch = SearchAsync(text, m_cts.Token);
		}

		private async Task CancelCurrentSearch()
		{
			if (m_currentSearch is not null)
			{
				m_cts!.Cancel();
				try
				{
					await m_currentSearch;
				}
				catch (OperationCanceledException)
				{
					// Expected
				}
				catch (Exception ex)
				{
					OutputSource.Log.WriteLine("Unhandled exception in textbox suggestion: " + ex.Dump());
				}
			}
		}

		private void OnKeyDown(object? sender, KeyEventArgs e)
		{
			m_lastKeyWasBackspace = e.KeyCode == Keys.Back;
		}

		private async Task SearchAsync(string text, CancellationToken token)
		{
			string? singleMatch = await SuggestionSource(text, token);
			// A result that arrives after a newer keystroke is dropped here, so stale text never
			// overwrites what the user typed.
			token.ThrowIfCancellationRequested();
			if (singleMatch is not null)
			{
				UpdateTextBoxSelection(text, singleMatch);
			}
		}

		private void UpdateTextBoxSelection(string text, string singleMatch)
		{
			// May update the textbox's text, so suppress this or we'll just loop round again!
			m_suppressTextChangedEvent = true;
			try
			{
				// Keeps the typed characters as they are and appends only the rest of the match.
				// The source must return a match at least as long as the input.
				m_textbox.Text = text + singleMatch.Substring(text.Length);
				// Selecting the suggested tail means the next keystroke replaces it. For example,
				// typing "ab" with match "abcd" selects "cd" (start 2, length 2).
				m_textbox.SelectionStart = text.Length;
				m_textbox.SelectionLength = singleMatch.Length - text.Length;
			}
			finally
			{
				m_suppressTextChangedEvent = false;
			}
		}
	}
}
