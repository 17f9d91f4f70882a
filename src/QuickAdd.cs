/*
 * Provides a skin-based form for saving a bookmark into the current user's collection, with title,
 * URL, brief, comment, rating, category, privacy and tags. OnInit picks the skin and rejects
 * anyone who is not a signed-in administrator. On first load, Bind fills the fields either from an
 * existing bookmark named by BookmarkID or from the Title, Url, Excerpt and Category query values,
 * and it disables saving when the user already holds that URL. Save_Click checks field lengths,
 * creates any newly typed tags, stores the bookmark, attaches the selected tags, then hides the
 * form and schedules the window to close.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.Common;

using MiroVel.Utils;

using SpaceBuilder.Components;
using SpaceBuilder.Controls;
using SpaceBuilder.Bookmarks.Components;


using SpaceBuilder.Controls.Utils;
using SpaceBuilder.Controls.BaseClasses;
using SpaceBuilder.Tags.Controls;

namespace SpaceBuilder.Bookmarks.Controls
{
    public class QuickAdd : TemplatedWebControl
	{
        

		/// <summary>
		/// Captured in OnInit before Authorize runs, since that check reads the current user from
		/// it.
		/// </summary>
		SBContext wlContext;
        

		Literal pageTitle;
        StatusMessage statusMessage;
		UserTagsCheckBoxList tags;
		TextBox newTags;
		TextBox title;
		TextBox bookmarkUrl;
		TextBox thumbnail;
		TextBox brief;
		TextBox comment;
		YesNoRadioButtonList  isPrivate;
		RateRadioButtonList   rate;
		BookmarkCategoryRadioButtonList categoryID;
        CustomValidator customValidatorBrief, customValidatorComment;
        LinkButton saveButton;
		LinkButton cancelButton;


		

        #region "与 PostController 相关的方法"
        /// <summary>
        /// Passes only for a non-null, signed-in user whose type is Administrator; everyone else
        /// goes to the access-denied handling. Because the method is virtual, a subclass can
        /// replace this check.
        /// </summary>
        protected virtual void Authorize()
        {
            if (wlContext.User != null && !wlContext.User.IsAnonymous && wlContext.User.UserType == UserType.Administrator)
                return;
            else 
            {
                SpaceBuilder.Posts.Permissions.PermissionBase.RedirectOrExcpetion(SBExceptionType.ResourceAccessDenine);
            }
        }
       
        #endregion


        #region "事件"

        #region OnInit
        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // A configured SkinName becomes the external skin file; otherwise the default path is
            // used.
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Bookmarks/Skin-QuickAdd.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            wlContext = SBContext.Current;

            // Called before base.OnInit, so the permission check comes ahead of the base
            // initialization.
            Authorize();

            base.OnInit(e);
        }
        #endregion

        #region "Control_Load..."


        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.EnsureChildControls();

            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }
        #endregion

        #region CreateChildControls

        #region AttachChildControls
        /// <summary>
        /// Each field is looked up by the control ID used in the skin's markup, so renaming an ID
        /// there means changing it here too.
        /// </summary>
        protected override void AttachChildControls()
        {
            //这段代码是批量从 html 页中得到对应的 ASP.NEt 控件使用，希望修改时参考页面 html 代码，根据 ID 查找对应的控件
            pageTitle = this.FindControl("PageTitle") as Literal;
            statusMessage  =this.FindControl("StatusMessage") as StatusMessage;
            tags = this.FindControl("Tags") as UserTagsCheckBoxList;
            
            
            newTags = this.FindControl("NewTags") as TextBox;
            title = this.FindControl("Title") as TextBox;
            bookmarkUrl = this.FindControl("BookmarkUrl") as TextBox;
            thumbnail = this.FindControl("Thumbnail") as TextBox;
            brief = this.FindControl("Brief") as TextBox;
            comment = this.FindControl("Comment") as TextBox;
            isPrivate = this.FindControl("IsPrivate") as YesNoRadioButtonList;
            rate = this.FindControl("Rate") as RateRadioButtonList;            
            categoryID = this.FindControl("CategoryID") as BookmarkCategoryRadioButtonList;

            customValidatorComment = this.FindControl("CustomValidatorComment") as CustomValidator;
            customValidatorBrief = this.FindControl("CustomValidatorBrief") as CustomValidator;


            // These two use direct casts and are used at once, so a skin without them throws here,
            // whereas the other fields are simply left null.
            saveButton = (LinkButton)this.FindControl("SaveButton");
            cancelButton = (LinkButton)this.FindControl("CancelButton");


            saveButton.Click += new EventHandler(this.Save_Click);
            // Cancel skips validation and only closes the popup window on the client.
            cancelButton.CausesValidation = false;

            cancelButton.Attributes["onclick"] = "javascript:self.close();";

        }

        #endregion

        #region Bind
        void Bind()
        {
            if (this.pageTitle != null)
                this.pageTitle.Text = "添加网摘";
            Header.AddTitle("添加网摘", this.Context);//设定网页标题


            Bookmark b = null;

            // A positive BookmarkID prefills the fields from the stored bookmark. A missing ID, or
            // one that finds no bookmark, falls back to the query values.
            if (wlContext.GetIntFromQueryString("BookmarkID", 0) > 0)
                b = SpaceBuilder.Bookmarks.Components.Bookmarks.GetBookmark(wlContext.GetIntFromQueryString("BookmarkID", 0), true);


            if (b != null)
            {
                this.title.Text = b.Title;
                this.bookmarkUrl.Text = b.BookmarkUrl;
                this.brief.Text = b.Brief;
                this.thumbnail.Text = b.Thumbnail;
                this.categoryID.SelectedValue = b.Category;
            }
            else
            {
                this.title.Text = wlContext.GetStringFromQueryString("Title", "").Trim();
                this.bookmarkUrl.Text = wlContext.GetStringFromQueryString("Url", "").Trim();
                this.brief.Text = wlContext.GetStringFromQueryString("Excerpt", "").Trim();

                // The category is set only when the value is positive, so 0 or an absent value
                // leaves the list's own selection.
                if (wlContext.GetIntFromQueryString("Category", 0) > 0)
                    this.categoryID.SelectedValue = (BookmarkCategory)wlContext.GetIntFromQueryString("Category", 0);
            }

            // Disabled so the address shown cannot be edited on the form.
            this.bookmarkUrl.Enabled = false;


            // Duplicate check on the URL for the current user. A match shows an error and disables
            // saving, and the tag list and privacy default are then skipped.
            Boolean isExist = SpaceBuilder.Bookmarks.Components.Bookmarks.UrlIsExist(this.bookmarkUrl.Text, this.wlContext.User.UserID);
            if (isExist)
            {
                this.statusMessage.Visible = true;
                this.statusMessage.Text = "您已经收藏该网摘，无需再次收藏";
                this.statusMessage.MessageType = StatusMessageType.Error;

                this.saveButton.Enabled = false;
            }
            else
            {
                this.tags.UserID = this.wlContext.User.UserID;
                this.tags.TagType = TagType.BookmarkUserTag;
                this.tags.Bind();

                if (tags.Items.Count == 0)
                {
                    Literal noTagsToolTip = this.FindControl("NoTagsToolTip") as Literal;
                    if (noTagsToolTip != null)
                    {
                        noTagsToolTip.Visible = true;
                        noTagsToolTip.Text = "您还没有设置网摘标签，为了更灵活的对网摘进行分类您可以设置网摘标签";
                    }
                }

                // New bookmarks default the yes/no list to true. Save_Click stores the inverse, so
                // this default saves a bookmark that is not private.
                this.isPrivate.SelectedValue = true;       
            }



        }


        #endregion

        #region Save_Click
        void Save_Click(object sender, EventArgs e)
        {
            // The limits are checked in order and stop at the first failure: a 2001-character
            // brief fails before the comment is looked at. The matching validator is marked
            // invalid so its message appears.
            if (brief.Text.Length > 2000)
            {
                customValidatorBrief.IsValid = false;
                return;
            }

            if (comment.Text.Length > 4000)
            {
                customValidatorComment.IsValid = false;
                return;
            }


            // New tags are created first, because they are added, already selected, to the tag
            // list that is read after the bookmark is stored.
            GetNewTags();

            UserBookmark ub = new UserBookmark();

            ub.UserID = wlContext.User.UserID;
            ub.Author = wlContext.User.DisplayName;
            ub.BookmarkUrl = this.bookmarkUrl.Text;

            ub.Title = this.title.Text.Trim();
            ub.Thumbnail = this.thumbnail.Text.Trim();
            ub.Brief = this.brief.Text.Trim();
            ub.Comment = this.comment.Text.Trim();
            ub.IsPrivate = !this.isPrivate.SelectedValue;
            ub.Rate = Convert.ToInt32 (rate.SelectedValue);  
            ub.Category = this.categoryID.SelectedValue; 

            SpaceBuilder.Bookmarks.Components.Bookmarks.CreateUserBookmark(ub);                    


            // Selected tag IDs are collected from the list, including those just added by
            // GetNewTags, and attached to the bookmark using the UserBookmarkID read after
            // CreateUserBookmark. Nothing is attached when no tag is selected.
            if (this.tags.Items.Count > 0)
            {
                ArrayList userTags = new ArrayList();
                foreach (ListItem li in tags.Items)
                {
                    if (li.Selected)
                        userTags.Add(int.Parse(li.Value));
                }

                int[] tagIDs = new int[userTags.Count];
                userTags.CopyTo(tagIDs);

                if (tagIDs.Length > 0)
                {
                    SpaceBuilder.Components.Tags.PasteUserTag(ub.UserBookmarkID, tagIDs);
                    SpaceBuilder.Components.Tags.GetUserTags(this.wlContext.User.UserID, TagType.BookmarkUserTag, true, true);
                }
            }





			// The startup script closes the window 2000 milliseconds after the page loads.
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "closeIt", "<script type=\"text/javascript\">\r\nfunction closeIt() {self.close();}\r\nfunction doClose() {setTimeout(\"closeIt()\", 2000);}\r\ndoClose();\r\n</script>");
            

			HtmlTable table1 = this.FindControl("table1") as HtmlTable;
			HtmlContainerControl  buttonDIV = this.FindControl("ButtonDIV") as HtmlContainerControl;
			// Hiding the form table and the button area leaves only the success message on screen.
			table1.Visible = false;
			buttonDIV.Visible = false;

            statusMessage.Text = "网摘添加成功";
			statusMessage.Visible = true;
			statusMessage.MessageType = StatusMessageType.Information;

		}
        #endregion

        #endregion


        #endregion


        /// <summary>
        /// Splits the typed text on the shared tag separators and drops empty pieces. Each
        /// remaining name is cut to 30 characters, created as a bookmark tag for the current user,
        /// and added to the checkbox list already selected, with the encoded name as the text and
        /// the TagID read after creation as the value.
        /// </summary>
        private void GetNewTags()
        {
            if (this.newTags.Text.Trim().Length > 0)
            {
                string[] newTagNames = this.newTags.Text.Trim().Split(SpaceBuilder.Components.Tags.SplitCharacters, StringSplitOptions.RemoveEmptyEntries);
                UserTag tag = null;
                for (int i = 0; i < newTagNames.Length; i++)
                {
                    if (!ValueHelper.IsNullOrEmpty(newTagNames[i]))
                    {
                        tag = new UserTag();
                        tag.UserID = wlContext.User.UserID;
                        tag.TagType = TagType.BookmarkUserTag;
                        tag.TagName = MiroVel.Utils.StringUtils.Trim(newTagNames[i], 30, string.Empty);

                        SpaceBuilder.Components.Tags.CreateUserTag(tag);
                        ListItem li = new ListItem(HttpUtility.HtmlEncode(tag.TagName), tag.TagID.ToString(), true);
                        li.Selected = true;
                        this.tags.Items.Add(li);
                    }
                }
            }
        }
	}
}
