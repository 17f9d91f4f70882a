using System.Web.UI.WebControls;

namespace SpaceBuilder.Controls
{
    public enum StatusMessageType
    {
        Information,
        Error
    }

    /// <summary>A message to the user, styled by its type.</summary>
    public class StatusMessage : Label
    {
        public StatusMessageType MessageType
        {
            set { CssClass = "statusMessage " + value; }
        }
    }
}
