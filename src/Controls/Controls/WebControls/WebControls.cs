// BookmarkCategoryList and BookmarkMenu import this namespace and take nothing from it.
namespace SpaceBuilder.Controls.Controls.WebControls { }
