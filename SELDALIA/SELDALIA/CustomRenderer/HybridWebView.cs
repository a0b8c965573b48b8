using System;
using Xamarin.Forms;

namespace SELDALIA.CustomRenderer
{
    /* 網頁透過 JavaScript 呼叫 APP：平台的 renderer 收到資料後呼叫 InvokeAction */
    public class HybridWebView : WebView
    {
        public event EventHandler CallAction;

        public void InvokeAction(string data)
        {
            CallAction?.Invoke(this, new MyEventArgs(data));
        }
    }

    public class MyEventArgs : EventArgs
    {
        public MyEventArgs(string keyChar)
        {
            KeyChar = keyChar;
        }

        public string KeyChar { get; }
    }
}
