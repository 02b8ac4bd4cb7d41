// Stand-in for Ajax.NET's Ajax.dll, which no package registry serves. It holds only what the pages
// call: [AjaxMethod], Utility.RegisterTypeForAjax and the handler that the proxy script posts to
// (registered in web.config for ajax.ashx). Calls are synchronous and the result is read from .value.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Ajax
{
    /// <summary>Marks a public method that the page's script may call through the proxy.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public class Utility
    {
        /// <summary>
        /// Registers on the current page a script object named after the type, with one function per
        /// [AjaxMethod] method taking the same arguments and returning { value: result }.
        /// </summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            String url = VirtualPathUtility.ToAbsolute("~/ajax.ashx");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "AjaxCall",
                "function AjaxCall(type, method, args) {\n" +
                "  var x = new XMLHttpRequest();\n" +
                "  x.open('POST', '" + url + "?type=' + type + '&method=' + method, false);\n" +
                "  x.send(JSON.stringify(args));\n" +
                "  return x.status == 200 ? { value: JSON.parse(x.responseText) } : { value: null, error: x.responseText };\n" +
                "}\n", true);
            var functions = type.GetMethods()
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), false))
                .Select(m =>
                {
                    String args = String.Join(", ", m.GetParameters().Select(p => p.Name));
                    return "  " + m.Name + ": function(" + args + ") { return AjaxCall('" + type.FullName + "', '" + m.Name + "', [" + args + "]); }";
                });
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName,
                "var " + type.Name + " = {\n" + String.Join(",\n", functions) + "\n};\n", true);
        }
    }

    /// <summary>
    /// Makes an instance of the type named in the query, calls the named method when it is marked
    /// [AjaxMethod] with the posted JSON arguments, and writes the result as JSON. The methods have
    /// the caller's session.
    /// </summary>
    public class AjaxHandler : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            Type type = BuildManager.GetType(context.Request.QueryString["type"], true);
            MethodInfo method = type.GetMethod(context.Request.QueryString["method"]);
            if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), false))
                throw new HttpException(403, "Not an Ajax method");

            JavaScriptSerializer json = new JavaScriptSerializer();
            object[] values = json.Deserialize<object[]>(new StreamReader(context.Request.InputStream).ReadToEnd());
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
                args[i] = json.ConvertToType(values[i], parameters[i].ParameterType);

            object result = method.Invoke(Activator.CreateInstance(type), args);
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(result));
        }
    }
}
