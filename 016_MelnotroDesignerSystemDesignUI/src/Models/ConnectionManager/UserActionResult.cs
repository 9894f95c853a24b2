/*
 * Base type for an action result: a connection id and a text value.
 */
namespace Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager
{
    public abstract class UserActionResult
    {
        public int ConnectionId { get; set; }

        public string Value { get; set; }
    }
}
