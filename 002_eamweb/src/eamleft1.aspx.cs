/*
 * Fills the left navigation tree with one leaf per distinct value of four groupings: OS version,
 * workgroup, group name and saved search name. Page_Load builds a SQL Server connection string
 * from the session's ID and Pass. It then runs four queries in turn, each on its own connection
 * that is disposed in a finally block. Leaves go under children 0 to 3 of the first top-level
 * node. Each leaf links to eamright.aspx with left1 set to the value and parent1 set to the
 * grouping label.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace eamweb
{
	/// <summary>
	/// eamleft1 のサマリーの説明。
	/// </summary>
	public class eamleft1 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
   //DB接続文字列
   public string  strDBConnect = "";
  protected System.Web.UI.WebControls.TreeView treeView1;
   
		protected void Page_Load(object sender, System.EventArgs e)
		{

   //db接続文字作成
   strDBConnect = "server=localhost;database=Data1;User ID=" + (string)Session["ID"] + ";Password=" + (string)Session["Pass"];
   SqlConnection con = new SqlConnection(strDBConnect);
   SqlDataReader dr;
  
   // h is the index the next new leaf is expected to get. It is reset for each section and matches
   // the real index only if that child collection starts empty.
   int h;

   try
   {
    h = 0;
    //tb_basicよりos別台帳取得
    con.Open();
    // GROUP BY returns one row per distinct WinVersion, with all NULLs folded into one row. There
    // is no ORDER BY, so leaf order is whatever order the server returns.
    dr = new SqlCommand("SELECT WinVersion FROM tb_Basic GROUP BY WinVersion",con).ExecuteReader();
    
    // For example, rows A, NULL and B give three leaves labelled A, 不明 and B, and h ends at 3. The
    // NULL leaf's link passes 不明 as left1.
    while(dr.Read())
    {
     //トップツリーノードにosがnullレコード時の処理
     if(dr.IsDBNull(0))
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[0].ChildNodes.Add(new TreeNode("不明")); 
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[0].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode("不明", System.Text.Encoding.UTF8) + "&parent2=&parent1=" + HttpUtility.UrlEncode("OS別", System.Text.Encoding.UTF8);
      h++;
     }
     //普通の時の処理
     else
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[0].ChildNodes.Add(new TreeNode(dr.GetString(0)));
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[0].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode(dr.GetString(0), System.Text.Encoding.UTF8) + "&parent2=&parent1=" + HttpUtility.UrlEncode("OS別", System.Text.Encoding.UTF8);
      h++;
     }
    }
    
    dr.Close();
   }
   finally
   {
    con.Dispose();
   }
      
  
   
   // Each section opens its own connection from the same strDBConnect.
   con = new SqlConnection(strDBConnect);

   try
   {
    h = 0;
    //tb_basicよりドメイン別台帳取得
    con.Open();
    // Same pattern as the OS section: it fills child 1 with workgroups and passes ドメイン別 as
    // parent1.
    dr = new SqlCommand("SELECT WorkGroup FROM tb_Basic GROUP BY WorkGroup",con).ExecuteReader();
    
    while(dr.Read())
    {
     //トップツリーノードにドメインがnullレコード時の処理
     if(dr.IsDBNull(0))
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[1].ChildNodes.Add(new TreeNode("不明"));
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[1].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode("不明", System.Text.Encoding.UTF8) + "&parent2=&parent1=" + HttpUtility.UrlEncode("ドメイン別", System.Text.Encoding.UTF8);
      h++;
     }
     //普通の時の処理
     else
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[1].ChildNodes.Add(new TreeNode(dr.GetString(0)));
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[1].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode(dr.GetString(0), System.Text.Encoding.UTF8) + "&parent2=&parent1=" + HttpUtility.UrlEncode("ドメイン別", System.Text.Encoding.UTF8);
      h++;
     }
    }
   
    dr.Close();
   }
   finally
   {
    con.Dispose();
   }
      
   
   
   con = new SqlConnection(strDBConnect);

   try
   {
    h = 0;
    //tb_groupより任意グループ台帳取得
    con.Open();
    // Reads tb_Group rather than tb_Basic, fills child 2 and passes 任意グループ as parent1.
    dr = new SqlCommand("SELECT GroupName FROM tb_Group GROUP BY GroupName",con).ExecuteReader();
    
    while(dr.Read())
    {
     //トップツリーノードに任意グループがnullレコード時の処理
     if(dr.IsDBNull(0))
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[2].ChildNodes.Add(new TreeNode("不明"));    
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[2].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode("不明", System.Text.Encoding.UTF8) + "&parent2=&parent1=" + HttpUtility.UrlEncode("任意グループ", System.Text.Encoding.UTF8);
      h++;
     }
     //普通の時の処理
     else
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[2].ChildNodes.Add(new TreeNode(dr.GetString(0)));      
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[2].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode(dr.GetString(0), System.Text.Encoding.UTF8)+ "&parent2=&parent1=" + HttpUtility.UrlEncode("任意グループ", System.Text.Encoding.UTF8);
      h++;     
     }
    }

    dr.Close();
   }
   finally       
   {
    con.Dispose();
   }
      
      
   con = new SqlConnection(strDBConnect);

   try
   {
    h = 0;
    //tb_searchより検索台帳取得
    con.Open();
    // Reads tb_Search into child 3, with 検索 as parent1.
    dr = new SqlCommand("SELECT SearchName FROM tb_Search GROUP BY SearchName",con).ExecuteReader();
    
    while(dr.Read())
    {
     //トップツリーノードに検索がnullレコード時の処理
     if(dr.IsDBNull(0))
     {
      // A NULL search name is skipped, and the rows after it are still added. Saved searches get no
      // 不明 leaf.
      continue;
     }
     //普通の時の処理
     else
     {
      //ノード追加
      treeView1.Nodes[0].ChildNodes[3].ChildNodes.Add(new TreeNode(dr.GetString(0)));      
      //クリック時における、右側にデータ呼び出し用のURLフォーマット作成。
      treeView1.Nodes[0].ChildNodes[3].ChildNodes[h].NavigateUrl = "eamright.aspx?left2=&left1=" + HttpUtility.UrlEncode(dr.GetString(0), System.Text.Encoding.UTF8)+ "&parent2=&parent1=" + HttpUtility.UrlEncode("検索", System.Text.Encoding.UTF8);
      // h advances only when a leaf is added, so a skipped NULL row does not shift the indexes of
      // later leaves.
      h++;     
     }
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
