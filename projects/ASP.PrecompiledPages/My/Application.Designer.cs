namespace My;

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;

[EditorBrowsable(EditorBrowsableState.Never)]
[GeneratedCode("MyTemplate", "8.0.0.0")]
internal class MyComputer : ServerComputer
{
    [DebuggerHidden]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public MyComputer()
    {
    }
}

[StandardModule]
[HideModuleName]
[GeneratedCode("MyTemplate", "8.0.0.0")]
internal sealed class MyProject
{
    private static readonly ThreadSafeObjectProvider<MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<MyComputer>();
    private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.WebUser> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.WebUser>();
    private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.Logging.AspLog> m_LogObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.Logging.AspLog>();

    [HelpKeyword("My.Computer")]
    internal static MyComputer Computer
    {
        [DebuggerHidden]
        get
        {
            return MyProject.m_ComputerObjectProvider.GetInstance;
        }
    }

    [HelpKeyword("My.User")]
    internal static Microsoft.VisualBasic.ApplicationServices.WebUser User
    {
        [DebuggerHidden]
        get
        {
            return MyProject.m_UserObjectProvider.GetInstance;
        }
    }

    [HelpKeyword("My.Request")]
    internal static System.Web.HttpRequest Request
    {
        [DebuggerHidden]
        get
        {
            System.Web.HttpRequest result;
            if (System.Web.HttpContext.Current is null)
            {
                result = null;
            }
            else
            {
                result = System.Web.HttpContext.Current.Request;
            }

            return result;
        }
    }

    [HelpKeyword("My.Response")]
    internal static System.Web.HttpResponse Response
    {
        [DebuggerHidden]
        get
        {
            System.Web.HttpResponse result;
            if (System.Web.HttpContext.Current is null)
            {
                result = null;
            }
            else
            {
                result = System.Web.HttpContext.Current.Response;
            }

            return result;
        }
    }

    [HelpKeyword("My.Application.Log")]
    internal static Microsoft.VisualBasic.Logging.AspLog Log
    {
        [DebuggerHidden]
        get
        {
            return MyProject.m_LogObjectProvider.GetInstance;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [ComVisible(false)]
    internal sealed class ThreadSafeObjectProvider<T> where T : new()
    {
        private readonly Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context = new Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();

        internal T GetInstance
        {
            [DebuggerHidden]
            get
            {
                T returnValue = m_Context.Value;
                if (returnValue is null)
                {
                    returnValue = new T();
                    m_Context.Value = returnValue;
                }

                return returnValue;
            }
        }

        [DebuggerHidden]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ThreadSafeObjectProvider()
        {
        }
    }
}
