/*
 * Test helper that drives the site over HTTP the way a browser submits forms. It keeps the last
 * page's URL and HTML, rebuilds the form's fields from that HTML with regular expressions, and
 * posts them to the form's action. Tests can assign html to replay an earlier form.
 */
namespace NexoWebInterop.Tests {
  using System;
  using System.Collections.Generic;
  using System.Net;
  using System.Net.Http;
  using System.Text.RegularExpressions;
  using System.Threading.Tasks;

  // Gets pages and posts their forms back as a browser does, following redirects.
  public class Browser {

    private readonly HttpClient client;
    public string url;
    public string html;

    public Browser(string user_name = null) {
      // Cookies are handled by hand, so the only cookie sent is nexo_user, and only when a user
      // name is given.
      this.client = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
      if (user_name != null) {
        this.client.DefaultRequestHeaders.Add("Cookie", "nexo_user=" + user_name);
      }
    }

    public async Task wmGet(string url) {
      await this.wmRead(await this.client.GetAsync(url));
    }

    // posts the form with its fields, the ones given (name, value, name, value...) and the button's name
    public async Task wmPost(string button, params string[] values) {
      Dictionary<string, string> fields = new Dictionary<string, string>();
      foreach (Match input in Regex.Matches(this.html, "<input [^>]*>")) {
        // Buttons and checkboxes are left out, because a browser sends them only when clicked or
        // checked; tests pass them explicitly.
        if (!Regex.IsMatch(input.Value, "type=\"(submit|checkbox)\"")) {
          fields[this.wmAttribute(input.Value, "name")] = this.wmAttribute(input.Value, "value");
        }
      }
      // Takes the first option marked selected after the first select's name.
      Match select = Regex.Match(this.html, "<select name=\"([^\"]+)\".*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline);
      if (select.Success) {
        fields[select.Groups[1].Value] = select.Groups[2].Value;
      }
      // Given pairs are applied last, so they override the values read from the page.
      for (int i = 0; i < values.Length; i += 2) {
        fields[values[i]] = values[i + 1];
      }
      if (button != null) {
        fields[button] = this.wmField(button);
      }
      string action = WebUtility.HtmlDecode(this.wmAttribute(Regex.Match(this.html, "<form [^>]*>").Value, "action"));
      await this.wmRead(await this.client.PostAsync(new Uri(new Uri(this.url), action), new FormUrlEncodedContent(fields)));
    }

    public string wmField(string name) {
      return this.wmAttribute(Regex.Match(this.html, "<input [^>]*name=\"" + name + "\"[^>]*>").Value, "value");
    }

    private string wmAttribute(string tag, string name) {
      return WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);
    }

    private async Task wmRead(HttpResponseMessage response) {
      response.EnsureSuccessStatusCode();
      // RequestUri is the final address after redirects, so url shows where a post ended up, and
      // later relative actions resolve against it.
      this.url = response.RequestMessage.RequestUri.ToString();
      this.html = await response.Content.ReadAsStringAsync();
    }

  }
}
