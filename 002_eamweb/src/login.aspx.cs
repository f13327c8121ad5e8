using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace eamweb
{
	/// <summary>
	/// login のサマリーの説明。
	/// </summary>
	public class login : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
  protected System.Web.UI.WebControls.TextBox txtID;
  protected System.Web.UI.WebControls.TextBox txtPass;
  protected System.Web.UI.WebControls.Button btnLogin;

		protected void btnLogin_Click(object sender, System.EventArgs e)
		{
   //ログイン情報をセッションに保存(eamleft1, eamleft2のdb接続文字作成に使用)
   Session["ID"] = txtID.Text;
   Session["Pass"] = txtPass.Text;
   // Redirect ends this response. The ID and password are not checked here, only stored for the
   // later pages.
   Response.Redirect("eamleft1.aspx");
  }
  }
}
