// Stand-in for the sign-in service: signs in, as Context.User, the user named by the
// request's nexo_user cookie, else the default_user of web.config.
namespace NexoWebInterop {
  using System;
  using System.Configuration;
  using System.Security.Principal;
  using System.Web;

  public class NexoSignInModule : IHttpModule {

    public void Init(HttpApplication app) {
      app.AuthenticateRequest += this.wmSignIn;
    }

    private void wmSignIn(object sender, EventArgs e) {
      HttpContext context = ((HttpApplication)sender).Context;
      HttpCookie cookie = context.Request.Cookies["nexo_user"];
      string user_name = cookie != null ? cookie.Value : ConfigurationManager.AppSettings["default_user"];
      context.User = new GenericPrincipal(new GenericIdentity(user_name), new string[0]);
    }

    public void Dispose() {
    }

  }
}
