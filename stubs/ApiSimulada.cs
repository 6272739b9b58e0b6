// Stand-in for the backend API that takes payments: keeps each payment in memory and marks its document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public static class ApiSimulada
{
    public static readonly List<JsonNode> Pagos = new List<JsonNode>();
    public static readonly Dictionary<int, int> EstadoDocumentos = new Dictionary<int, int>();

    static void Main(string[] args)
    {
        string direccion = args.Length > 0 ? args[0] : "http://localhost:5080/";
        Iniciar(direccion);
        Console.WriteLine("API simulada en " + direccion);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Iniciar(string direccion)
    {
        var http = new HttpListener();
        http.Prefixes.Add(direccion);
        http.Start();
        Task.Run(() => { while (true) Atender(http.GetContext()); });
    }

    static void Atender(HttpListenerContext ctx)
    {
        try
        {
            if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.EndsWith("/api/Pago/RegistrarPagoYActualizarDocumento"))
                throw new InvalidOperationException();
            var pago = JsonNode.Parse(new StreamReader(ctx.Request.InputStream).ReadToEnd());
            int documento = (int)pago["IdDocumento"], estado = (int)pago["IdEstadoPago"];
            var respuesta = new JsonObject { ["IdDocumento"] = documento, ["IdEstadoPago"] = estado };
            lock (Pagos)
            {
                Pagos.Add(pago);
                EstadoDocumentos[documento] = estado;
                respuesta["NumeroPago"] = Pagos.Count;
            }
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(Encoding.UTF8.GetBytes(respuesta.ToJsonString()));
        }
        catch (Exception)
        {
            ctx.Response.StatusCode = 400;
        }
        ctx.Response.Close();
    }
}
