/*
 * Declares an ASP.NET page class that adds nothing to the base Page.
 */
namespace NexoWebInterop {
  using System.Web;
  using System.Web.UI;
  using System.Web.Security;

  using WSClassLibrary;

  public class InteropTemplate : Page {

    public InteropTemplate() {
    }
  }

}
