/*
 * Declares an ASP.NET page class whose only member is an empty default constructor.
 */
namespace NexoWebInterop {
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.Security;

  using WSClassLibrary;

  public class InteropBase : Page {

    public InteropBase() {
    }

  }
}
