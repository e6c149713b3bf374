/*
 * Helpers shared by the pages: one copies every public field of WebServiceQueryString from the
 * request's query string by matching names, storing "" for missing keys, and one writes an
 * exception message HTML-encoded in red.
 */
namespace WSClassLibrary {
  using System;
  using System.Reflection;
  using System.Web;

  public class wsCorebaseWebService {

    public WebServiceQueryString wmGetValuesFromQueryString(HttpRequest request) {
      WebServiceQueryString qs = new WebServiceQueryString();
      foreach (FieldInfo field in typeof(WebServiceQueryString).GetFields()) {
        field.SetValue(qs, request.QueryString[field.Name] ?? "");
      }
      return qs;
    }

    public void wmShowBaseException(HttpResponse response, Exception ex) {
      response.Write("<font color=red><i><b>" + HttpUtility.HtmlEncode(ex.Message) + "</b></i></font>");
    }

  }
}
