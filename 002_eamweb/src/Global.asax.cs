/*
 * Hooks for the web application's application and session lifecycle events. All five handlers here
 * have empty bodies, so start, shutdown, unhandled errors and session changes run no custom code
 * in this class.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace eamweb
{
	/// <summary>
	/// Global の概要の説明です。
	/// </summary>
	public class Global : System.Web.HttpApplication
	{

		private void Application_Start(object sender, System.EventArgs e)
		{

		}

		private void Application_End(object sender, System.EventArgs e)
		{
			// アプリケーションがシャットダウンされたときのクリーンアップを試みるコード

		}
		
		private void Application_Error(object sender, System.EventArgs e)
		{
			// ハンドルされないエラーが発生したときに実行されるコード 
			
		}

		private void Session_Start(object sender, System.EventArgs e)
		{
			// 新規セッションが開始されたときに実行されるコード
			
		}

		private void Session_End(object sender, System.EventArgs e)
		{
			// セッションが終了したときに実行されるコード
	
		}
	}
}
