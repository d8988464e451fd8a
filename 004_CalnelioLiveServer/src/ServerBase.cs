/*
 * Base for servers that send data back to a browser script through the BrowserJsMethodCallback
 * event. A string argument is passed on as it is; any other object is serialized to JSON first.
 */
using System;
using Sytazo.EasiNote.Web;

namespace Calnelio.Live.Server;

public abstract class ServerBase
{
	/// <summary>
	/// 浏览器执行脚本方式回调事件
	/// </summary>
	public event EventHandler<BrowserJsMethodCallbackEventArgs>? BrowserJsMethodCallback;

	/// <summary>
	/// 触发浏览器执行脚本方式回调事件
	/// </summary>
	/// <param name="methodName"></param>
	/// <param name="methodArgs"></param>
	public void RaiseBrowserJsMethodCallbackEvent(string methodName, object? methodArgs)
	{
		if (methodArgs is string args)
		{
			BrowserJsMethodCallback?.Invoke(this, new BrowserJsMethodCallbackEventArgs(methodName, args));
		}
		else
		{
			// A null argument stays null rather than becoming the JSON text "null".
			string? dataStr = methodArgs == null
				? null
				: Newtonsoft.Json.JsonConvert.SerializeObject(methodArgs);
			BrowserJsMethodCallback?.Invoke(this, new BrowserJsMethodCallbackEventArgs(methodName, dataStr));
		}
	}
}
