using System.Web.UI;
using System.Web.UI.WebControls;

namespace SpaceBuilder.Controls.BaseClasses
{
    /// <summary>
    /// A control whose markup is a skin under ~/Themes/default/Skins/: ExternalSkinFileName, else
    /// SkinName, else Bookmarks/Skin-&lt;class name&gt;.ascx. The skin is loaded when the child
    /// controls are created, and FindControl looks inside it.
    /// </summary>
    public abstract class TemplatedWebControl : WebControl, INamingContainer
    {
        private Control skin;

        public string SkinName { get; set; }

        protected string ExternalSkinFileName { get; set; }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            skin = Page.LoadControl("~/Themes/default/Skins/" + (ExternalSkinFileName ?? SkinName ?? "Bookmarks/Skin-" + GetType().Name + ".ascx"));
            skin.ID = "Skin";
            Controls.Add(skin);
            AttachChildControls();
        }

        /// <summary>Looks up the skin's controls that the control uses.</summary>
        protected abstract void AttachChildControls();

        public new Control FindControl(string id)
        {
            return skin == null ? null : skin.FindControl(id);
        }

        protected void SetPageTitle(string title)
        {
            Header.AddTitle(title, Context);
        }
    }
}
