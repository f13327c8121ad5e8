/*
 * Adds one leaf per distinct custom view name, sorted by name, under the third top-level tree
 * node. Page_Load connects with the session's ID and Pass, reads tb_CustomView and skips NULL
 * names. Each leaf links to eamright.aspx with parent2 set to カスタム台帳 and left2 set to the view
 * name, leaving parent1 and left1 empty.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace eamweb
{
	/// <summary>
	/// eamleft2 のサマリーの説明。
	/// </summary>
	public class eamleft2 : System.Web.UI.Page
	{
  //DB接続文字
  public string  strDBConnect = "";
  protected System.Web.UI.WebControls.TreeView treeView1;
  protected System.Web.UI.HtmlControls.HtmlForm Form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{

 
   //db接続文字作成   
   strDBConnect = "server=localhost;database=Data1;User ID=" + (string)Session["ID"] + ";Password=" + (string)Session["Pass"];
   
   
   SqlConnection con = new SqlConnection(strDBConnect);


   int h; 
   SqlDataReader dr;
   try
   { 
    // h matches the new leaf's index only if Nodes[2] starts with no children. It advances only
    // when a leaf is added.
    h = 0;
    //tb_customviewよりカスタム台帳取得
    con.Open();
    dr = new SqlCommand("SELECT ViewName FROM tb_CustomView GROUP BY ViewName ORDER BY ViewName",con).ExecuteReader();    
    
    while(dr.Read())
    {
     //カスタムのNullは表示しない
     if(dr.IsDBNull(0))
     {
      // A NULL name is skipped, and the rows after it are still added.
      continue;
     }
   
     //ノード追加
     treeView1.Nodes[2].ChildNodes.Add(new TreeNode(dr.GetString(0)));      
     //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
     treeView1.Nodes[2].ChildNodes[h].NavigateUrl = "eamright.aspx?parent1=&parent2=" + HttpUtility.UrlEncode("カスタム台帳", System.Text.Encoding.UTF8)+ "&left1=&left2=" + HttpUtility.UrlEncode(dr.GetString(0), System.Text.Encoding.UTF8);
     h++;    
    }
    
    dr.Close();
   }
   finally
   {
    con.Dispose();
   }
       
  }
  }
}
