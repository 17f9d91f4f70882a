// Stand-in for the maker's utility library: namespaces that the controls import and take nothing from.
namespace MiroVel.Web.UI { }
namespace MiroVel.Framework.Collections { }
