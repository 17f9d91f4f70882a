using System.Web.UI.WebControls;

namespace SpaceBuilder.Controls.Utils
{
    /// <summary>A link that opens Url in a pop-up window.</summary>
    public class ModalLink : HyperLink
    {
        public string Url
        {
            set { NavigateUrl = "javascript:void(window.open('" + value + "','modal','width=600,height=500,scrollbars=yes,resizable=yes'));"; }
        }
    }
}
