/*
 * Declares closing: a Close method plus a cancellable Closing event.
 */
using System.ComponentModel;

namespace Melnotro.Comments.UI.Interfaces
{
  public interface IClosable
  {
    event CancelEventHandler Closing;

    void Close();
  }
}
